// The game's scene built in code, as the Unity scene holds it: one object per manager, a placeholder named after
// each field the scripts read (with the components they get from it), the templates the scripts clone or index,
// blank art and plain placeholder content. Used by the example and by the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Root of every screen and menu object, and the parent under which Fill puts the managers'
    /// placeholders; each Build replaces it.
    /// </summary>
    static Transform canvas;
    static Transform world;
    /// <summary>
    /// Fill passes over these names whatever their type or value, so Build leaves those fields as
    /// the scripts declare them.
    /// </summary>
    static readonly string[] setByScripts = { "currentAudienceGameObject", "lastBackgroundPiece", "lastBackgroundWallPiece", "lastFenceObject", "failedAudience" };

    /// <summary>
    /// Assigns the parts that need a set shape or a link between managers first, and runs Fill over
    /// the managers only at the end. Fill passes over any field that already holds an object or a
    /// non-empty list, so running it earlier would put generic placeholders where these objects
    /// belong.
    /// </summary>
    public static void Build()
    {
        Host.Reset();
        canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        world = new GameObject("World").transform;
        EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();

        DataManager data = new GameObject("DataManager").AddComponent<DataManager>();
        Translator translator = new GameObject("Translator").AddComponent<Translator>();
        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        EnvironmentManager environment = new GameObject("EnvironmentManager").AddComponent<EnvironmentManager>();
        CollectionManager collection = new GameObject("CollectionManager").AddComponent<CollectionManager>();
        TutorialManager tutorial = new GameObject("TutorialManager").AddComponent<TutorialManager>();
        // GooglePlayCrap and Purchases are left out of the Fill loop at the end, so no
        // placeholders are made for their fields.
        new GameObject("GooglePlayCrap").AddComponent<GooglePlayCrap>();
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("Purchases").AddComponent<Purchases>();

        // Menu screens and their content: one skin, item and theme element (the Awakes clone the rest)
        GameObject menu = Ui("menuHolder", canvas, true);
        game.menuHolder = menu;
        // Each of these lines makes a master holder under the menu for GameManager and an active
        // content holder inside it for CollectionManager; only the skin master starts active.
        collection.skinContentHolder = Holder("skinContentHolder", game.skinSelectionMasterHolder = Ui("skinSelectionMasterHolder", menu.transform, true));
        collection.itemContentHolder = Holder("itemContentHolder", game.itemSelectionMasterHolder = Ui("itemSelectionMasterHolder", menu.transform, false));
        collection.themeContentHolder = Holder("themeContentHolder", game.backgroundSelectionMasterHolder = Ui("backgroundSelectionMasterHolder", menu.transform, false));
        collection.iapStoreContentHolder = Holder("iapStoreContentHolder", game.iapStoreSelectionMasterHolder = Ui("iapStoreSelectionMasterHolder", menu.transform, false));
        game.settingsMasterHolder = Ui("settingsMasterHolder", menu.transform, false);
        // GameManager and EnvironmentManager get the very same objects as CollectionManager, so
        // all of them work on one skin holder and one theme holder.
        game.skinSelectionContentHolder = collection.skinContentHolder;
        environment.themeContentHolder = collection.themeContentHolder;
        // Each number is one part's child count. The skin element gets seven parts: Part0 has two
        // children, Part1 and Part2 three each, Part3 and Part4 one each, and Part5 and Part6
        // none. Part4's child also gets a grandchild.
        Element("Skin", collection.skinContentHolder.transform, 2, 3, 3, 1, 1, 0, 0);
        // Part4 has no children here, so the grandchild rule for part 4 adds nothing; Part5 gets
        // five children.
        Element("Item", collection.itemContentHolder.transform, 0, 3, 3, 1, 0, 5);
        Element("Theme", collection.themeContentHolder.transform, 0, 3, 3, 1, 0, 5, 0, 1);
        Transform store = collection.iapStoreContentHolder.transform;
        Ui("piggyBankStoreItem", store, true);
        Ui("tubersGuideStoreItem", store, true);
        collection.iapStoreSecondItemSlotHolder = Ui("iapStoreSecondItemSlotHolder", store, true);
        collection.iapStoreThirdItemSlotHolder = Ui("iapStoreThirdItemSlotHolder", store, true);
        collection.iapStoreFourthItemSlotHolder = Ui("iapStoreFourthItemSlotHolder", store, true);
        collection.iapStoreSecondHeartHolder = Ui("iapStoreSecondHeartHolder", store, true);
        collection.iapStoreThirdHeartHolder = Ui("iapStoreThirdHeartHolder", store, true);
        collection.iapStoreFourthHeartHolder = Ui("iapStoreFourthHeartHolder", store, true);
        collection.iapStoreFifthHeartHolder = Ui("iapStoreFifthHeartHolder", store, true);

        // Screens whose parts the scripts find through them
        game.endScreen = Ui("endScreen", canvas, false);
        game.endScreenGestureImagesHolder = Holder("endScreenGestureImagesHolder", game.endScreen);
        for (int i = 0; i < 6; i++)
        {
            Ui("GestureImage" + i, game.endScreenGestureImagesHolder.transform, false);
        }
        game.showAdScreen = Ui("showAdScreen", canvas, false);
        game.showAdScreenCoins = Ui("showAdScreenCoins", game.showAdScreen.transform, false);
        game.showAdScreenDoubleXp = Ui("showAdScreenDoubleXp", game.showAdScreen.transform, false);
        game.openChestScreen = Ui("openChestScreen", canvas, false);
        game.bubbleContentHolder = Holder("bubbleContentHolder", game.openChestScreen);
        RewardBubbleScript bubble = Ui("RewardBubble", game.bubbleContentHolder.transform, false).AddComponent<RewardBubbleScript>();
        // Filled before cloning; the loop then adds twelve copies under the same holder, thirteen
        // bubbles in all.
        Fill(bubble, bubble.transform);
        for (int i = 1; i < 13; i++)
        {
            UnityEngine.Object.Instantiate(bubble.gameObject, game.bubbleContentHolder.transform);
        }
        game.rewardScreenDotHolder = Holder("rewardScreenDotHolder", Ui("rewardScreen", canvas, false));
        // The reward screen is made inline as the dot holder's parent, so it is read back through
        // transform.parent.
        game.rewardScreen = game.rewardScreenDotHolder.transform.parent.gameObject;
        for (int i = 0; i < 10; i++)
        {
            Ui("Dot" + i, game.rewardScreenDotHolder.transform, true);
        }
        tutorial.tutorialGuides = new List<GameObject>();
        tutorial.tutorialPoles = new List<GameObject>();
        // Ten inactive guides. TutorialManager.ShowGuide shows the one at index phase - 1, so
        // TutorialGuide1 goes with phase 1 and TutorialGuide10 with phase 10.
        for (int i = 1; i <= 10; i++)
        {
            tutorial.tutorialGuides.Add(Ui("TutorialGuide" + i, canvas, false));
        }

        // The world: the player, the camera, the fans, the collectibles, the pieces, the pillars, the tutorial's poles
        game.playerHolder = new GameObject("playerHolder");
        game.playerHolder.transform.SetParent(world);
        GameObject player = new GameObject("Player", typeof(PlayerScript), typeof(BoxCollider2D));
        player.tag = "Player";
        player.transform.SetParent(game.playerHolder.transform);
        // The player was made with a BoxCollider2D, so Box resizes that one instead of adding
        // another.
        player.GetComponent<PlayerScript>().playerBox = Box(player, 0.5f, true);
        // The mask 1 << 8 is 256, the single bit for layer 8, which is the layer the fan template
        // is put on below.
        player.GetComponent<PlayerScript>().mask = 1 << 8;
        game.cameraHolder = new GameObject("cameraHolder");
        game.cameraHolder.transform.SetParent(world);
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        // Camera.main looks for this tag on an active object.
        camera.tag = "MainCamera";
        camera.transform.SetParent(game.cameraHolder.transform);

        game.audienceHolder = World("audienceHolder");
        GameObject fan = World("Fan", game.audienceHolder.transform);
        fan.transform.position = new Vector2(-50, 0);
        fan.tag = "Audience";
        fan.layer = 8;
        Box(fan, 1.5f, true);
        AudienceScript audience = fan.AddComponent<AudienceScript>();
        audience.gestureGuideHolder = World("gestureGuideHolder", fan.transform);
        audience.gestureGuideArrow1sr = World("gestureGuideArrow1", audience.gestureGuideHolder.transform).AddComponent<SpriteRenderer>();
        audience.gestureGuideArrow2sr = World("gestureGuideArrow2", audience.gestureGuideHolder.transform).AddComponent<SpriteRenderer>();
        audience.gestureGuideArrow1 = audience.gestureGuideArrow1sr.gameObject;
        audience.gestureGuideArrow2 = audience.gestureGuideArrow2sr.gameObject;
        audience.gestureBubbleHolder = World("gestureBubbleHolder", fan.transform);
        for (int i = 0; i < 6; i++)
        {
            World("Bubble", World("GestureBubble" + i, audience.gestureBubbleHolder.transform).transform).AddComponent<Animator>();
        }
        // Runs after the fan's own parts are set, so only fields still empty get placeholders,
        // made as children of the fan.
        Fill(audience, fan.transform);

        game.collectibleHolder = World("collectibleHolder");
        CollectibleScript collectible = World("Collectible", game.collectibleHolder.transform).AddComponent<CollectibleScript>();
        collectible.transform.position = new Vector2(-50, 0);
        Box(collectible.gameObject, 0.6f, true);
        Fill(collectible, collectible.transform);

        game.backgroundPiecesHolder = World("backgroundPiecesHolder");
        World("BackgroundPiece", game.backgroundPiecesHolder.transform).AddComponent<SpriteRenderer>();
        game.fencePiecesHolder = World("fencePiecesHolder");
        GameObject fence = World("Fence", game.fencePiecesHolder.transform);
        World("Pole", fence.transform).AddComponent<SpriteRenderer>();
        World("Rope", fence.transform).AddComponent<SpriteRenderer>();
        game.backgroundWallPiecesHolder = World("backgroundWallPiecesHolder");
        for (int i = 0; i < 6; i++)
        {
            World("WallPiece" + i, game.backgroundWallPiecesHolder.transform).AddComponent<SpriteRenderer>();
        }
        // The first pillar is marked as the entry and the second is not; Pillar leaves both
        // inactive.
        environment.bonusSectionPillar1 = Pillar("bonusSectionPillar1", true);
        environment.bonusSectionPillar2 = Pillar("bonusSectionPillar2", false);
        foreach (float x in new float[] { 1, 3, 5, 11, 13 })
        {
            GameObject pole = World("TutorialPole");
            pole.tag = "TutorialPole";
            pole.transform.position = new Vector2(x, 0);
            // Each pole's collider starts off; TutorialManager.StartTutorial turns on every one in
            // tutorialPoles.
            Box(pole, 0.2f, true).enabled = false;
            tutorial.tutorialPoles.Add(pole);
        }

        // Plain placeholder content
        game.allGestures = new List<int> { 1, 2, 3, 4, 12, 34 };
        game.gestureRequirements = new List<int> { 0, 15, 40, 80, 150, 300 };
        environment.themeLevelRequirements = new List<int> { 0, 50, 100, 150, 200, 300, 400, 500, 750, 1000 };
        environment.themeNames = Names("Teema", 10);
        environment.themeNamesEnglish = Names("Theme", 10);
        collection.skinNames = Names("Tuber", 30);
        collection.skinHasFinnishTexts = Names("Tuberilla", 30);
        collection.itemNames = Names("Esine", 20);
        collection.itemNamesEnglish = Names("Item", 20);
        collection.skinRarities = new List<int>();
        collection.itemUnlockRequirements = new List<int>();
        for (int i = 0; i < 30; i++)
        {
            // Rarity 1 goes to skins 24 to 27, four of the thirty; all others get 0.
            collection.skinRarities.Add(i >= 24 && i <= 27 ? 1 : 0);
        }
        for (int i = 0; i < 20; i++)
        {
            // Requirements rise by two, from 2 for item 0 to 40 for item 19.
            collection.itemUnlockRequirements.Add(2 + 2 * i);
        }

        foreach (MonoBehaviour manager in new MonoBehaviour[] { data, translator, audio, environment, collection, tutorial, game })
        {
            Fill(manager, canvas);
        }
    }

    // Every field still empty gets a placeholder named after it
    static void Fill(MonoBehaviour script, Transform parent)
    {
        // DeclaredOnly limits this to the script class's own fields, so public fields inherited
        // from a base class are never filled.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            Type t = f.FieldType;
            object value = f.GetValue(script);
            // Only null fields and empty lists go on. An object, a non-empty list, any value type,
            // a string or a name in setByScripts keeps what it has.
            if (value is IList list && list.Count > 0 || value != null && !(value is IList) || t.IsValueType || t == typeof(string) || Array.IndexOf(setByScripts, f.Name) >= 0)
            {
                continue;
            }
            if (t.IsGenericType)
            {
                // A new list of the field's type is made, and it replaces the old one even when
                // the old one was an empty list.
                IList items = (IList)Activator.CreateInstance(t);
                Type item = t.GetGenericArguments()[0];
                // The name sets the length: 30 for names starting with skin or crown, 20 for item
                // and 10 for theme. Otherwise it is 3, or 0 for a list of strings. A sprite list
                // whose name starts with item gets 20 sprites.
                int count = f.Name.StartsWith("skin") || f.Name.StartsWith("crown") ? 30 : f.Name.StartsWith("item") ? 20 : f.Name.StartsWith("theme") ? 10 : item == typeof(string) ? 0 : 3;
                // Lists of int or float are assigned but stay empty whatever the count.
                for (int i = 0; item != typeof(int) && item != typeof(float) && i < count; i++)
                {
                    // Strings are the field name and index, and colours raise their red part by a
                    // tenth per index. Vectors are all (0, 1), and game objects are inactive UI
                    // objects with an Animation in place of Animator and Image.
                    items.Add(item == typeof(string) ? f.Name + " " + i : item == typeof(Color) ? new Color(i / 10f, 0.5f, 0.5f)
                        : item == typeof(Vector2) ? new Vector2(0, 1) : item == typeof(GameObject) ? Ui(f.Name + i, parent, false, typeof(Animation))
                        : Placeholder(item, f.Name + i, parent));
                }
                f.SetValue(script, items);
            }
            else
            {
                // A single GameObject field gets an inactive UI object with the default Animator
                // and Image; other types go to Placeholder.
                f.SetValue(script, t == typeof(GameObject) ? Ui(f.Name, parent, false) : Placeholder(t, f.Name, parent));
            }
        }
    }

    static object Placeholder(Type type, string name, Transform parent)
    {
        if (type == typeof(Sprite))
        {
            // Sprites and audio clips are plain objects placed under no parent; the sprite carries
            // a 100 by 100 texture.
            return new Sprite { name = name, texture = new Texture2D(100, 100) };
        }
        if (type == typeof(AudioClip))
        {
            return new AudioClip { name = name };
        }
        GameObject g = Ui(name, parent, true);
        // Other types get an active UI object that already has an Animator and an Image, so those
        // two are taken from it and any other type is added.
        return type == typeof(Animator) ? g.GetComponent<Animator>() : type == typeof(Image) ? g.GetComponent<Image>() : (object)g.AddComponent(type);
    }

    public static GameObject Ui(string name, Transform parent, bool active, params Type[] types)
    {
        // RectTransform always goes on, and Animator and Image are added only when no types are
        // given. So Ui("a", p, true) has all three, while Ui("a", p, true, typeof(Text)) has only
        // Text and RectTransform.
        List<Type> all = new List<Type>(types) { typeof(RectTransform) };
        if (types.Length == 0)
        {
            all.AddRange(new[] { typeof(Animator), typeof(Image) });
        }
        GameObject g = new GameObject(name, all.ToArray());
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    static GameObject Holder(string name, GameObject parent)
    {
        return Ui(name, parent.transform, true);
    }

    static GameObject World(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent ?? world);
        return g;
    }

    static BoxCollider2D Box(GameObject g, float width, bool trigger)
    {
        // Reuses a BoxCollider2D the object already has; every box is 2 units tall, and the caller
        // sets only the width.
        BoxCollider2D box = g.GetComponent<BoxCollider2D>() ?? g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, 2);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Pillar(string name, bool enter)
    {
        GameObject pillar = World(name);
        // The pillar is a trigger 0.2 wide and is returned inactive.
        pillar.AddComponent<BonusLevelPillarScript>().enter = enter;
        Box(pillar, 0.2f, true);
        pillar.SetActive(false);
        return pillar;
    }

    static List<string> Names(string word, int count)
    {
        // Numbered from 0, so Names("Theme", 3) gives Theme 0, Theme 1 and Theme 2.
        List<string> names = new List<string>();
        for (int i = 0; i < count; i++)
        {
            names.Add(word + " " + i);
        }
        return names;
    }

    // A skin, item or theme element with the children the scripts index (so many under each part), and its "new" badge
    static void Element(string name, Transform holder, params int[] parts)
    {
        GameObject element = Ui(name, holder, true, typeof(Animator), typeof(UiElementScript));
        for (int i = 0; i < parts.Length; i++)
        {
            GameObject part = Ui(name + "Part" + i, element.transform, true, typeof(Image), typeof(Text));
            for (int k = 0; k < parts[i]; k++)
            {
                GameObject sub = Ui(name + "Part" + i + "." + k, part.transform, true, typeof(Image), typeof(Text));
                // Only children of part 4 get grandchildren, one each, and children of part 7 six
                // each; every other part stops at one level.
                for (int m = 0; m < (i == 4 ? 1 : i == 7 ? 6 : 0); m++)
                {
                    Ui(sub.name + "." + m, sub.transform, true, typeof(Image), typeof(Text));
                }
            }
        }
        // The badge starts inactive, holds an active NewBall with a NewText inside, and becomes
        // the element's newObject.
        GameObject badge = Ui("New", element.transform, false);
        Ui("NewText", Ui("NewBall", badge.transform, true).transform, true, typeof(Text));
        element.GetComponent<UiElementScript>().newObject = badge;
    }
}
