/*
 * Drives the collection screens for skins, items, themes and the in-app store, plus the in-game
 * look of the player's skin. Awake clones scroll-list entries and sorts skin indexes by rarity.
 * UpdateSkinSelection and UpdateItemSelection then walk each list's children and use every child's
 * sibling index as the index into the parallel Inspector lists, so list order and child order must
 * match. Selections live in static fields and PlayerPrefs keys and are changed by SelectSkin,
 * SetItem1–4 and the slot chooser; after each change the views are redrawn and GameManager
 * recomputes multipliers. Coroutines run the end-of-frame price refresh, the invincibility
 * flicker, the waving hand and the chooser's closing animation.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class CollectionManager : MonoBehaviour
{
    /// <summary>
    /// Scene singleton: Awake stores the component here so other scripts reach it through
    /// CollectionManager.instance. If two exist, the one whose Awake ran last wins.
    /// </summary>
    public static CollectionManager instance = null;

    /// <summary>
    /// Each child of these holders is one list entry. Its sibling index is the index into the
    /// matching per-skin or per-item lists, and its parts are reached by fixed GetChild positions
    /// further down.
    /// </summary>
    public GameObject skinContentHolder;
    public GameObject itemContentHolder;
    public GameObject iapStoreContentHolder;
    public GameObject themeContentHolder;

    public ScrollRect skinScrollRect;
    public ScrollRect themeScrollRect;

    /// <summary>
    /// Copied from skinSprites.Count in Start, so code that reads it before this component's Start
    /// sees whatever value it held before.
    /// </summary>
    public static int totalAmountOfSkins;

    /// <summary>
    /// Parallel per-skin lists: entry i describes the skin shown as child i of skinContentHolder.
    /// The lists read with a child's sibling index (names, descriptions, sprites, rarities,
    /// background colours) must cover every child.
    /// </summary>
    public List<string> skinNames;
    public List<string> skinHasFinnishTexts;
    public List<string> skinDescriptions;
    public List<Sprite> skinSprites;
    public List<Sprite> skinHeads;
    public List<Sprite> skinTorsos;
    public List<Sprite> skinPelvises;
    public List<Sprite> skinLegs;
    /// <summary>
    /// Local position the crown holder is moved to for each skin in UpdateSkinIngame.
    /// </summary>
    public List<Vector2> crownCoordinates;
    /// <summary>
    /// 0 marks a common skin. Any non-zero value counts as rare for prices and the rarity marker,
    /// while Awake files only values 0 and 1 into commonIndexes and rareIndexes.
    /// </summary>
    public List<int> skinRarities;
    /// <summary>
    /// Awake fills these by appending, so any entries set in the Inspector stay in front of the
    /// computed ones.
    /// </summary>
    public List<int> commonIndexes;
    public List<int> rareIndexes;

    /// <summary>
    /// Renderers of the in-game player. UpdateSkinIngame swaps sprites on head, torso, pelvis and
    /// both legs, while DisableEnableSkinSprites also toggles the feet and hands.
    /// </summary>
    public SpriteRenderer ingameSkinHeadSr;
    public SpriteRenderer ingameSkinTorsoSr;
    public SpriteRenderer ingameSkinPelvisSr;
    public SpriteRenderer ingameSkinRightLegSr;
    public SpriteRenderer ingameSkinLeftLegSr;
    public SpriteRenderer ingameSkinRightFootSr;
    public SpriteRenderer ingameSkinLeftFootSr;
    public SpriteRenderer ingameSkinRightHandSr;
    public SpriteRenderer ingameSkinLeftHandSr;

    public List<Color> skinBackgroundColors;

    /// <summary>
    /// Parallel per-item lists read by item index. itemNamesEnglish and itemDescriptionsEnglish are
    /// shown when Translator.languageNumber is 1; itemNames and itemDescriptions are shown when it
    /// is 2.
    /// </summary>
    public List<string> itemNames;
    public List<string> itemNamesEnglish;
    public List<string> itemDescriptions;
    public List<string> itemDescriptionsEnglish;
    public List<Sprite> itemSprites;
    /// <summary>
    /// Level needed for each item, compared against GameManager.playerLevel + 1. For example,
    /// requirement 5 is met once playerLevel reaches 4.
    /// </summary>
    public List<int> itemUnlockRequirements;
    /// <summary>
    /// Tints the entry image: unlockedColor for owned skins or unlocked items, lockedColor
    /// otherwise.
    /// </summary>
    public Color unlockedColor;
    public Color lockedColor;


    /// <summary>
    /// Static selection state. The highlighted indexes track the entry last tapped in each list,
    /// while selectedSkinIndex is the skin actually worn and is saved under SelectedSkin.
    /// </summary>
    public static int highlightedSkinIndex;
    public static int highlightedThemeIndex;
    public static int highlightedItemIndex;
    public static int highlightedIapItemIndex;
    public static int selectedSkinIndex;

    /// <summary>
    /// Skin chosen by GiveTubersGuide and marked in the skin list. When it is also the worn skin,
    /// UpdateSkinIngame shows tubersGuideIngame.
    /// </summary>
    public static int tubersGuideSkinIndex;
    /// <summary>
    /// Random value from 3 to 5, saved under TubersGuideDays by GiveTubersGuide.
    /// </summary>
    public static int tubersGuideDaysAmount;
    public Text tubersGuideHolderSkinNameText;

    public GameObject playerCrownHolder;

    /// <summary>
    /// Applied only to entries with an odd sibling index (1, 3, 5, …) in UpdateItemSelection.
    /// </summary>
    public Color itemSelectionDarkerColor;

    /// <summary>
    /// Every Image that shows what an item slot holds. UpdateItemBottomArsenal gives all images of
    /// one slot the same sprite.
    /// </summary>
    public List<Image> slot1itemImages;
    public List<Image> slot2itemImages;
    public List<Image> slot3itemImages;
    public List<Image> slot4itemImages;
    public Sprite unselectedItemSprite;

    /// <summary>
    /// Pairs toggled by UpdateIapStoreSelection: the price holder shows until the PlayerPrefs
    /// purchase flag is 1, and then the owner holder replaces it.
    /// </summary>
    public GameObject piggyBankPurchaseButtonPriceHolder;
    public GameObject piggyBankPurchaseButtonOwnderHolder;

    public GameObject tubersGuidePurchaseButtonPriceHolder;
    public GameObject tubersGuidePurchaseButtonOwnerHolder;

    /// <summary>
    /// Store entries for the next item-slot tier and the next heart tier. UpdateIapStoreSelection
    /// shows at most one entry from each group, and HandleHighlightAfterIapStorePurchase reads
    /// their sibling indexes to move the highlight.
    /// </summary>
    public GameObject iapStoreSecondItemSlotHolder;
    public GameObject iapStoreThirdItemSlotHolder;
    public GameObject iapStoreFourthItemSlotHolder;
    public GameObject iapStoreSecondHeartHolder;
    public GameObject iapStoreThirdHeartHolder;
    public GameObject iapStoreFourthHeartHolder;
    public GameObject iapStoreFifthHeartHolder;

    public Text iapStorePriceTextPiggyBank;
    public Text iapStorePriceTextTubersGuide;
    public Text iapStorePriceTextItemSlot2;
    public Text iapStorePriceTextItemSlot3;
    public Text iapStorePriceTextItemSlot4;
    public Text iapStorePriceTextHeart2;
    public Text iapStorePriceTextHeart3;
    public Text iapStorePriceTextHeart4;
    public Text iapStorePriceTextHeart5;

    public GameObject tubersGuideIngame;

    public GameObject neddeHairIngame;

    /// <summary>
    /// Item index held by each of the four slots. A negative value means the slot is empty and is
    /// drawn with unselectedItemSprite. SetItem1–4 swap entries so that an item held in one slot is
    /// not copied into a second one, as long as no item was in two slots before.
    /// </summary>
    public static int selectedItem1index;
    public static int selectedItem2index;
    public static int selectedItem3index;
    public static int selectedItem4index;

    /// <summary>
    /// ShowPlayerWaving shows the waving hand in place of the normal one for 0.75 s.
    /// </summary>
    public GameObject playerWavingHand;
    public GameObject playerNormalHand;

    /// <summary>
    /// Pop-up that asks which slot gets the double-tapped item. It lays out only the slots the
    /// player has.
    /// </summary>
    public GameObject itemSelectorScreen;

    public GameObject itemSelectorItemSlot1;
    public GameObject itemSelectorItemSlot2;
    public GameObject itemSelectorItemSlot3;
    public GameObject itemSelectorItemSlot4;

    public Image itemSelectorItemSlot1image;
    public Image itemSelectorItemSlot2image;
    public Image itemSelectorItemSlot3image;
    public Image itemSelectorItemSlot4image;
    public Text itemSelectorItemSlot1description;
    public Text itemSelectorItemSlot2description;
    public Text itemSelectorItemSlot3description;
    public Text itemSelectorItemSlot4description;

    public Animator itemSelectorItemSlot1animator;
    public Animator itemSelectorItemSlot2animator;
    public Animator itemSelectorItemSlot3animator;
    public Animator itemSelectorItemSlot4animator;

    public Image itemSelectorTitleItemImage;
    public Text itemSelectorTitleText;


    /// <summary>
    /// Runs before Start: it sets the singleton, clones the list entries and sorts the skin indexes
    /// by rarity.
    /// </summary>
    void Awake()
    {
        instance = this;

        //Duplicate the item contents to create the looping scroll rect
        var itemCopyCount = 0;
        // Each loop copies the holder's children in place and stops once the copy count passes
        // templates × copies per template, so at most that product plus one copies are made. For
        // example, 3 templates with 4 copies each stop after the 13th copy. The copies get new
        // sibling indexes, which the per-item lists must also cover when UpdateItemSelection reads
        // them.
        var itemTemplateCount = itemContentHolder.transform.childCount;
        // Copies per template follow the item sprite count minus two, so adding item sprites also
        // lengthens the cloned list.
        var itemCopiesPerTemplate = itemSprites.Count - 2;
        foreach (Transform child in itemContentHolder.transform)
        {
            itemCopyCount++;
            Instantiate(child.gameObject, itemContentHolder.transform);
            if (itemCopyCount > itemTemplateCount * itemCopiesPerTemplate)
            {
                break;
            }
        }

        var themeCopyCount = 0;
        var themeTemplateCount = themeContentHolder.transform.childCount;
        // Fixed at 8 copies per template, whatever the number of theme entries.
        var themeCopiesPerTemplate = 8;
        foreach (Transform child in themeContentHolder.transform)
        {
            themeCopyCount++;
            Instantiate(child.gameObject, themeContentHolder.transform);
            if (themeCopyCount > themeTemplateCount * themeCopiesPerTemplate)
            {
                break;
            }
        }

        //Make a list of all common and rare skin indexes
        var skinIndex = 0;
        // The index counts every entry, so each stored index is the skin's position in
        // skinRarities. For example, rarities [0,1,0,2] add 0 and 2 to commonIndexes, add 1 to
        // rareIndexes, and put index 3 in neither.
        foreach (var rarity in skinRarities)
        {
            if (rarity == 0)
            {
                commonIndexes.Add(skinIndex);
            }
            if (rarity == 1)
            {
                rareIndexes.Add(skinIndex);
            }
            skinIndex++;
        }
    }

    void Start()
    {
        totalAmountOfSkins = skinSprites.Count;
    }

    /// <summary>
    /// Shows the name of the skin at tubersGuideSkinIndex and recomputes the multipliers, so that
    /// index must be a valid skin index before this is called.
    /// </summary>
    public void UpdateTubersGuideHolderText()
    {
        tubersGuideHolderSkinNameText.text = skinNames[tubersGuideSkinIndex];
        GameManager.instance.UpdateCoinAndExperienceMultipliers();
    }

    public void GiveTubersGuide()
    {
        // Integer Random.Range excludes its maximum, so this picks from 0 to childCount − 1, one
        // of the skin entries.
        tubersGuideSkinIndex = UnityEngine.Random.Range(0, skinContentHolder.transform.childCount);

        // The key is missing only until the save below runs, so only the very first call moves a
        // roll of 0 to 1.
        if (!PlayerPrefs.HasKey("TubersGuideSkin"))
        {
            Debug.Log("First time");
            if (tubersGuideSkinIndex == 0)
            {
                tubersGuideSkinIndex = 1;
            }
        }

        PlayerPrefs.SetInt("TubersGuideSkin", tubersGuideSkinIndex);
        UpdateTubersGuideHolderText();

        // Integer range of 3 to 5 days, because the maximum of 6 is excluded.
        tubersGuideDaysAmount = UnityEngine.Random.Range(3, 6);
        PlayerPrefs.SetInt("TubersGuideDays", tubersGuideDaysAmount);
    }

    /// <summary>
    /// Wears the skin only if OwnsRequestedSkin passes. The select sound plays only when the index
    /// changes, but the save, list redraw and multiplier update also run when the current skin is
    /// selected again. Unowned skins only play the refusal sound.
    /// </summary>
    public void SelectSkin(int index)
    {
        if (OwnsRequestedSkin(index))
        {
            if (selectedSkinIndex != index) AudioManager.instance.SelectItemSound();

            selectedSkinIndex = index;
            PlayerPrefs.SetInt("SelectedSkin", selectedSkinIndex);
            UpdateSkinSelection();
            GameManager.instance.UpdateCoinAndExperienceMultipliers();
        }

        else
        {
            AudioManager.instance.DoesntOwnSound();
        }
    }

    /// <summary>
    /// Sets Animator State to 1 on one skin entry: the worn skin when spawn is true, otherwise the
    /// last highlighted one. The index must be within the holder's child count.
    /// </summary>
    public void HighlightSelectedSkin(bool spawn)
    {
        if (spawn)
        {
            skinContentHolder.transform.GetChild(selectedSkinIndex).GetComponent<Animator>().SetInteger("State", 1);
        }
        else
        {
            skinContentHolder.transform.GetChild(highlightedSkinIndex).GetComponent<Animator>().SetInteger("State", 1);
        }

    }

    /// <summary>
    /// Sets the same Animator State on the highlighted item entry; highlightedItemIndex can point
    /// at a cloned entry as well as a template.
    /// </summary>
    public void HighlightSelectedItem()
    {
        itemContentHolder.transform.GetChild(highlightedItemIndex).GetComponent<Animator>().SetInteger("State", 1);
    }

    /// <summary>
    /// With spawn true, the theme index comes from EnvironmentManager.selectedThemeInt instead of
    /// highlightedThemeIndex.
    /// </summary>
    public void HighlightSelectedTheme(bool spawn)
    {
        if (spawn)
        {
            themeContentHolder.transform.GetChild(EnvironmentManager.selectedThemeInt).GetComponent<Animator>().SetInteger("State", 1);
        }
        else
        {
            themeContentHolder.transform.GetChild(highlightedThemeIndex).GetComponent<Animator>().SetInteger("State", 1);
        }
    }

    /// <summary>
    /// highlightedIapItemIndex is a sibling index in the store holder, as set by
    /// HandleHighlightAfterIapStorePurchase.
    /// </summary>
    public void HighlightSelectedIapItem()
    {
        iapStoreContentHolder.transform.GetChild(highlightedIapItemIndex).GetComponent<Animator>().SetInteger("State", 1);
    }

    /// <summary>
    /// Turns on the badge object of one entry in the named list and sets its label, the badge's
    /// first grandchild, from Translator.instance.Neww(). Type is matched exactly against Theme,
    /// Skin or Item; any other string does nothing.
    /// </summary>
    public void ActivateRequestedNewObject(string type, int index)
    {
        if (type == "Theme")
        {
            themeContentHolder.transform.GetChild(index).GetComponent<UiElementScript>().newObject.SetActive(true);
            themeContentHolder.transform.GetChild(index).GetComponent<UiElementScript>().newObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Translator.instance.Neww();
        }

        if (type == "Skin")
        {
            skinContentHolder.transform.GetChild(index).GetComponent<UiElementScript>().newObject.SetActive(true);
            skinContentHolder.transform.GetChild(index).GetComponent<UiElementScript>().newObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Translator.instance.Neww();
        }

        if (type == "Item")
        {
            itemContentHolder.transform.GetChild(index).GetComponent<UiElementScript>().newObject.SetActive(true);
            itemContentHolder.transform.GetChild(index).GetComponent<UiElementScript>().newObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Translator.instance.Neww();
        }
    }

    //Updates only the skin prices, at the end of the frame.
    public void UpdateOnlySkinPrices()
    {
        // Each call starts its own coroutine, so several calls in one frame produce several
        // refreshes after that frame.
        StartCoroutine(UpdateOnlySkinPricesAtEndOfFrame());
    }

    IEnumerator UpdateOnlySkinPricesAtEndOfFrame()
    {
        // Waits until the current frame has finished rendering before the labels are written.
        yield return new WaitForEndOfFrame();
        UpdateOnlySkinPrices2();
    }

    /// <summary>
    /// Rewrites only the price label of every skin entry and leaves ownership and the other UI
    /// alone. Rarity 0 shows GameManager.iapPriceSkin; any other rarity shows
    /// GameManager.iapPriceRareSkin.
    /// </summary>
    public void UpdateOnlySkinPrices2()
    {
        foreach (Transform child in skinContentHolder.transform)
        {
            var counter = child.GetSiblingIndex();

            // The common skin price decides for both rarities. If it is 0.1 or below, every label
            // reads N/A, whatever the rare price is.
            if (GameManager.iapPriceSkin > 0.1f)
            {
                float skinPrice = GameManager.iapPriceSkin;
                if (skinRarities[counter] != 0)
                {
                    skinPrice = GameManager.iapPriceRareSkin;
                }

                // Concatenation turns the float into text with the current culture's default
                // formatting, so 1.99f shows as 1.99, or as 1,99 under a comma-decimal culture.
                child.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = skinPrice + string.Empty;
            }
            else
            {
                child.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "N/A";
            }
        }
    }

    /// <summary>
    /// Redraws every skin entry from saved ownership and the lists. Call it after ownership, the
    /// worn skin or tubersGuideSkinIndex changes. Fixed child slots are: 0 background (its child 1
    /// is the rarity marker), 1 name, 2 description panel, 3 image, 4 price button, 5 worn marker
    /// and 6 tubers guide marker.
    /// </summary>
    public void UpdateSkinSelection()
    {
        foreach (Transform child in skinContentHolder.transform)
        {
            bool hasRequestedSkin = false;

            // The SkinOwnage string holds one character per skin, and the character b at this
            // entry's index means owned. The string must be at least as long as the number of
            // entries.
            var counter = child.GetSiblingIndex();


            //Checks does player own the current skin
            if (PlayerPrefs.GetString("SkinOwnage")[counter].ToString() == "b") hasRequestedSkin = true;


            //Get rarity for setting up everything
            var rarity = skinRarities[counter];

            //Handling UI elements of rarity == common/rare
            if (rarity != 0)
            {
                // The rarity marker is only switched on here, so common entries keep whatever
                // state the marker already has.
                child.GetChild(0).GetChild(1).gameObject.SetActive(true);
            }



            //Skin image
            var skinImage = child.GetChild(3).GetChild(0).GetComponent<Image>();
            skinImage.sprite = skinSprites[counter];
            GameManager.instance.FixImageSize(skinImage, 300, 300);



            //Colors for slot background
            child.GetChild(0).GetComponent<Image>().color = skinBackgroundColors[counter];



            //skin names
            child.GetChild(1).GetChild(2).GetComponent<Text>().text = skinNames[counter];



            //Is this skin Tubers guide skin
            if (counter == tubersGuideSkinIndex)
            {
                child.GetChild(6).gameObject.SetActive(true);
            }
            else
            {
                child.GetChild(6).gameObject.SetActive(false);
            }

            //Has player bought requested skin
            if (hasRequestedSkin)
            {
                // Owned skins get full colour, the description panel and no price button. Unowned
                // skins are dimmed, hide the description and show the price button.
                skinImage.color = unlockedColor;
                child.GetChild(2).gameObject.SetActive(true);
                child.GetChild(2).GetChild(2).GetComponent<Text>().text = skinDescriptions[counter];
                child.GetChild(4).gameObject.SetActive(false);
            }
            else
            {
                skinImage.color = lockedColor;
                child.GetChild(2).gameObject.SetActive(false);
                child.GetChild(4).gameObject.SetActive(true);
                // This is the same price rule as UpdateOnlySkinPrices2, so a pricing change must
                // be made in both places to keep the labels consistent.
                if (GameManager.iapPriceSkin > 0.1f)
                {
                    float skinPrice = GameManager.iapPriceSkin;
                    if (rarity != 0)
                    {
                        skinPrice = GameManager.iapPriceRareSkin;
                    }

                    child.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = skinPrice + string.Empty;
                }
                else
                {
                    child.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "N/A";
                }
            }

            //Is requested skin the selected skin
            if (counter == selectedSkinIndex)
            {
                // Only the entry whose index equals selectedSkinIndex shows the worn marker.
                child.GetChild(5).gameObject.SetActive(true);
            }
            else
            {
                child.GetChild(5).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Redraws every item entry, including the clones made in Awake, and then refreshes the slot
    /// images. Unlocking depends only on level, as in IsRequestedItemUnlocked.
    /// </summary>
    public void UpdateItemSelection()
    {
        foreach (Transform child in itemContentHolder.transform)
        {
            bool isItemUnlocked = false;

            var counter = child.GetSiblingIndex();

            //Make item's background darker every second time
            if ((counter + 1) % 2 == 0)
            {
                // (counter + 1) % 2 == 0 holds for odd sibling indexes, so entries 1, 3, 5 … get
                // the darker background. Even entries are not recoloured here.
                child.GetChild(0).GetComponent<Image>().color = itemSelectionDarkerColor;
            }

            // For example, requirement 3 unlocks at playerLevel 2, because 2 + 1 ≥ 3.
            if (GameManager.playerLevel + 1 >= itemUnlockRequirements[counter])
            {
                isItemUnlocked = true;
            }

            //Item Image
            var accessoryImage = child.GetChild(3).GetChild(0).GetComponent<Image>();
            accessoryImage.sprite = itemSprites[counter];
            GameManager.instance.FixImageSize(accessoryImage, 300, 300);

            //If this item is in use
            if (IsRequestedItemInUse(counter))
            {
                // Child 4 marks an entry whose item sits in any of the four slots.
                child.GetChild(4).gameObject.SetActive(true);
            }
            else
            {
                child.GetChild(4).gameObject.SetActive(false);
            }

            //Is item unlocked
            if (isItemUnlocked)
            {
                accessoryImage.color = unlockedColor;

                // Language 1 uses the English lists and language 2 the other lists. Any other
                // languageNumber leaves the name and description text as it was.
                if (Translator.languageNumber == 1)
                {
                    child.GetChild(1).GetChild(2).GetComponent<Text>().text = itemNamesEnglish[counter];
                }

                if (Translator.languageNumber == 2)
                {
                    child.GetChild(1).GetChild(2).GetComponent<Text>().text = itemNames[counter];
                }

                if (Translator.languageNumber == 1)
                {
                    child.GetChild(2).GetChild(2).GetComponent<Text>().text = itemDescriptionsEnglish[counter];
                }

                if (Translator.languageNumber == 2)
                {
                    child.GetChild(2).GetChild(2).GetComponent<Text>().text = itemDescriptions[counter];
                }

                // Unlocked items show the description panel (child 2) and hide the level lock
                // panel (child 5). Locked items do the reverse and write the required level into
                // the lock panel.
                child.GetChild(5).gameObject.SetActive(false);
                child.GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                accessoryImage.color = lockedColor;
                child.GetChild(1).GetChild(2).GetComponent<Text>().text = Translator.instance.Locked();
                child.GetChild(5).GetChild(2).GetComponent<Text>().text = Translator.instance.UnlockedAtLevel();
                // For example, requirement 12 shows 12 next to the UnlockedAtLevel label.
                child.GetChild(5).GetChild(4).GetComponent<Text>().text = itemUnlockRequirements[counter] + string.Empty;
                child.GetChild(5).gameObject.SetActive(true);
                child.GetChild(2).gameObject.SetActive(false);
            }
        }

        UpdateItemBottomArsenal();
    }

    /// <summary>
    /// Writes each slot's current sprite into all of that slot's images, sized with 50 × 50. A
    /// negative slot index shows unselectedItemSprite; any other index must be within itemSprites.
    /// </summary>
    public void UpdateItemBottomArsenal()
    {
        var itemWidthHeight = 50;

        foreach (Image entry in slot1itemImages)
        {
            if (selectedItem1index >= 0)
            {
                entry.sprite = itemSprites[selectedItem1index];
            }
            else
            {
                entry.sprite = unselectedItemSprite;
            }
            GameManager.instance.FixImageSize(entry, itemWidthHeight, itemWidthHeight);
        }

        foreach (Image entry in slot2itemImages)
        {
            if (selectedItem2index >= 0)
            {
                entry.sprite = itemSprites[selectedItem2index];
            }
            else
            {
                entry.sprite = unselectedItemSprite;
            }
            GameManager.instance.FixImageSize(entry, itemWidthHeight, itemWidthHeight);
        }

        foreach (Image entry in slot3itemImages)
        {
            if (selectedItem3index >= 0)
            {
                entry.sprite = itemSprites[selectedItem3index];
            }
            else
            {
                entry.sprite = unselectedItemSprite;
            }
            GameManager.instance.FixImageSize(entry, itemWidthHeight, itemWidthHeight);
        }

        foreach (Image entry in slot4itemImages)
        {
            if (selectedItem4index >= 0)
            {
                entry.sprite = itemSprites[selectedItem4index];
            }
            else
            {
                entry.sprite = unselectedItemSprite;
            }
            GameManager.instance.FixImageSize(entry, itemWidthHeight, itemWidthHeight);
        }
    }

    /// <summary>
    /// After a heart or item-slot tier is bought, moves the store highlight to the next tier's
    /// entry. For example, Heart2 highlights the third-heart holder. Heart5, ItemSlot4-style names
    /// and any unmatched string change nothing. Sibling indexes are read live, so the holders'
    /// order in the hierarchy decides which entry animates.
    /// </summary>
    public void HandleHighlightAfterIapStorePurchase(string purchasedItem)
    {
        if (purchasedItem == "Heart2")
        {
            highlightedIapItemIndex = iapStoreThirdHeartHolder.transform.GetSiblingIndex();
            HighlightSelectedIapItem();
        }

        if (purchasedItem == "Heart3")
        {
            highlightedIapItemIndex = iapStoreFourthHeartHolder.transform.GetSiblingIndex();
            HighlightSelectedIapItem();
        }

        if (purchasedItem == "Heart4")
        {
            highlightedIapItemIndex = iapStoreFifthHeartHolder.transform.GetSiblingIndex();
            HighlightSelectedIapItem();
        }

        if (purchasedItem == "Item2")
        {
            highlightedIapItemIndex = iapStoreThirdItemSlotHolder.transform.GetSiblingIndex();
            HighlightSelectedIapItem();
        }

        if (purchasedItem == "Item3")
        {
            highlightedIapItemIndex = iapStoreFourthItemSlotHolder.transform.GetSiblingIndex();
            HighlightSelectedIapItem();
        }
    }

    /// <summary>
    /// Redraws the store: the owned toggles and prices for the piggy bank and tubers guide, then
    /// the single next heart tier and the single next item-slot tier. Prices of 0.01 or below show
    /// N/A.
    /// </summary>
    public void UpdateIapStoreSelection()
    {
        if (PlayerPrefs.GetInt("HasPurchasedPiggyBank") == 1)
        {
            piggyBankPurchaseButtonPriceHolder.SetActive(false);
            piggyBankPurchaseButtonOwnderHolder.SetActive(true);
        }
        else
        {
            piggyBankPurchaseButtonPriceHolder.SetActive(true);
            piggyBankPurchaseButtonOwnderHolder.SetActive(false);
        }

        if (GameManager.iapPricePiggyBank > 0.01f)
        {
            iapStorePriceTextPiggyBank.text = GameManager.iapPricePiggyBank + string.Empty;
        }
        else
        {
            iapStorePriceTextPiggyBank.text = "N/A";
        }


        if (PlayerPrefs.GetInt("HasPurchasedTubersGuide") == 1)
        {
            tubersGuidePurchaseButtonPriceHolder.SetActive(false);
            tubersGuidePurchaseButtonOwnerHolder.SetActive(true);
        }
        else
        {
            tubersGuidePurchaseButtonPriceHolder.SetActive(true);
            tubersGuidePurchaseButtonOwnerHolder.SetActive(false);
        }

        if (GameManager.iapPriceTubersGuide > 0.01f)
        {
            iapStorePriceTextTubersGuide.text = GameManager.iapPriceTubersGuide + string.Empty;
        }
        else
        {
            iapStorePriceTextTubersGuide.text = "N/A";
        }



        // All heart holders are hidden first. The nested checks then show only the first tier that
        // has been neither reached by level nor bought, and none at all when every tier is reached
        // or bought. For example, with heart 2 reached and heart 3 neither reached nor bought,
        // only the third-heart holder shows, priced with iapPriceHeart3.
        iapStoreSecondHeartHolder.SetActive(false);
        iapStoreThirdHeartHolder.SetActive(false);
        iapStoreFourthHeartHolder.SetActive(false);
        iapStoreFifthHeartHolder.SetActive(false);

        // Tier N counts as had when playerLevel + 1 meets its requirement or HasPurchasedHeartN is
        // 1. A later tier is only checked once every earlier tier is had.
        if (GameManager.playerLevel + 1 >= GameManager.heart2levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart2") == 1)
        {
            if (GameManager.playerLevel + 1 >= GameManager.heart3levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart3") == 1)
            {
                if (GameManager.playerLevel + 1 >= GameManager.heart4levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart4") == 1)
                {
                    if (GameManager.playerLevel + 1 >= GameManager.heart5levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart5") == 1)
                    {
                    }
                    else
                    {
                        iapStoreFifthHeartHolder.SetActive(true);
                        if (GameManager.iapPriceHeart5 > 0.01f)
                        {
                            iapStorePriceTextHeart5.text = GameManager.iapPriceHeart5 + string.Empty;
                        }
                        else
                        {
                            iapStorePriceTextHeart5.text = "N/A";
                        }
                    }
                }
                else
                {
                    iapStoreFourthHeartHolder.SetActive(true);
                    if (GameManager.iapPriceHeart4 > 0.01f)
                    {
                        iapStorePriceTextHeart4.text = GameManager.iapPriceHeart4 + string.Empty;
                    }
                    else
                    {
                        iapStorePriceTextHeart4.text = "N/A";
                    }
                }
            }
            else
            {
                iapStoreThirdHeartHolder.SetActive(true);
                if (GameManager.iapPriceHeart3 > 0.01f)
                {
                    iapStorePriceTextHeart3.text = GameManager.iapPriceHeart3 + string.Empty;
                }
                else
                {
                    iapStorePriceTextHeart3.text = "N/A";
                }
            }
        }
        else
        {
            iapStoreSecondHeartHolder.SetActive(true);
            if (GameManager.iapPriceHeart2 > 0.01f)
            {
                iapStorePriceTextHeart2.text = GameManager.iapPriceHeart2 + string.Empty;
            }
            else
            {
                iapStorePriceTextHeart2.text = "N/A";
            }
        }

        // Item slots follow the same pattern with three tiers. Slot 1 has no store entry here.
        iapStoreSecondItemSlotHolder.SetActive(false);
        iapStoreThirdItemSlotHolder.SetActive(false);
        iapStoreFourthItemSlotHolder.SetActive(false);

        if (GameManager.playerLevel + 1 >= GameManager.itemSlot2levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot2") == 1)
        {

            if (GameManager.playerLevel + 1 >= GameManager.itemSlot3levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot3") == 1)
            {
                if (GameManager.playerLevel + 1 >= GameManager.itemSlot4levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot4") == 1)
                {
                }
                else
                {
                    iapStoreFourthItemSlotHolder.SetActive(true);
                    if (GameManager.iapPriceItemSlot4 > 0.01f)
                    {
                        iapStorePriceTextItemSlot4.text = GameManager.iapPriceItemSlot4 + string.Empty;
                    }
                    else
                    {
                        iapStorePriceTextItemSlot4.text = "N/A";
                    }
                }
            }
            else
            {
                iapStoreThirdItemSlotHolder.SetActive(true);
                if (GameManager.iapPriceItemSlot3 > 0.01f)
                {
                    iapStorePriceTextItemSlot3.text = GameManager.iapPriceItemSlot3 + string.Empty;
                }
                else
                {
                    iapStorePriceTextItemSlot3.text = "N/A";
                }
            }
        }
        else
        {
            iapStoreSecondItemSlotHolder.SetActive(true);
            if (GameManager.iapPriceItemSlot2 > 0.01f)
            {
                iapStorePriceTextItemSlot2.text = GameManager.iapPriceItemSlot2 + string.Empty;
            }
            else
            {
                iapStorePriceTextItemSlot2.text = "N/A";
            }
        }
    }

    /// <summary>
    /// Theme entries are drawn by EnvironmentManager, and this method only forwards the call.
    /// </summary>
    public void UpdateThemeSelection()
    {
        EnvironmentManager.instance.UpdateThemeSelectionn();
    }

    /// <summary>
    /// A skin is owned when the SkinOwnage character at skinIndex is b. skinIndex must be within
    /// that string.
    /// </summary>
    public bool OwnsRequestedSkin(int skinIndex)
    {
        bool hasRequestedSkin = false;

        //Checks does player own the current skin
        if (PlayerPrefs.GetString("SkinOwnage")[skinIndex].ToString() == "b") hasRequestedSkin = true;

        return hasRequestedSkin;
    }

    /// <summary>
    /// Applies the worn skin to the in-game player. It toggles extra objects for the tubers guide
    /// skin and for skin index 22, sets the head, torso, pelvis and leg sprites (the same leg
    /// sprite on both sides), and moves the crown. selectedSkinIndex must be within skinHeads,
    /// skinTorsos, skinPelvises, skinLegs and crownCoordinates.
    /// </summary>
    public void UpdateSkinIngame()
    {
        if (selectedSkinIndex == tubersGuideSkinIndex)
        {
            tubersGuideIngame.SetActive(true);
        }
        else
        {
            tubersGuideIngame.SetActive(false);
        }

        if (selectedSkinIndex == 22)
        {
            neddeHairIngame.SetActive(true);
        }
        else
        {
            neddeHairIngame.SetActive(false);
        }

        ingameSkinHeadSr.sprite = skinHeads[selectedSkinIndex];
        ingameSkinTorsoSr.sprite = skinTorsos[selectedSkinIndex];
        ingameSkinPelvisSr.sprite = skinPelvises[selectedSkinIndex];
        ingameSkinRightLegSr.sprite = skinLegs[selectedSkinIndex];
        ingameSkinLeftLegSr.sprite = skinLegs[selectedSkinIndex];
        playerCrownHolder.transform.localPosition = crownCoordinates[selectedSkinIndex];
    }

    /// <summary>
    /// Returns true when any of the four slots holds itemIndex. A negative argument therefore also
    /// matches any empty slot that holds the same value.
    /// </summary>
    public bool IsRequestedItemInUse(int itemIndex)
    {
        bool isRequestedItemInUse = false;

        if (selectedItem1index == itemIndex)
        {
            isRequestedItemInUse = true;
        }

        if (selectedItem2index == itemIndex)
        {
            isRequestedItemInUse = true;
        }

        if (selectedItem3index == itemIndex)
        {
            isRequestedItemInUse = true;
        }

        if (selectedItem4index == itemIndex)
        {
            isRequestedItemInUse = true;
        }

        return isRequestedItemInUse;
    }

    /// <summary>
    /// Only the exact durations 2 and 3 start a flicker; any other value does nothing. Overlapping
    /// calls run both coroutines, and each toggles the same renderers.
    /// </summary>
    public void StartInvincibleVisuals(float duration)
    {
        if (duration == 2)
        {
            StartCoroutine(Invincible2secs());
        }

        if (duration == 3)
        {
            StartCoroutine(Invincible3secs());
        }

    }

    /// <summary>
    /// Flicker that speeds up: six 0.2 s phases, two 0.15 s phases and five 0.1 s phases, totalling
    /// 1.2 + 0.3 + 0.5 = 2.0 s and ending with the sprites shown.
    /// </summary>
    IEnumerator Invincible2secs()
    {
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.15f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.15f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(true);
    }

    /// <summary>
    /// Same pattern over 3 s: four 0.25 s phases, six 0.2 s, two 0.15 s and five 0.1 s (1.0 + 1.2 +
    /// 0.3 + 0.5), ending with the sprites shown.
    /// </summary>
    IEnumerator Invincible3secs()
    {
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.25f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.25f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.25f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.25f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.2f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.15f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.15f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(true);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(false);
        yield return new WaitForSeconds(0.1f);
        DisableEnableSkinSprites(true);
    }

    /// <summary>
    /// Toggles only the renderers' enabled flag, so sprites and positions are kept while hidden.
    /// All nine body renderers switch together.
    /// </summary>
    public void DisableEnableSkinSprites(bool state)
    {
        ingameSkinHeadSr.enabled = state;
        ingameSkinPelvisSr.enabled = state;
        ingameSkinTorsoSr.enabled = state;
        ingameSkinLeftLegSr.enabled = state;
        ingameSkinRightLegSr.enabled = state;
        ingameSkinLeftFootSr.enabled = state;
        ingameSkinRightFootSr.enabled = state;
        ingameSkinRightHandSr.enabled = state;
        ingameSkinLeftHandSr.enabled = state;
    }

    /// <summary>
    /// An item is unlocked when playerLevel + 1 reaches its requirement. itemIndex must be within
    /// itemUnlockRequirements.
    /// </summary>
    public bool IsRequestedItemUnlocked(int itemIndex)
    {
        bool isItemUnlocked = false;

        if (GameManager.playerLevel + 1 >= itemUnlockRequirements[itemIndex])
        {
            isItemUnlocked = true;
        }

        return isItemUnlocked;
    }

    /// <summary>
    /// Puts the highlighted item into slot 1, which needs no level or purchase. Does nothing while
    /// GameManager.gameOn is true.
    /// </summary>
    public void SetItem1()
    {
        if (!GameManager.gameOn)
        {
            if (IsRequestedItemUnlocked(highlightedItemIndex))
            {
                // If the item already sits in another slot, that slot takes slot 1's old item, so
                // the two swap. For example, slot1 = 3 and slot2 = 5 with 5 highlighted gives
                // slot1 = 5 and slot2 = 3. If slot 1 was empty (-1), slot 2 becomes empty.
                if (selectedItem2index == highlightedItemIndex)
                {
                    selectedItem2index = selectedItem1index;
                }
                if (selectedItem3index == highlightedItemIndex)
                {
                    selectedItem3index = selectedItem1index;
                }
                if (selectedItem4index == highlightedItemIndex)
                {
                    selectedItem4index = selectedItem1index;
                }

                selectedItem1index = highlightedItemIndex;
                UpdateItemBottomArsenal();
                SaveSelectedItems();
                AudioManager.instance.SelectItemSound();


                // The guide object is hidden only after a successful assignment.
                GameManager.instance.extraGuideUseItem.SetActive(false);
            }
            else
            {
                AudioManager.instance.DoesntOwnSound();
            }
            // The list redraw and multiplier update run whether or not the item was placed.
            UpdateItemSelection();
            GameManager.instance.UpdateCoinAndExperienceMultipliers();
        }
    }

    /// <summary>
    /// Slot 2 must be reached by level or bought; otherwise the ItemSlot purchase screen opens
    /// instead of assigning. The swap rule matches SetItem1, with slot 2 as the slot being filled.
    /// </summary>
    public void SetItem2()
    {
        if (!GameManager.gameOn)
        {
            if (GameManager.playerLevel + 1 >= GameManager.itemSlot2levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot2") == 1)
            {
                if (IsRequestedItemUnlocked(highlightedItemIndex))
                {
                    if (selectedItem1index == highlightedItemIndex)
                    {
                        selectedItem1index = selectedItem2index;
                    }
                    if (selectedItem3index == highlightedItemIndex)
                    {
                        selectedItem3index = selectedItem2index;
                    }
                    if (selectedItem4index == highlightedItemIndex)
                    {
                        selectedItem4index = selectedItem2index;
                    }

                    selectedItem2index = highlightedItemIndex;
                    UpdateItemBottomArsenal();
                    SaveSelectedItems();
                    AudioManager.instance.SelectItemSound();
                }
                else
                {
                    AudioManager.instance.DoesntOwnSound();
                }
            }
            else
            {
                GameManager.instance.OpenPurchaseScreen("ItemSlot");
            }
            UpdateItemSelection();
            GameManager.instance.UpdateCoinAndExperienceMultipliers();
            // This guide object is hidden on every call outside a run, even when the slot was not
            // available.
            GameManager.instance.extraGuideItemsScreenNewItemSlot2.SetActive(false);
        }
    }

    /// <summary>
    /// Same as SetItem2 for slot 3. It checks only slot 3's own level requirement and purchase
    /// flag, not slot 2's.
    /// </summary>
    public void SetItem3()
    {
        if (!GameManager.gameOn)
        {
            if (GameManager.playerLevel + 1 >= GameManager.itemSlot3levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot3") == 1)
            {
                if (IsRequestedItemUnlocked(highlightedItemIndex))
                {
                    if (selectedItem1index == highlightedItemIndex)
                    {
                        selectedItem1index = selectedItem3index;
                    }
                    if (selectedItem2index == highlightedItemIndex)
                    {
                        selectedItem2index = selectedItem3index;
                    }
                    if (selectedItem4index == highlightedItemIndex)
                    {
                        selectedItem4index = selectedItem3index;
                    }

                    selectedItem3index = highlightedItemIndex;
                    UpdateItemBottomArsenal();
                    SaveSelectedItems();
                    AudioManager.instance.SelectItemSound();
                }
                else
                {
                    AudioManager.instance.DoesntOwnSound();
                }
            }
            else
            {
                GameManager.instance.OpenPurchaseScreen("ItemSlot");
            }
            UpdateItemSelection();
            GameManager.instance.UpdateCoinAndExperienceMultipliers();
        }
    }

    /// <summary>
    /// Same as SetItem3 for slot 4, checking only slot 4's requirement and purchase flag.
    /// </summary>
    public void SetItem4()
    {
        if (!GameManager.gameOn)
        {
            if (GameManager.playerLevel + 1 >= GameManager.itemSlot4levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot4") == 1)
            {
                if (IsRequestedItemUnlocked(highlightedItemIndex))
                {
                    if (selectedItem1index == highlightedItemIndex)
                    {
                        selectedItem1index = selectedItem4index;
                    }
                    if (selectedItem2index == highlightedItemIndex)
                    {
                        selectedItem2index = selectedItem4index;
                    }
                    if (selectedItem3index == highlightedItemIndex)
                    {
                        selectedItem3index = selectedItem4index;
                    }

                    selectedItem4index = highlightedItemIndex;
                    UpdateItemBottomArsenal();
                    SaveSelectedItems();
                    AudioManager.instance.SelectItemSound();
                }
                else
                {
                    AudioManager.instance.DoesntOwnSound();
                }
            }
            else
            {
                GameManager.instance.OpenPurchaseScreen("ItemSlot");
            }
            UpdateItemSelection();
            GameManager.instance.UpdateCoinAndExperienceMultipliers();
        }
    }

    /// <summary>
    /// Saves all four slot indexes, with empty slots stored as their negative value.
    /// </summary>
    public void SaveSelectedItems()
    {
        PlayerPrefs.SetInt("SelectedItem1", selectedItem1index);
        PlayerPrefs.SetInt("SelectedItem2", selectedItem2index);
        PlayerPrefs.SetInt("SelectedItem3", selectedItem3index);
        PlayerPrefs.SetInt("SelectedItem4", selectedItem4index);
    }

    /// <summary>
    /// Stopping by name before starting again restarts the 0.75 s timer on repeated calls. The
    /// name-based StopCoroutine only reaches coroutines started by name, which the next line does.
    /// </summary>
    public void ShowPlayerWaving()
    {
        playerWavingHand.SetActive(true);
        playerNormalHand.SetActive(false);
        StopCoroutine("Wave");
        StartCoroutine("Wave");
    }

    IEnumerator Wave()
    {
        yield return new WaitForSeconds(0.75f);
        playerWavingHand.SetActive(false);
        playerNormalHand.SetActive(true);
    }

    /// <summary>
    /// Two-tap flow: the first tap on an unlocked item highlights it. A second tap on the same item
    /// puts it straight into slot 1 when only one slot is available, or opens the slot chooser
    /// otherwise. Locked items play the refusal sound and are never highlighted.
    /// </summary>
    public void ItemElementPressed(int entryItemIndex)
    {
        if (entryItemIndex == highlightedItemIndex && IsRequestedItemUnlocked(entryItemIndex))
        {
            int itemSlotAmount = 0;
            // Counts available slots as the unbroken run of reached-or-bought tiers from slot 2
            // upward. For example, slot 2 bought and slot 3 neither reached nor bought gives 2,
            // even if slot 4 was bought.
            if (GameManager.playerLevel + 1 >= GameManager.itemSlot2levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot2") == 1)
            {
                if (GameManager.playerLevel + 1 >= GameManager.itemSlot3levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot3") == 1)
                {
                    if (GameManager.playerLevel + 1 >= GameManager.itemSlot4levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot4") == 1)
                    {
                        itemSlotAmount = 4;
                    }
                    else
                    {
                        itemSlotAmount = 3;
                    }
                }
                else
                {
                    itemSlotAmount = 2;
                }
            }
            else
            {
                itemSlotAmount = 1;
            }

            if (itemSlotAmount == 1)
            {
                SetItem1();
            }
            else
            {
                OpenItemSelectorScreen(entryItemIndex);
            }
        }

        else if (!IsRequestedItemUnlocked(entryItemIndex))
        {
            AudioManager.instance.DoesntOwnSound();
        }
        else
        {
            highlightedItemIndex = entryItemIndex;
            HighlightSelectedItem();
        }
    }

    /// <summary>
    /// Shows the chooser with only the available slots, centred. It fills each slot with its
    /// current item and description and titles the pop-up with the pressed item. The slot count is
    /// worked out with the same nested checks as in ItemElementPressed.
    /// </summary>
    public void OpenItemSelectorScreen(int entryItemIndex)
    {
        itemSelectorScreen.SetActive(true);

        int itemSlotAmount = 0;
        if (GameManager.playerLevel + 1 >= GameManager.itemSlot2levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot2") == 1)
        {
            if (GameManager.playerLevel + 1 >= GameManager.itemSlot3levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot3") == 1)
            {
                if (GameManager.playerLevel + 1 >= GameManager.itemSlot4levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot4") == 1)
                {
                    itemSlotAmount = 4;
                }
                else
                {
                    itemSlotAmount = 3;
                }
            }
            else
            {
                itemSlotAmount = 2;
            }
        }
        else
        {
            itemSlotAmount = 1;
        }

        // The audio call gets the slot count, so it can vary with the number of slots shown.
        AudioManager.instance.ItemSelectorAudio(itemSlotAmount);

        // Slots are 230 units apart and centred on 0: one at 0, two at ±115, three at −230, 0 and
        // 230, four at ±115 and ±345.
        if (itemSlotAmount == 1)
        {
            itemSelectorItemSlot1.SetActive(true);
            itemSelectorItemSlot2.SetActive(false);
            itemSelectorItemSlot3.SetActive(false);
            itemSelectorItemSlot4.SetActive(false);

            itemSelectorItemSlot1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }
        if (itemSlotAmount == 2)
        {
            itemSelectorItemSlot1.SetActive(true);
            itemSelectorItemSlot2.SetActive(true);
            itemSelectorItemSlot3.SetActive(false);
            itemSelectorItemSlot4.SetActive(false);

            itemSelectorItemSlot1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-115, 0);
            itemSelectorItemSlot2.GetComponent<RectTransform>().anchoredPosition = new Vector2(115, 0);
        }
        if (itemSlotAmount == 3)
        {
            itemSelectorItemSlot1.SetActive(true);
            itemSelectorItemSlot2.SetActive(true);
            itemSelectorItemSlot3.SetActive(true);
            itemSelectorItemSlot4.SetActive(false);

            itemSelectorItemSlot1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-230, 0);
            itemSelectorItemSlot2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            itemSelectorItemSlot3.GetComponent<RectTransform>().anchoredPosition = new Vector2(230, 0);
        }
        if (itemSlotAmount == 4)
        {
            itemSelectorItemSlot1.SetActive(true);
            itemSelectorItemSlot2.SetActive(true);
            itemSelectorItemSlot3.SetActive(true);
            itemSelectorItemSlot4.SetActive(true);

            itemSelectorItemSlot1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-345, 0);
            itemSelectorItemSlot2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-115, 0);
            itemSelectorItemSlot3.GetComponent<RectTransform>().anchoredPosition = new Vector2(115, 0);
            itemSelectorItemSlot4.GetComponent<RectTransform>().anchoredPosition = new Vector2(345, 0);
        }

        //Slot 1 change image and text
        if (selectedItem1index >= 0)
        {
            // Filled slots show the item's sprite and a description in the current language. Empty
            // slots show unselectedItemSprite and Translator's Empty text. Hidden slots are filled
            // too.
            itemSelectorItemSlot1image.sprite = itemSprites[selectedItem1index];
            if (Translator.languageNumber == 1)
            {
                itemSelectorItemSlot1description.text = itemDescriptionsEnglish[selectedItem1index];
            }

            if (Translator.languageNumber == 2)
            {
                itemSelectorItemSlot1description.text = itemDescriptions[selectedItem1index];
            }
        }
        else
        {
            itemSelectorItemSlot1image.sprite = unselectedItemSprite;
            itemSelectorItemSlot1description.text = Translator.instance.Empty();
        }

        //Slot 2 change image and text
        if (selectedItem2index >= 0)
        {
            itemSelectorItemSlot2image.sprite = itemSprites[selectedItem2index];
            if (Translator.languageNumber == 1)
            {
                itemSelectorItemSlot2description.text = itemDescriptionsEnglish[selectedItem2index];
            }

            if (Translator.languageNumber == 2)
            {
                itemSelectorItemSlot2description.text = itemDescriptions[selectedItem2index];
            }
        }
        else
        {
            itemSelectorItemSlot2image.sprite = unselectedItemSprite;
            itemSelectorItemSlot2description.text = Translator.instance.Empty();
        }

        //Slot 3 change image and text
        if (selectedItem3index >= 0)
        {
            itemSelectorItemSlot3image.sprite = itemSprites[selectedItem3index];
            if (Translator.languageNumber == 1)
            {
                itemSelectorItemSlot3description.text = itemDescriptionsEnglish[selectedItem3index];
            }

            if (Translator.languageNumber == 2)
            {
                itemSelectorItemSlot3description.text = itemDescriptions[selectedItem3index];
            }
        }
        else
        {
            itemSelectorItemSlot3image.sprite = unselectedItemSprite;
            itemSelectorItemSlot3description.text = Translator.instance.Empty();
        }

        //Slot 4 change image and text
        if (selectedItem4index >= 0)
        {
            itemSelectorItemSlot4image.sprite = itemSprites[selectedItem4index];
            if (Translator.languageNumber == 1)
            {
                itemSelectorItemSlot4description.text = itemDescriptionsEnglish[selectedItem4index];
            }

            if (Translator.languageNumber == 2)
            {
                itemSelectorItemSlot4description.text = itemDescriptions[selectedItem4index];
            }
        }
        else
        {
            itemSelectorItemSlot4image.sprite = unselectedItemSprite;
            itemSelectorItemSlot4description.text = Translator.instance.Empty();
        }

        // The title image shows the pressed item and gets 50 × 50 from FixImageSize, while the
        // slot images get 300 × 300.
        itemSelectorTitleItemImage.sprite = itemSprites[entryItemIndex];
        itemSelectorTitleText.text = Translator.instance.ChooseSlot();

        GameManager.instance.FixImageSize(itemSelectorTitleItemImage, 50, 50);
        GameManager.instance.FixImageSize(itemSelectorItemSlot1image, 300, 300);
        GameManager.instance.FixImageSize(itemSelectorItemSlot2image, 300, 300);
        GameManager.instance.FixImageSize(itemSelectorItemSlot3image, 300, 300);
        GameManager.instance.FixImageSize(itemSelectorItemSlot4image, 300, 300);
    }

    /// <summary>
    /// Each slot button assigns through its SetItem method and then closes the chooser. The close
    /// also runs when the assignment was refused or the purchase screen opened.
    /// </summary>
    public void ClickSlot1onItemSelector()
    {
        SetItem1();
        CloseItemSelectorScreenWithDelay(1);
    }

    public void ClickSlot2onItemSelector()
    {
        SetItem2();
        CloseItemSelectorScreenWithDelay(2);
    }

    public void ClickSlot3onItemSelector()
    {
        SetItem3();
        CloseItemSelectorScreenWithDelay(3);
    }

    public void ClickSlot4onItemSelector()
    {
        SetItem4();
        CloseItemSelectorScreenWithDelay(4);
    }

    /// <summary>
    /// Redraws the chooser's slots with the new assignment so the result of a swap is visible while
    /// the pop-up animates out. It then sets State 1 on the clicked slot's animator, skipping this
    /// for slot values outside 1 to 4, and starts the delayed close.
    /// </summary>
    public void CloseItemSelectorScreenWithDelay(int slot)
    {
        //Fix item images & descriptions
        if (selectedItem1index >= 0)
        {
            itemSelectorItemSlot1image.sprite = itemSprites[selectedItem1index];
            if (Translator.languageNumber == 1)
            {
                itemSelectorItemSlot1description.text = itemDescriptionsEnglish[selectedItem1index];
            }

            if (Translator.languageNumber == 2)
            {
                itemSelectorItemSlot1description.text = itemDescriptions[selectedItem1index];
            }
        }
        else
        {
            itemSelectorItemSlot1image.sprite = unselectedItemSprite;
            itemSelectorItemSlot1description.text = Translator.instance.Empty();
        }

        if (selectedItem2index >= 0)
        {
            itemSelectorItemSlot2image.sprite = itemSprites[selectedItem2index];
            if (Translator.languageNumber == 1)
            {
                itemSelectorItemSlot2description.text = itemDescriptionsEnglish[selectedItem2index];
            }

            if (Translator.languageNumber == 2)
            {
                itemSelectorItemSlot2description.text = itemDescriptions[selectedItem2index];
            }
        }
        else
        {
            itemSelectorItemSlot2image.sprite = unselectedItemSprite;
            itemSelectorItemSlot2description.text = Translator.instance.Empty();
        }

        if (selectedItem3index >= 0)
        {
            itemSelectorItemSlot3image.sprite = itemSprites[selectedItem3index];
            if (Translator.languageNumber == 1)
            {
                itemSelectorItemSlot3description.text = itemDescriptionsEnglish[selectedItem3index];
            }

            if (Translator.languageNumber == 2)
            {
                itemSelectorItemSlot3description.text = itemDescriptions[selectedItem3index];
            }
        }
        else
        {
            itemSelectorItemSlot3image.sprite = unselectedItemSprite;
            itemSelectorItemSlot3description.text = Translator.instance.Empty();
        }

        if (selectedItem4index >= 0)
        {
            itemSelectorItemSlot4image.sprite = itemSprites[selectedItem4index];
            if (Translator.languageNumber == 1)
            {
                itemSelectorItemSlot4description.text = itemDescriptionsEnglish[selectedItem4index];
            }

            if (Translator.languageNumber == 2)
            {
                itemSelectorItemSlot4description.text = itemDescriptions[selectedItem4index];
            }
        }
        else
        {
            itemSelectorItemSlot4image.sprite = unselectedItemSprite;
            itemSelectorItemSlot4description.text = Translator.instance.Empty();
        }

        GameManager.instance.FixImageSize(itemSelectorItemSlot1image, 300, 300);
        GameManager.instance.FixImageSize(itemSelectorItemSlot2image, 300, 300);
        GameManager.instance.FixImageSize(itemSelectorItemSlot3image, 300, 300);
        GameManager.instance.FixImageSize(itemSelectorItemSlot4image, 300, 300);


        if (slot == 1)
        {
            itemSelectorItemSlot1animator.SetInteger("State", 1);
        }
        else if (slot == 2)
        {
            itemSelectorItemSlot2animator.SetInteger("State", 1);
        }
        else if (slot == 3)
        {
            itemSelectorItemSlot3animator.SetInteger("State", 1);
        }
        else if (slot == 4)
        {
            itemSelectorItemSlot4animator.SetInteger("State", 1);
        }


        StartCoroutine(CloseItemSelectorScreenWithDelayOrder());
    }

    /// <summary>
    /// Sets the screen's Animator State to 1, then deactivates the screen 0.5 s later.
    /// </summary>
    IEnumerator CloseItemSelectorScreenWithDelayOrder()
    {
        itemSelectorScreen.GetComponent<Animator>().SetInteger("State", 1);
        yield return new WaitForSeconds(0.5f);
        itemSelectorScreen.SetActive(false);
    }

    /// <summary>
    /// Hides the chooser at once, with no animation and no slot redraw.
    /// </summary>
    public void CloseItemSelectorScreen()
    {
        itemSelectorScreen.SetActive(false);
    }
}
