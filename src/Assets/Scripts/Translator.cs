/*
 * Supplies UI strings in one of two languages, chosen by the static languageNumber. Value 1
 * selects the English branch of each text method and 2 the Finnish branch; any other value makes
 * every text method return an empty string. Start reads the choice from PlayerPrefs, defaults it
 * to 2 and saves it when no choice is stored, then UpdateStaticTexts copies the current strings
 * into the Text labels wired in the inspector. Each text method reads languageNumber when it is
 * called. So labels built later, or a second UpdateStaticTexts call after languageNumber changes,
 * pick up the language in effect at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The component must sit on an active GameObject so that Awake and Start run. None of the wired
/// labels receive translated text until this component's Start has finished.
/// </summary>
public class Translator : MonoBehaviour
{
    //Works like singleton
    public static Translator instance;

    //Setup automatically during start from Playerprefs
    public static int languageNumber;

    /// <summary>
    /// Each Text field is filled from the inspector and has its text overwritten by
    /// UpdateStaticTexts. Any wording typed into these components in the editor is therefore
    /// replaced when Start runs.
    /// </summary>
    public Text moreTubersComingSoonText;
    public Text moreItemsComingSoonText;
    public Text moreThemesComingSoonText;

    /// <summary>
    /// Purchase screen labels. RemovesAds begins with "+ ", so its label reads as an addition to
    /// whatever offer is shown beside it.
    /// </summary>
    public Text purchaseScreenUnlockAtLevelText;
    public Text purchaseScreenUnlockNowText;
    public Text purchaseScreenRemovesAdsText;

    /// <summary>
    /// End-of-run labels. The two "more details" labels further down both receive the same
    /// TapForDetails string.
    /// </summary>
    public Text endScreenYourMoveText;
    public Text endScreenCorrectMoveText;
    public Text endScreenTooEarlyText;
    public Text endScreenYouMissedText;
    public Text endScreenExperienceText;
    public Text endScreenRbucksText;

    public Text endScreenMoneyMoreDetailsText;
    public Text endScreenXpMoreDetailsText;
    public Text endScreenXpMovesText;
    public Text endScreenXpGemsText;
    public Text endScreenXpDistanceText;

    public Text endScreenMoneyBronzeText;
    public Text endScreenMoneySilverText;
    public Text endScreenMoneyGoldText;

    /// <summary>
    /// The end-screen offer labels for hearts, piggy bank and double XP reuse the store description
    /// methods. Editing GetTwoLives through GetFiveLives, EarnDoubleCoins or EarnDoubleXp changes
    /// the store and the end screen together. The item-slot offers instead use their own
    /// EndScreenAd methods.
    /// </summary>
    public Text endScreenIapAdItemSlot2Text;
    public Text endScreenIapAdItemSlot3Text;
    public Text endScreenIapAdItemSlot4Text;

    public Text endScreenIapAdHeart2Text;
    public Text endScreenIapAdHeart3Text;
    public Text endScreenIapAdHeart4Text;
    public Text endScreenIapAdHeart5Text;

    public Text endScreenIapAdPiggyBankText;
    public Text endScreenIapAdDoubleXpItemText;
    public Text endScreenIapAdDoubleXpAdvertText;
    public Text endScreenIapAdChestAdText;

    /// <summary>
    /// Store entries come in title and description pairs. For example, the heart 5 pair takes its
    /// title from FiftHeart and its description from GetFiveLives.
    /// </summary>
    public Text iapStorePiggyBankTitleText;
    public Text iapStorePiggyBankDescriptionText;

    public Text iapStoreDoubleXpItemTitleText;
    public Text iapStoreDoubleXpItemDescriptionText;

    public Text iapStoreItemSlot2TitleText;
    public Text iapStoreItemSlot2DescriptionText;

    public Text iapStoreItemSlot3TitleText;
    public Text iapStoreItemSlot3DescriptionText;

    public Text iapStoreItemSlot4TitleText;
    public Text iapStoreItemSlot4DescriptionText;

    public Text iapStoreHeart2TitleText;
    public Text iapStoreHeart2DescriptionText;

    public Text iapStoreHeart3TitleText;
    public Text iapStoreHeart3DescriptionText;

    public Text iapStoreHeart4TitleText;
    public Text iapStoreHeart4DescriptionText;

    public Text iapStoreHeart5TitleText;
    public Text iapStoreHeart5DescriptionText;

    public Text unlockThemesByText;
    public Text iapStoreAnyPurchaseRemovesAdsText;

    public Text rewardScreenLevelUpText;
    public Text rewardScreenRewardText;
    public Text rewardScreenLootText;

    /// <summary>
    /// The gift and chest screens share TapToContinue. One edit to that method changes both
    /// continue prompts.
    /// </summary>
    public Text openGiftForRandomTuberText;
    public Text openGiftTapToContinueText;

    public Text openChestForCoinsText;
    public Text openChestTapToContinueText;
    public Text openChestYouGotText;
    public Text openChestFreeChestInText;
    public Text openChestOpenNowText;
    public Text openChestTripleText;
    public Text openChestTripledText;

    public Text vellemexScreenTitleText;
    public Text vellemexScreenFeedbackText;

    /// <summary>
    /// Guide labels. Equip feeds both the equip guide and the items-screen new-slot label, and Play
    /// feeds both the guide and the welcome screen.
    /// </summary>
    public Text extraGuideMenuText;
    public Text extraGuidePlayText;

    public Text extraGuideEquipText;
    public Text extraGuideLearnMoreText;

    public Text extraGuideFeedbackText;

    public Text extraGuideOpenGiftText;

    public Text extraGuideMenuNewItemSlotText;
    public Text extraGuideItemsScreenNewSlot2text;

    public Text welcomeScreenPlayText;

    public Text welcomeBackScreenWelcomeBackText;
    public Text welcomeBackScreenGuidesText;

    /// <summary>
    /// The five beta-screen labels map one-to-one onto WelcomeToBeta, BetaIaps, BetaOtherData,
    /// BetaFeedback and BetaThankYou.
    /// </summary>
    public Text betaTestScreenTitleText;
    public Text betaTestScreenIapsText;
    public Text betaTestScreenOtherDataText;
    public Text betaTestScreenFeedbackText;
    public Text betaTestScreenThanksText;

    public Text settingsRestorePurchasesText;
    public Text settingsCreditsText;

    /// <summary>
    /// Unity runs the Awake of every active object in a loaded scene before any Start, so other
    /// components' Start methods can already read instance. languageNumber, however, stays 0 until
    /// this component's own Start.
    /// </summary>
    private void Awake()
    {
        //Obivously Singleton only works not immortal
        instance = this;
    }

    /// <summary>
    /// Order matters here. The language must be resolved before the labels are filled, because
    /// every text method branches on languageNumber.
    /// </summary>
    void Start()
    {

        //Load languge choice (if no language choice, save something in the playerpref for it to become real!)
        languageNumber = PlayerPrefs.GetInt("LanguageNumber");
        // Example: on first launch the key is missing, so GetInt gives 0, languageNumber becomes 2
        // and 2 is written back. The next launch reads 2 and skips this block. A stored 1 is kept
        // as-is. A stored value outside 1 and 2 is also kept, which leaves every text method
        // returning empty text.
        if (languageNumber == 0)
        {
            languageNumber = 2;
            // Storing the default means later reads of the key return 2 instead of 0, so the
            // fallback is not re-applied on each start.
            PlayerPrefs.SetInt("LanguageNumber", 2);
        }

        // Moving this above the language block would fill every label with empty strings, since
        // languageNumber would still be 0.
        UpdateStaticTexts();

    }

    /// <summary>
    /// Public so it can be called again after languageNumber changes, which relabels every wired
    /// label. The labels are assigned one after another. If a Text field is left unassigned in the
    /// inspector, setting its text throws, and that label plus all later ones in this method keep
    /// their old text.
    /// </summary>
    public void UpdateStaticTexts() {

        // The assignment order within this method has no effect on the result, because each text
        // method reads only languageNumber and none of them changes state.
        moreTubersComingSoonText.text = MoreTubersComingSoon();
        moreItemsComingSoonText.text = MoreItemsComingSoon();
        moreThemesComingSoonText.text = MoreThemesComingSoon();

        purchaseScreenUnlockAtLevelText.text = UnlockAtLevel();
        purchaseScreenUnlockNowText.text = UnlockNow();
        purchaseScreenRemovesAdsText.text = RemovesAds();

        endScreenYourMoveText.text = YourMove();
        endScreenCorrectMoveText.text = RightMove();
        endScreenTooEarlyText.text = TooEarly();
        endScreenYouMissedText.text = YouMissed();
        endScreenExperienceText.text = Experience();
        endScreenRbucksText.text = Rbucks();

        iapStorePiggyBankTitleText.text = PiggyBank();
        iapStorePiggyBankDescriptionText.text = EarnDoubleCoins();

        iapStoreDoubleXpItemTitleText.text = DoubleXpIap();
        iapStoreDoubleXpItemDescriptionText.text = EarnDoubleXp();

        iapStoreItemSlot2TitleText.text = SecondItem();
        iapStoreItemSlot2DescriptionText.text = EquipTwoItems();

        iapStoreItemSlot3TitleText.text = ThirdItem();
        iapStoreItemSlot3DescriptionText.text = EquipThreeItems();

        iapStoreItemSlot4TitleText.text = FourthItem();
        iapStoreItemSlot4DescriptionText.text = EquipFourItems();

        iapStoreHeart2TitleText.text = SecondHeart();
        iapStoreHeart2DescriptionText.text = GetTwoLives();

        iapStoreHeart3TitleText.text = ThirdHeart();
        iapStoreHeart3DescriptionText.text = GetThreeLives();

        iapStoreHeart4TitleText.text = FourthHeart();
        iapStoreHeart4DescriptionText.text = GetFourLives();

        iapStoreHeart5TitleText.text = FiftHeart();
        iapStoreHeart5DescriptionText.text = GetFiveLives();

        
        // Both details labels on the end screen get the same string.
        endScreenMoneyMoreDetailsText.text = TapForDetails();
        endScreenXpMoreDetailsText.text = TapForDetails();
        endScreenXpDistanceText.text = Distance();
        endScreenXpGemsText.text = Gems();
        endScreenXpMovesText.text = Moves();
        endScreenMoneyBronzeText.text = Bronze();
        endScreenMoneySilverText.text = Silver();
        endScreenMoneyGoldText.text = Gold();


        // Item-slot offers use the EndScreenAd variants, which are capitalised and end with an
        // exclamation mark. The store descriptions are lowercase without punctuation.
        endScreenIapAdItemSlot2Text.text = EquipTwoItemsEndScreenAd();
        endScreenIapAdItemSlot3Text.text = EquipThreeItemsEndScreenAd();
        endScreenIapAdItemSlot4Text.text = EquipFourItemsEndScreenAd();

        // Unlike the item slots, the heart offers reuse the store description strings unchanged.
        endScreenIapAdHeart2Text.text = GetTwoLives();
        endScreenIapAdHeart3Text.text = GetThreeLives();
        endScreenIapAdHeart4Text.text = GetFourLives();
        endScreenIapAdHeart5Text.text = GetFiveLives();

        endScreenIapAdPiggyBankText.text = EarnDoubleCoins();
        endScreenIapAdDoubleXpItemText.text = EarnDoubleXp();
        endScreenIapAdDoubleXpAdvertText.text = TenMinutesOfDoubleXp();
        endScreenIapAdChestAdText.text = OpenAchest();
        iapStoreAnyPurchaseRemovesAdsText.text = AnyPurchaseRemovesAds();

        unlockThemesByText.text = UnlockThemesByReaching();

        rewardScreenLevelUpText.text = LevelUp();
        rewardScreenRewardText.text = Reward();
        rewardScreenLootText.text = Loot();

        vellemexScreenFeedbackText.text = LeaveFeedback();
        vellemexScreenTitleText.text = ThisGameIsMadeBy();

        openGiftForRandomTuberText.text = OpenGiftForRandomTuber();
        openGiftTapToContinueText.text = TapToContinue();

        openChestForCoinsText.text = OpenChestForCoins();
        // Same method as the gift screen's continue prompt.
        openChestTapToContinueText.text = TapToContinue();
        openChestYouGotText.text = YouGot();
        openChestFreeChestInText.text = FreeChestIn();
        openChestOpenNowText.text = OpenNow();
        openChestTripleText.text = Triple();
        openChestTripledText.text = Tripled();

        extraGuideMenuText.text = Menu();
        extraGuidePlayText.text = Play();

        extraGuideEquipText.text = Equip();
        extraGuideLearnMoreText.text = LearnMore();

        extraGuideFeedbackText.text = Feedback();

        extraGuideOpenGiftText.text = Open();

        extraGuideMenuNewItemSlotText.text = NewSlot();
        // Equip also serves the equip guide label above, so both read the same word.
        extraGuideItemsScreenNewSlot2text.text = Equip();

        // Shares Play with the guide label, so both change together.
        welcomeScreenPlayText.text = Play();

        welcomeBackScreenWelcomeBackText.text = WelcomeBack();
        welcomeBackScreenGuidesText.text = YouWillBeShownGuides();

        betaTestScreenTitleText.text = WelcomeToBeta();
        betaTestScreenIapsText.text = BetaIaps();
        betaTestScreenOtherDataText.text = BetaOtherData();
        betaTestScreenFeedbackText.text = BetaFeedback();
        betaTestScreenThanksText.text = BetaThankYou();

        settingsRestorePurchasesText.text = RestorePurchases();
        settingsCreditsText.text = Credits();
    }

    /// <summary>
    /// Every text method from here on has the same shape: start from string.Empty, overwrite the
    /// text in the branch for language 1 or 2, then return it. Adding a third language means adding
    /// an else-if branch to each method. Any method left without that branch returns an empty
    /// string for the new language.
    /// </summary>
    public string NewSlot()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "NEW SLOT";
        }
        else if (languageNumber == 2)
        {
            text = "2. TAVARA";
        }
        return text;
    }
    /// <summary>
    /// Both branches hold the same text. The branches still matter, because a languageNumber other
    /// than 1 or 2 returns empty.
    /// </summary>
    public string Credits()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "CREDITS";
        }
        else if (languageNumber == 2)
        {
            text = "CREDITS";
        }
        return text;
    }
    public string RestorePurchases()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "RESTORE PURCHASES";
        }
        else if (languageNumber == 2)
        {
            text = "PALAUTA OSTOT";
        }
        return text;
    }
    
    /// <summary>
    /// Not written to any label by UpdateStaticTexts. Callers fetch it on demand, so it reflects
    /// languageNumber at the moment of the call.
    /// </summary>
    public string ItHelpsLot()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "It helps a lot!";
        }
        else if (languageNumber == 2)
        {
            text = "Kiitos!";
        }
        return text;
    }
    /// <summary>
    /// The App Store and Play Store prompts are separate methods. Which of the two is shown is
    /// decided by the caller, not here.
    /// </summary>
    public string RateOnAppStore()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Would you like to rate the game on the App Store?";
        }
        else if (languageNumber == 2)
        {
            text = "Haluaisitko arvostella pelin App Storessa?";
        }
        return text;
    }
    public string RateOnPlayStore()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Would you like to rate the game on the Play Store?";
        }
        else if (languageNumber == 2)
        {
            text = "Haluaisitko arvostella pelin Play Storessa?";
        }
        return text;
    }
    /// <summary>
    /// Returns the confirm-button wording that pairs with the two rating prompts above.
    /// </summary>
    public string Rate()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "RATE";
        }
        else if (languageNumber == 2)
        {
            text = "KYLLÄ";
        }
        return text;
    }
    
    /// <summary>
    /// Neither branch ends with a space, so text appended directly after the result would run into
    /// the last word.
    /// </summary>
    public string ChooseSlot()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "CHOOSE A SLOT FOR";
        }
        else if (languageNumber == 2)
        {
            text = "ASETA TAVARA";
        }
        return text;
    }
    /// <summary>
    /// Returns mixed-case text, unlike most short labels in this class, so it appears exactly as
    /// written.
    /// </summary>
    public string Empty()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Empty";
        }
        else if (languageNumber == 2)
        {
            text = "Tyhjä";
        }
        return text;
    }
    /// <summary>
    /// Also feeds the feedback guide label through UpdateStaticTexts.
    /// </summary>
    public string Feedback()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "FEEDBACK";
        }
        else if (languageNumber == 2)
        {
            text = "PALAUTE";
        }
        return text;
    }

    /// <summary>
    /// The beta texts run up to BetaThankYou. Each one is wired to exactly one beta-screen label.
    /// </summary>
    public string WelcomeToBeta()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Welcome to the beta!";
        }
        else if (languageNumber == 2)
        {
            text = "Tervetuloa betaan!";
        }
        return text;
    }
    public string BetaIaps()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "In-app purchases are available during the beta and any purchases will be permanently saved";
        }
        else if (languageNumber == 2)
        {
            text = "Sovelluksen sisäiset ostot ovat saatavilla betan aikana ja ostetut tuotteet tallentuu pysyvästi";
        }
        return text;
    }
    public string BetaOtherData()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Other data (hiscores, levels..) might get reset when the game is released";
        }
        else if (languageNumber == 2)
        {
            text = "Muut tallennukset (ennätykset, levelit..) voivat nollaantua kun peli julkaistaan";
        }
        return text;
    }
    
    public string BetaFeedback()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Me and Sam need your feedback! After a few games you will be asked to leave feedback";
        }
        else if (languageNumber == 2)
        {
            text = "Minä ja Sam tarvitaan palautetta! Muutaman pelin jälkeen sinulta kysytään palautetta mitä voit halutessasi jättää";
        }
        return text;
    }
    
    public string BetaThankYou()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Thank you for testing out Tuber Runner!";
        }
        else if (languageNumber == 2)
        {
            text = "Kiitos kun testaat Tubejuoksua!";
        }
        return text;
    }
    /// <summary>
    /// Separate from BetaThankYou and not wired to any label here; it is fetched on demand.
    /// </summary>
    public string ThankYou()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "THANK YOU!";
        }
        else if (languageNumber == 2)
        {
            text = "KIITOS!";
        }
        return text;
    }
    /// <summary>
    /// WelcomeBack and YouWillBeShownGuides fill the two welcome-back labels.
    /// </summary>
    public string WelcomeBack()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Welcome back!";
        }
        else if (languageNumber == 2)
        {
            text = "Tervetuloa takaisin!";
        }
        return text;
    }
    public string YouWillBeShownGuides()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "You will be shown additional guides to refresh your memory!";
        }
        else if (languageNumber == 2)
        {
            text = "Fanien päällä näkyy ylimääräisiä ohjeita virkistämään muistiasi!";
        }
        return text;
    }
    
    /// <summary>
    /// The three Oops methods and TutorialCompleted are not wired to any label by
    /// UpdateStaticTexts, so they are read when a caller needs them.
    /// </summary>
    public string OopsLetsTryAgain()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Oops! Let's try that again!";
        }
        else if (languageNumber == 2)
        {
            text = "Hups! Yritä uudestaan!";
        }
        return text;
    }

    public string OopsSwipeUp()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Oops! Swipe up to wave!";
        }
        else if (languageNumber == 2)
        {
            text = "Hups! Pyyhkäise ylös vilkuttaaksesi!";
        }
        return text;
    }
    public string OopsSwipeRight()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Oops! Swipe right to take a selfie!";
        }
        else if (languageNumber == 2)
        {
            text = "Hups! Pyyhkäise oikealle ottaaksesi yhteiskuvan!";
        }
        return text;
    }
    public string TutorialCompleted()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Tutorial completed";
        }
        else if (languageNumber == 2)
        {
            text = "Harjoitus suoritettu";
        }
        return text;
    }
    /// <summary>
    /// Feeds the learn-more guide label.
    /// </summary>
    public string LearnMore()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "LEARN MORE";
        }
        else if (languageNumber == 2)
        {
            text = "TSEKKAA!";
        }
        return text;
    }
    public string Equip()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "EQUIP";
        }
        else if (languageNumber == 2)
        {
            text = "VALITSE";
        }
        return text;
    }
    public string Menu()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "MENU";
        }
        else if (languageNumber == 2)
        {
            text = "MENU";
        }
        return text;
    }
    public string Play()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "PLAY";
        }
        else if (languageNumber == 2)
        {
            text = "PELAA";
        }
        return text;
    }
    /// <summary>
    /// Its Finnish text is the same literal as UnlockNow's. The two are independent strings, so
    /// changing one does not change the other.
    /// </summary>
    public string OpenNow()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "open now";
        }
        else if (languageNumber == 2)
        {
            text = "avaa heti";
        }
        return text;
    }

    /// <summary>
    /// Holds only the fixed words in both languages. No time value is part of the returned string.
    /// </summary>
    public string FreeChestIn()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "free chest in";
        }
        else if (languageNumber == 2)
        {
            text = "ilmainen arkku";
        }
        return text;
    }
    public string Open()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "OPEN";
        }
        else if (languageNumber == 2)
        {
            text = "AVAA";
        }
        return text;
    }
    /// <summary>
    /// Ad and Free are fetched on demand rather than wired to a label.
    /// </summary>
    public string Ad()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "AD";
        }
        else if (languageNumber == 2)
        {
            text = "MAINOS";
        }
        return text;
    }
    public string Free()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "FREE";
        }
        else if (languageNumber == 2)
        {
            text = "ILMAINEN";
        }
        return text;
    }
    /// <summary>
    /// The combined tripled-and-continue texts exist alongside the separate Triple, Tripled and
    /// TapToContinue strings. Editing one does not update the others.
    /// </summary>
    public string TripledTapToContinue()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "tripled! tap to continue";
        }
        else if (languageNumber == 2)
        {
            text = "triplattu! jatka napauttamalla";
        }
        return text;
    }
    public string TapToContinueOrTriple()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "tap to continue or triple your reward";
        }
        else if (languageNumber == 2)
        {
            text = "jatka napauttamalla tai triplaa palkinto";
        }
        return text;
    }
    /// <summary>
    /// Shared by the gift and chest continue labels.
    /// </summary>
    public string TapToContinue()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "tap to continue";
        }
        else if (languageNumber == 2)
        {
            text = "jatka napauttamalla";
        }
        return text;
    }
    public string YouGot()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "YOU GOT";
        }
        else if (languageNumber == 2)
        {
            text = "KERÄSIT";
        }
        return text;
    }
    public string Triple()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "TRIPLE";
        }
        else if (languageNumber == 2)
        {
            text = "TRIPLAA";
        }
        return text;
    }
    /// <summary>
    /// Its Finnish text is identical to TripledReward's, while the English texts differ.
    /// </summary>
    public string Tripled()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "TRIPLED";
        }
        else if (languageNumber == 2)
        {
            text = "TRIPLATTU";
        }
        return text;
    }
    public string TripledReward()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "TRIPLED REWARD";
        }
        else if (languageNumber == 2)
        {
            text = "TRIPLATTU";
        }
        return text;
    }
    /// <summary>
    /// Both branches put the contact address inside the translated sentence, so a change of address
    /// has to be made in each branch.
    /// </summary>
    public string LeaveFeedback() {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "you can leave feedback through the channels below or contact feedback@studio.example";
        }
        else if (languageNumber == 2)
        {
            text = "voit antaa palautetta alla oleviin kanaviin tai osoitteeseen feedback@studio.example";
        }
        return text;
    }
    /// <summary>
    /// Each branch is its own literal, and the two are not word-for-word equivalents.
    /// </summary>
    public string ThisGameIsMadeBy() {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "this game is made by one-man company Example Studio";
        }
        else if (languageNumber == 2)
        {
            text = "tämän pelin on tehnyt Alex Doe / Example Studio";
        }
        return text;
    }
    /// <summary>
    /// Not wired to a label here, so callers fetch it when needed.
    /// </summary>
    public string Neww()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "NEW";
        }
        else if (languageNumber == 2)
        {
            text = "UUSI";
        }
        return text;
    }
    /// <summary>
    /// Ends with a space so a value appended after it stays separated. Example: ReachedAscoreOf() +
    /// 250 gives "Reached a score of 250".
    /// </summary>
    public string ReachedAscoreOf()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Reached a score of ";
        }
        else if (languageNumber == 2)
        {
            text = "Saavutit pistemäärän ";
        }
        return text;
    }
    /// <summary>
    /// Lowercase with a trailing space for the same reason. Example: ReachedLevel() + 7 gives
    /// "reached level 7".
    /// </summary>
    public string ReachedLevel()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "reached level ";
        }
        else if (languageNumber == 2)
        {
            text = "saavutit tason ";
        }
        return text;
    }
    public string Reward()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "REWARD";
        }
        else if (languageNumber == 2)
        {
            text = "PALKINTO";
        }
        return text;
    }
    /// <summary>
    /// LevelUp, Reward and Loot fill the three reward-screen labels.
    /// </summary>
    public string LevelUp()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "LEVEL UP";
        }
        else if (languageNumber == 2)
        {
            text = "UUSI TASO";
        }
        return text;
    }
    /// <summary>
    /// YouMissed and TooEarly fill two of the end-screen labels.
    /// </summary>
    public string YouMissed()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "YOU MISSED A FAN!";
        }
        else if (languageNumber == 2)
        {
            text = "OHITIT FANIN!";
        }
        return text;
    }
    public string TooEarly()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "TOO EARLY!";
        }
        else if (languageNumber == 2)
        {
            text = "LIIAN AIKAISIN!";
        }
        return text;
    }
    public string TenMinutesOfDoubleXp()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "5 minutes of double XP!";
        }
        else if (languageNumber == 2)
        {
            text = "5 minuutin tupla-XP!";
        }
        return text;
    }
    /// <summary>
    /// Wired to the chest offer label on the end screen.
    /// </summary>
    public string OpenAchest()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Open a chest!";
        }
        else if (languageNumber == 2)
        {
            text = "Avaa arkku!";
        }
        return text;
    }
    public string UnlockThemesByReaching()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "unlock themes by reaching the required scores";
        }
        else if (languageNumber == 2)
        {
            text = "avaa teemoja saavuttamalla vaaditut pistemäärät";
        }
        return text;
    }
    /// <summary>
    /// Goes to the store's any-purchase label. RemovesAds is a separate, shorter string used on the
    /// purchase screen.
    /// </summary>
    public string AnyPurchaseRemovesAds()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "any purchase removes ads";
        }
        else if (languageNumber == 2)
        {
            text = "osto poistaa myös mainokset";
        }
        return text;
    }
    /// <summary>
    /// Bronze, Silver and Gold fill the three money tier labels on the end screen.
    /// </summary>
    public string Bronze()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "BRONZE";
        }
        else if (languageNumber == 2)
        {
            text = "PRONSSI";
        }
        return text;
    }
    public string Silver()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "SILVER";
        }
        else if (languageNumber == 2)
        {
            text = "HOPEA";
        }
        return text;
    }
    public string Gold()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "GOLD";
        }
        else if (languageNumber == 2)
        {
            text = "KULTA";
        }
        return text;
    }
    /// <summary>
    /// Distance, Gems and Moves fill the XP breakdown labels on the end screen.
    /// </summary>
    public string Distance()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "DISTANCE";
        }
        else if (languageNumber == 2)
        {
            text = "MATKA";
        }
        return text;
    }
    public string Gems()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "GEMS";
        }
        else if (languageNumber == 2)
        {
            text = "TIMANTIT";
        }
        return text;
    }
    public string Moves()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "MOVES";
        }
        else if (languageNumber == 2)
        {
            text = "LIIKKEET";
        }
        return text;
    }
    public string TapForDetails()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "TAP FOR DETAILS";
        }
        else if (languageNumber == 2)
        {
            text = "LISÄÄ TIETOA";
        }
        return text;
    }
    /// <summary>
    /// Its English text differs from UnlockAtLevel only in tense, and its Finnish text is the same
    /// literal. Only UnlockAtLevel is wired here.
    /// </summary>
    public string UnlockedAtLevel()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "unlocked at level";
        }
        else if (languageNumber == 2)
        {
            text = "avautuu tasolla";
        }
        return text;
    }
    /// <summary>
    /// Has no trailing space, so a level number appended directly would touch the last word.
    /// </summary>
    public string UnlockAtLevel()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "unlock at level";
        }
        else if (languageNumber == 2)
        {
            text = "avautuu tasolla";
        }
        return text;
    }
    public string UnlockNow()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "unlock now";
        }
        else if (languageNumber == 2)
        {
            text = "avaa heti";
        }
        return text;
    }
    public string Locked()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "LOCKED";
        }
        else if (languageNumber == 2)
        {
            text = "LUKITTU";
        }
        return text;
    }
    /// <summary>
    /// Lowercase, unlike Score and NewHiscore, so it is suited to use inside a phrase rather than
    /// as a heading.
    /// </summary>
    public string Level()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "level";
        }
        else if (languageNumber == 2)
        {
            text = "taso";
        }
        return text;
    }
    public string Score()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "SCORE";
        }
        else if (languageNumber == 2)
        {
            text = "PISTETTÄ";
        }
        return text;
    }
    public string NewHiscore()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "NEW HISCORE";
        }
        else if (languageNumber == 2)
        {
            text = "UUSI ENNÄTYS";
        }
        return text;
    }
    /// <summary>
    /// The Finnish branch is much shorter than the English one, so the label has to fit the longer
    /// text.
    /// </summary>
    public string Experience()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "EXPERIENCE";
        }
        else if (languageNumber == 2)
        {
            text = "XP";
        }
        return text;
    }
    /// <summary>
    /// Both branches return the same currency name.
    /// </summary>
    public string Rbucks()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "R-BUCKS";
        }
        else if (languageNumber == 2)
        {
            text = "R-BUCKS";
        }
        return text;
    }

    /// <summary>
    /// YourMove and RightMove label the pair of moves on the end screen.
    /// </summary>
    public string YourMove()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "YOUR MOVE";
        }
        else if (languageNumber == 2)
        {
            text = "SINUN LIIKE";
        }
        return text;
    }
    public string RightMove()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "RIGHT MOVE";
        }
        else if (languageNumber == 2)
        {
            text = "OIKEA LIIKE";
        }
        return text;
    }

    /// <summary>
    /// The three coming-soon texts fill one label each on their screens.
    /// </summary>
    public string MoreTubersComingSoon()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "more tubers coming soon";
        }
        else if (languageNumber == 2)
        {
            text = "lisää tubettajia tulossa pian";
        }
        return text;
    }
    public string MoreItemsComingSoon()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "more items coming soon";
        }
        else if (languageNumber == 2)
        {
            text = "lisää tavaroita tulossa pian";
        }
        return text;
    }
    public string MoreThemesComingSoon()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "more themes coming soon";
        }
        else if (languageNumber == 2)
        {
            text = "lisää teemoja tulossa pian";
        }
        return text;
    }
    
    /// <summary>
    /// Both this text and OpenGiftForRandomTuber end with a colon in each language, so whatever
    /// follows them is placed in a separate element.
    /// </summary>
    public string OpenChestForCoins()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Open chest for coins and XP:";
        }
        else if (languageNumber == 2)
        {
            text = "Saa kolikoita ja XP:tä avamaalla arkku:";
        }
        return text;
    }
    public string OpenGiftForRandomTuber()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Open gift for a random Tuber:";
        }
        else if (languageNumber == 2)
        {
            text = "Avaa lahja ja saat tubettajan:";
        }
        return text;
    }

   
    /// <summary>
    /// Not wired to a label here, so it is fetched on demand.
    /// </summary>
    public string Duplicate()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "DUPLICATE";
        }
        else if (languageNumber == 2)
        {
            text = "KORVAUS";
        }
        return text;
    }

    //Inpp purchase!

    public string FiftHeart()
    {
        // The heart titles use ordinal English and numbered Finnish. Each title is paired with the
        // GetXLives description of the same count in both the store and the end-screen offers.
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "5th heart";
        }
        else if (languageNumber == 2)
        {
            text = "5. sydän";
        }
        return text;
    }
    public string FourthHeart()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "4th heart";
        }
        else if (languageNumber == 2)
        {
            text = "4. sydän";
        }
        return text;
    }
    public string ThirdHeart()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "3rd heart";
        }
        else if (languageNumber == 2)
        {
            text = "3. sydän";
        }
        return text;
    }
    public string SecondHeart()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "2nd heart";
        }
        else if (languageNumber == 2)
        {
            text = "2. sydän";
        }
        return text;
    }

    /// <summary>
    /// Each heart count has three separate wordings: StartEachRunWith, GetXLivesForEachRun and
    /// GetXLives. Only GetXLives is wired to labels here.
    /// </summary>
    public string StartEachRunWithFiveLives()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "start each run with five lives";
        }
        else if (languageNumber == 2)
        {
            text = "saa viisi elämää joka peliin";
        }
        return text;
    }
    public string StartEachRunWithFourLives()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "start each run with four lives";
        }
        else if (languageNumber == 2)
        {
            text = "saa neljä elämää joka peliin";
        }
        return text;
    }
    public string StartEachRunWithThreeLives()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "start each run with three lives";
        }
        else if (languageNumber == 2)
        {
            text = "saa kolme elämää joka peliin";
        }
        return text;
    }
    public string StartEachRunWithTwoLives()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "start each run with two lives";
        }
        else if (languageNumber == 2)
        {
            text = "saa kaksi elämää joka peliin";
        }
        return text;
    }


    /// <summary>
    /// Used for both the store description and the end-screen offer for the fifth heart.
    /// </summary>
    public string GetFiveLives()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Get five lives!";
        }
        else if (languageNumber == 2)
        {
            text = "Viisi elämää!";
        }
        return text;
    }
    public string GetFourLives()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Get four lives!";
        }
        else if (languageNumber == 2)
        {
            text = "Neljä elämää!";
        }
        return text;
    }
    public string GetThreeLives()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Get three lives!";
        }
        else if (languageNumber == 2)
        {
            text = "Kolme elämää!";
        }
        return text;
    }
    public string GetTwoLives()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Get two lives!";
        }
        else if (languageNumber == 2)
        {
            text = "Kaksi elämää!";
        }
        return text;
    }

    /// <summary>
    /// The ForEachRun variants are not wired here. Changing GetFiveLives does not change them.
    /// </summary>
    public string GetFiveLivesForEachRun()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Get five lives for each run";
        }
        else if (languageNumber == 2)
        {
            text = "Viisi elämää joka peliin";
        }
        return text;
    }
    public string GetFourLivesForEachRun()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Get four lives for each run";
        }
        else if (languageNumber == 2)
        {
            text = "Neljä elämää joka peliin";
        }
        return text;
    }
    public string GetThreeLivesForEachRun()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Get three lives for each run";
        }
        else if (languageNumber == 2)
        {
            text = "Kolme elämää joka peliin";
        }
        return text;
    }
    public string GetTwoLivesForEachRun()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Get two lives for each run";
        }
        else if (languageNumber == 2)
        {
            text = "Kaksi elämää joka peliin";
        }
        return text;
    }

    /// <summary>
    /// Item titles pair with the EquipXItems descriptions in the store.
    /// </summary>
    public string FourthItem()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "4th item";
        }
        else if (languageNumber == 2)
        {
            text = "4. tavara";
        }
        return text;
    }
    public string ThirdItem()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "3rd item";
        }
        else if (languageNumber == 2)
        {
            text = "3. tavara";
        }
        return text;
    }
    public string SecondItem()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "2nd item";
        }
        else if (languageNumber == 2)
        {
            text = "2. tavara";
        }
        return text;
    }
  
    /// <summary>
    /// Store description version. EquipFourItemsEndScreenAd holds the end-screen wording
    /// separately.
    /// </summary>
    public string EquipFourItems()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "equip four items";
        }
        else if (languageNumber == 2)
        {
            text = "käytä neljää tavaraa";
        }
        return text;
    }
    public string EquipThreeItems()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "equip three items";
        }
        else if (languageNumber == 2)
        {
            text = "käytä kolmea tavaraa";
        }
        return text;
    }
    public string EquipTwoItems()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "equip two items";
        }
        else if (languageNumber == 2)
        {
            text = "käytä kahta tavaraa";
        }
        return text;
    }

    /// <summary>
    /// End-screen offer wording. Keep it in step with EquipFourItems by hand, since the two share
    /// no code.
    /// </summary>
    public string EquipFourItemsEndScreenAd()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Equip four items!";
        }
        else if (languageNumber == 2)
        {
            text = "Käytä neljää tavaraa!";
        }
        return text;
    }
    public string EquipThreeItemsEndScreenAd()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Equip three items!";
        }
        else if (languageNumber == 2)
        {
            text = "Käytä kolmea tavaraa!";
        }
        return text;
    }
    public string EquipTwoItemsEndScreenAd()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Equip two items!";
        }
        else if (languageNumber == 2)
        {
            text = "Käytä kahta tavaraa!";
        }
        return text;
    }

    /// <summary>
    /// Starts with "+ " in both languages and is shown on the purchase screen.
    /// </summary>
    public string RemovesAds()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "+ removes ads";
        }
        else if (languageNumber == 2)
        {
            text = "+ poistaa mainokset";
        }
        return text;
    }

    /// <summary>
    /// Pairs with EarnDoubleCoins, which is also reused for the piggy bank offer on the end screen.
    /// </summary>
    public string PiggyBank()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Piggy Bank";
        }
        else if (languageNumber == 2)
        {
            text = "Säästöpossu";
        }
        return text;
    }
    public string EarnDoubleCoins()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Earn double coins!";
        }
        else if (languageNumber == 2)
        {
            text = "Tuplakolikot!";
        }
        return text;
    }
    
    /// <summary>
    /// Pairs with EarnDoubleXp, which is also reused for the double-XP item offer on the end
    /// screen.
    /// </summary>
    public string DoubleXpIap()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Double XP";
        }
        else if (languageNumber == 2)
        {
            text = "Tupla-XP";
        }
        return text;
    }
    public string EarnDoubleXp()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Earn double XP!";
        }
        else if (languageNumber == 2)
        {
            text = "Saa XP tuplana!";
        }
        return text;
    }

    /// <summary>
    /// Fills the reward screen's loot label.
    /// </summary>
    public string Loot()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "LOOT";
        }
        else if (languageNumber == 2)
        {
            text = "LÖYDÖT";
        }
        return text;
    }

    /// <summary>
    /// Has no trailing space, unlike ReachedAscoreOf, so a score appended directly would touch the
    /// last word.
    /// </summary>
    public string ReachScoreOf()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "reach a score of";
        }
        else if (languageNumber == 2)
        {
            text = "saavuta pistemäärä";
        }
        return text;
    }
    /// <summary>
    /// Starts with a space so it can follow a name directly. Example: "X" + HasTubersGuide() gives
    /// "X has the Tuber's Guide!".
    /// </summary>
    public string HasTubersGuide()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = " has the Tuber's Guide!";
        }
        else if (languageNumber == 2)
        {
            text = " on Tubettajan Käsikirja!";
        }
        return text;
    }

    /// <summary>
    /// Meant to wrap a name together with ToEarnDoubleXp, which starts with a space. Example:
    /// PlayLowercase() + "X" + ToEarnDoubleXp() gives "Play with X to earn double XP!", and in
    /// Finnish "Pelaa X ansaitaksesi tupla-XP:tä!".
    /// </summary>
    public string PlayLowercase()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "Play with ";
        }
        else if (languageNumber == 2)
        {
            text = "Pelaa ";
        }
        return text;
    }
    public string ToEarnDoubleXp()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = " to earn double XP!";
        }
        else if (languageNumber == 2)
        {
            text = " ansaitaksesi tupla-XP:tä!";
        }
        return text;
    }
    /// <summary>
    /// Not wired to a label here, so callers read it when a free chest becomes available.
    /// </summary>
    public string FreeChestAvailable()
    {
        string text = string.Empty;
        if (languageNumber == 1)
        {
            text = "FREE CHEST AVAILABLE!";
        }
        else if (languageNumber == 2)
        {
            text = "ILMAINEN ARKKU VALMIS!";
        }
        return text;
    }

}
