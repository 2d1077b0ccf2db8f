/*
 * Runs the whole runner game from one scene object. Awake checks and seeds saved values, grows the
 * object pools by cloning and builds the experience table. Start restores timers, balance,
 * selections and settings from PlayerPrefs. Update moves the player, recycles scenery, counts down
 * the double-XP and chest timers and turns swipes into gesture codes for the current audience. A
 * run goes StartGame, then Update while gameOn, then EndGame, which scores the distance, grants
 * experience, queues unlocks and opens the end screen; CloseEndScreen then plays the queued
 * rewards and returns to the menu. Coins, experience, level, lives, multipliers and timers live in
 * fields and public statics that other scripts read, and most changes are written straight back to
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

/// <summary>
/// Scene-wide controller that owns run state, menus, shop, chest, gift, reward and settings
/// screens, and the rewarded-ad flows; UI buttons call its public methods directly.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake after the save checks and the skin pool setup, so other scripts reach this
    /// component through GameManager.instance; code that runs earlier in Awake cannot rely on it.
    /// </summary>
    public static GameManager instance;
    
    /// <summary>
    /// Set in Awake when buildIndexNumber is larger than the stored "BuildNumber"; Start then opens
    /// the welcome-back screen, and OpenWelcomeBackScreen shows the what's-new box instead of the
    /// plain welcome box.
    /// </summary>
    private bool firstTimeToThisVersion;
    /// <summary>
    /// Target skin count for the pool Awake builds: it clones until its counter passes childCount ×
    /// (skinAmount − 2), so one starting child becomes 30 skins.
    /// </summary>
    public static int skinAmount = 30;
    /// <summary>
    /// Heart thresholds are compared with the displayed level (playerLevel + 1); each tier can also
    /// be unlocked by its "HasPurchasedHeartN" PlayerPrefs flag, which StartGame, the menu and the
    /// purchase screen all check.
    /// </summary>
    public static int heart2levelRequirement = 10;
    public static int heart3levelRequirement = 30;
    public static int heart4levelRequirement = 50;
    public static int heart5levelRequirement = 70;
    /// <summary>
    /// Item-slot thresholds use the same displayed-level comparison; UpdateExperienceBarsAndLevels
    /// queues an "ItemSlotN" reward only on the level that equals one of these exactly.
    /// </summary>
    public static int itemSlot2levelRequirement = 20;
    public static int itemSlot3levelRequirement = 40;
    public static int itemSlot4levelRequirement = 60;
    
    //The primary variables
    public GameObject playerHolder;
    /// <summary>
    /// Ghost copy of the player that moves with it during a run and keeps running after EndGame so
    /// the camera has something to follow.
    /// </summary>
    public GameObject playerGhostHolder;
    public GameObject playersHiscorePole;
    public GameObject playersHiscoreCrown;
    public GameObject playerFailHolder;
    public GameObject playerRose;
    public Animator playeAnimator;
    public GameObject cameraHolder;
    public Animator cameraShakesAnimator;

    /// <summary>
    /// Swipe positions are viewport coordinates, 0 to 1 on each axis, taken on press and release in
    /// Update.
    /// </summary>
    public Vector2 swipeStartPos;
    public Vector2 swipeEndPos;
    /// <summary>
    /// Written nowhere in this class; only the start and end positions feed the swipe test.
    /// </summary>
    public Vector2 swipeCurPos;

    /// <summary>
    /// Public static so other scripts can read and advance it; StartGame resets it to 0, or 100
    /// during the tutorial, before every collectible is reset.
    /// </summary>
    public static float currentCollectibleXcoordinate;
    public GameObject collectibleHolder;

    /// <summary>
    /// StartGame sets this to 0 and clears currentAudienceGameObject before resetting every
    /// audience.
    /// </summary>
    public static float currentAudienceXcoordinate;
    /// <summary>
    /// Gesture the current audience wants, as decimal digits 1 to 4 matching the swipe codes Update
    /// sends (1 up, 2 right, 3 down, 4 left); one digit is a single swipe, two digits a two-swipe
    /// gesture, and EndGame draws one or two arrows from it.
    /// </summary>
    public static int currentGestureRequirement;
    /// <summary>
    /// When positive and item 1 is in use, StartGame writes 3 under the PlayerPrefs key named by
    /// this gesture code.
    /// </summary>
    public static int lastGestureFail;
    /// <summary>
    /// Audience the player's swipes go to; null means swipes are ignored.
    /// </summary>
    public GameObject currentAudienceGameObject;

    /// <summary>
    /// allGestures and gestureRequirements are parallel lists: the gesture at an index unlocks once
    /// distance (or, in Start, the saved high score) reaches the requirement at the same index.
    /// Lookups go through IndexOf, so codes and requirements are expected to be distinct.
    /// </summary>
    public List<int> allGestures;
    public List<int> gestureRequirements;
    /// <summary>
    /// Scratch list rebuilt on every RequestGestureForAudience call.
    /// </summary>
    public List<int> availableGestures;

    /// <summary>
    /// True from StartGame until EndGame; gates movement, input, per-run coin and experience
    /// tallies, the double-XP countdown and whether a ready chest is announced now or after the
    /// run.
    /// </summary>
    public static bool gameOn;
    public static bool onAudience;
    /// <summary>
    /// Reset to 0 in StartGame; SpawnNewAudience only recycles once it reaches 5.
    /// </summary>
    public static int audienceNumber;
    public static int audienceNumber2;
    /// <summary>
    /// While true, Update ramps tutorialRunningSpeedStopper down to 0 so the runner halts over 0.4
    /// s; while false it ramps back up to 1.
    /// </summary>
    public static bool tutorialStopActive;

    /// <summary>
    /// Negates the final running speed each frame, so both the player and the ghost move left while
    /// it is set.
    /// </summary>
    public static bool reverseActive;
    /// <summary>
    /// Keeps the ghost and camera moving after EndGame; CloseEndScreen clears it and puts both back
    /// at the origin.
    /// </summary>
    private bool ghostMovingAfterGame;

    /// <summary>
    /// Seconds counted down in Update while gameOn and clamped at 0; StartGame resets it to 0.
    /// </summary>
    public static float invincibilityTime;
    /// <summary>
    /// Compared with the stored "BuildNumber"; raising it in a new build makes the first launch of
    /// that build show the what's-new box.
    /// </summary>
    private int buildIndexNumber = 24;

    //Flavor information
    private float runningSpeed = 2f;
    /// <summary>
    /// Copy of the last in-run final speed, including reverse and tutorial stops, so the ghost
    /// keeps the same pace after the run ends.
    /// </summary>
    private float ghostRunningSpeed = 2f;
    /// <summary>
    /// Multiplier from 0 to 1 on running speed; StartGame sets it to 0 outside the tutorial, so
    /// each run starts from standstill and reaches full speed after 1 / 2.5 = 0.4 s.
    /// </summary>
    private float tutorialRunningSpeedStopper = 1f;

    /// <summary>
    /// Hundreds of units passed this run; Update raises it by one per frame while x / 100 exceeds
    /// it, and StartGame resets it.
    /// </summary>
    private int currentLevel;
    /// <summary>
    /// Lets OpenThemeSelection scroll to the selected theme only on its first opening in a session.
    /// </summary>
    private bool firstTimeOpeningThemeThisSession = true;

    /// <summary>
    /// When true, the end screen shows the feedback guide after five played games until the linked
    /// screen has been opened, and opening that screen hides the guide.
    /// </summary>
    private bool testVersion = true;

    //The menu
    public GameObject menuHolder;
    public GameObject ingameHolder;
    /// <summary>
    /// Menu high-score label; Update also writes the live distance here once the player passes the
    /// old high score.
    /// </summary>
    public Text menuHiscoreTextAmount;
    
    //The endscreen
    public GameObject endScreen;
    public GameObject endScreenGestureImagesHolder;
    public GameObject endScreenDeathReasonWrongMove;
    public GameObject endScreenDeathReasonMissed;
    public GameObject endScreenDeathReasonTooEarly;

    /// <summary>
    /// Shows the run's rounded distance, or a tutorial-complete message after the tutorial.
    /// </summary>
    public Text endScreenHiscoreText;
    public Text endScreenScoreText;
    public Image endScreenHiscoreCrown;
    public Color newHiscoreCrownColor;
    public Color noNewHiscoreCrownColor;

    public GameObject hiscorePoleObject;
    /// <summary>
    /// World x of the high-score pole, equal to the saved high score because distance is the
    /// player's rounded x; 0 when no score is saved.
    /// </summary>
    public static float hiscorePoleXcoordinate;

    public Text endScreenCoinsThisGameText;
    public Text endScreenXpThisGameText;
    public Text endScreenXpMovesText;
    public Text endScreenXpGemsText;
    public Text endScreenXpDistanceBonusText;
    public Text endScreenCoinsBronzeText;
    public Text endScreenCoinsSilverText;
    public Text endScreenCoinsGoldText;

    public Animator endScreenXpAnimator;
    public Animator endScreenCoinAnimator;

    public GameObject endScreenRightMoveArrow1;
    public GameObject endScreenRightMoveArrow2;
    public GameObject endScreenWrongMoveArrow1;
    public GameObject endScreenWrongMoveArrow2;

    public Color endScreenWrongArrowColor;
    public Color endScreenRightArrowColor;

    //The world features
    public GameObject worldUiRingSelection;
    public GameObject worldUiRingSelected;
    public GameObject audienceHolder;

    /// <summary>
    /// In-run distance label, the player's x rounded each frame.
    /// </summary>
    public Text distanceText;
    public Text hiscoreText;
    public Text currencyText;
    /// <summary>
    /// In-memory coin balance, loaded from DataManager.RSm in Start and written back there on every
    /// ModifyCurrency.
    /// </summary>
    private int currency;

    public GameObject backgroundWallPiecesHolder;
    /// <summary>
    /// Scenery pools: each holder's child 0 is the piece furthest behind; when the player is far
    /// enough past it, Update moves it ahead of the last placed x, makes it the last sibling and
    /// takes the new child 0 as the next candidate.
    /// </summary>
    public GameObject lastBackgroundWallPiece;
    /// <summary>
    /// x of the latest wall piece; StartGame begins it at 2.5 and every placement adds 5.
    /// </summary>
    public static float currentBackgroundWallXcoordinate;

    public GameObject backgroundPiecesHolder;
    public GameObject lastBackgroundPiece;
    public List<Sprite> backgroundElements;
    /// <summary>
    /// x of the latest background piece; each placement adds a random gap of 4 to 8.
    /// </summary>
    public static float currentBackgroundXcoordinate;

    public GameObject fencePiecesHolder;
    public GameObject lastFenceObject;
    /// <summary>
    /// x of the latest fence piece; same 2.5 start and 5 step as the wall.
    /// </summary>
    public static float currentFenceXcoordinate;

    /// <summary>
    /// Cumulative experience per level, rebuilt in Awake with 100 entries; entry k is the total
    /// needed for displayed level k + 1, so entry 0 is 0 and entry 1 is 50.
    /// </summary>
    public List<int> levelRequirements;
    /// <summary>
    /// Total experience, loaded from DataManager.RSe in Start and saved there on every
    /// ModifyExperience.
    /// </summary>
    public int experience;
    /// <summary>
    /// Zero-based level; level text, unlock checks and leaderboards all use playerLevel + 1.
    /// </summary>
    public static int playerLevel;
    private int oldPlayerLevel;
    public Text experienceAmount;
    public Text playerLevelText;
    public Image experienceBar;

    /// <summary>
    /// Lives for the current run; StartGame sets lives and maxLives together, and
    /// UpdateIngameHearts lays out maxLives icons and fills the first lives of them.
    /// </summary>
    public static int lives;
    public static int maxLives;

    /// <summary>
    /// Purchase kind last opened by OpenPurchaseScreen: "HeartSlot", "ItemSlot", "PiggyBank" or
    /// "DoubleXpIap".
    /// </summary>
    public static string currentItemSelectedForIapPurchase;
    /// <summary>
    /// Store prices shown on the purchase screen; any value of 0.01 or less is shown as "N/A",
    /// which covers prices that are still 0.
    /// </summary>
    public static float iapPriceSkin;
    public static float iapPriceRareSkin;
    public static float iapPricePiggyBank;
    public static float iapPriceTubersGuide;
    public static float iapPriceItemSlot2;
    public static float iapPriceItemSlot3;
    public static float iapPriceItemSlot4;
    public static float iapPriceHeart2;
    public static float iapPriceHeart3;
    public static float iapPriceHeart4;
    public static float iapPriceHeart5;

    /// <summary>
    /// Per-run tallies reset in StartGame and printed on the end screen; ModifyCurrency and
    /// ModifyExperience add to coinsThisGame and xpThisGame only while gameOn.
    /// </summary>
    public static int coinsThisGame;
    public static int xpThisGame;
    public static int xpGemsThisGame;
    public static int xpMovesThisGame;
    public static int xpDistanceThisGame;
    public static int coinsBronzeThisGame;
    public static int coinsSilverThisGame;
    public static int coinsGoldThisGame;

    /// <summary>
    /// Set once the player passes the high-score pole in a run, so the crown sound plays once and
    /// the menu high-score text starts following the live distance.
    /// </summary>
    private bool reachedHiscoreThisGame;

    /// <summary>
    /// Speed factors set in StartGame from items 8, 16 and 17 and multiplied in Update as 0.9, 0.8
    /// and 1.2; all three together give 0.864 of the base speed.
    /// </summary>
    public static bool slowIsOn;
    public static bool bigSlowIsOn;
    public static bool speedBoostIsOn;

    /// <summary>
    /// How far the camera leads the player in world units: 1, plus 1 with item 6 and 2 with item
    /// 13, so 1 to 4.
    /// </summary>
    public static float cameraXpositionModifier;

    public GameObject ingameHeart1;
    public GameObject ingameHeart2;
    public GameObject ingameHeart3;
    public GameObject ingameHeart4;
    public GameObject ingameHeart5;
    public GameObject ingameHeart6;
    /// <summary>
    /// Colours for filled and lost heart icons in UpdateIngameHearts.
    /// </summary>
    public Color fullHeartColor;
    public Color lostHeartColor;

    /// <summary>
    /// End screens since the last interstitial; EndGameOrder shows one only when this is at least 3
    /// and then resets it.
    /// </summary>
    private int gamesSinceAd;
    public GameObject endScreenAdvertLearnMoreButton;
    public GameObject endScreenAdvertTubersGuideHolder;
    public Text endScreenAdvertTubersGuideText;
    public GameObject endScreenAdvertAdForChest;
    public GameObject endScreenAdvertAdForDoubleXp;
    public GameObject endScreenAdvertPiggyBank;
    public GameObject endScreenAdvertDoubleXpIapObject;
    public GameObject endScreenAdvertSecondItem;
    public GameObject endScreenAdvertThirdItem;
    public GameObject endScreenAdvertFourthItem;
    public GameObject endScreenAdvertSecondHeart;
    public GameObject endScreenAdvertThirdHeart;
    public GameObject endScreenAdvertFourthHeart;
    public GameObject endScreenAdvertFifthHeart;
    /// <summary>
    /// Promo currently in the end-screen slot, chosen in HandleEndScreenAdSlot and acted on by
    /// ClickEndScreenAd.
    /// </summary>
    private string currentEndScreenAdvertIdentifier;
    /// <summary>
    /// Candidate promos rebuilt on each HandleEndScreenAdSlot call.
    /// </summary>
    public List<string> possibleEndScreenAdIdentifiers;

    public Text chestScreenAdButtonText;

    /// <summary>
    /// Set when the chest becomes ready during a run; CloseEndScreen or ShowNextReward then shows
    /// the free-chest popup once.
    /// </summary>
    private bool notifyFreeChestAfterGame;

    /// <summary>
    /// Shared by AddMoneyVisually and MoneyWaitForX: amountOfMoneyChanging is the number being
    /// shown, amountToAddMoneySecond what is still to count, addingMoney the direction and
    /// currentlyAddingMoneyVisually whether a count is running.
    /// </summary>
    private bool currentlyAddingMoneyVisually;
    private int amountOfMoneyChanging;
    private int amountToAddMoney;
    private int amountToAddMoneySecond;
    private bool addingMoney;
    public List<GameObject> addMoneyItems;

    public GameObject showAdScreen;
    public GameObject showAdScreenCoins;
    public GameObject showAdScreenDoubleXp;
    public GameObject openChestScreen;
    public Animator openChestAnimator;
    public Animator youCollectedAnimator;
    /// <summary>
    /// True while a chest is being opened; OpenShowAd refuses to run and HitReturnKey does nothing
    /// while it is set. OpenChest sets it, and this class does not clear it.
    /// </summary>
    public static bool chestOpeningInProgress;
    /// <summary>
    /// Set to the bubble count in OpenChest.
    /// </summary>
    public static int bubblesLeftToPop;
    public GameObject exitChestScreenButton;
    /// <summary>
    /// Seconds of double experience left, saved under "DoubleXpTimer"; Update drains it only while
    /// gameOn, and each finished double-XP video adds 300.
    /// </summary>
    private float doubleXpTimer;
    public GameObject doubleXpHolder;
    public Text doubleXpTimerText;
    /// <summary>
    /// Seconds until the free chest, saved under "ChestTimer"; 300 on the first launch and 900
    /// after each opening, counted down in menus and in runs.
    /// </summary>
    private float chestTimer;
    /// <summary>
    /// Once true, Update stops counting the chest timer and stops refreshing its labels until
    /// ResetChestTimer clears it.
    /// </summary>
    private bool chestIsReady;
    public GameObject chestIsReadyNotificationHolder;
    public Text chestTimerMenuText;
    public Text chestTimerChestScreenText;
    public GameObject bubbleContentHolder;
    public Text chestOpeningCollectedCoinsText;
    public Text chestOpeningCollectedXpText;
    public Text chestOpeningCollectedTitleText;
    /// <summary>
    /// Coins and experience gathered from bubbles in the current chest, shown by
    /// UpdateChestOpeningAmounts and added again twice over when the tripling video finishes.
    /// </summary>
    public static int chestCollectedCoinsAmount;
    public static int chestCollectecXpAmount;
    public GameObject chestTripleHasntTripledYet;
    public GameObject chestTripleHasTripled;
    public Image chestTripleButtonBottom;
    public Image chestTripleButtonTop;
    public GameObject chestTripleTemptationFlash;
    public Color chestTripleButtonBottomColorGreen;
    public Color chestTripleButtonTopColorGreen;
    public Color chestTripleButtonBottomColorBrown;
    public Color chestTripleButtonTopColorBrown;
    public Text chestTapToContinueText;

    public GameObject openGiftScreen;
    public Animator giftOpeningAnimator;
    public Image giftOpeningSkinImage;
    public Image giftOpeningSkinBackgroundImage;
    public Text giftOpeningSkinNameText;
    public Text giftOpeningSkinDescriptionText;
    public GameObject giftOpeningNewSkinHolder;
    public GameObject giftOpeningRareSkinHolder;
    public GameObject giftOpeningDuplicateSkinHolder;
    public GameObject giftOpeningDescriptionHolder;
    public Text giftOpeningDuplicateXpRewardText;
    /// <summary>
    /// False during the 1.5 s GiftWait after a gift opens, so FinishOpeningGift cannot close the
    /// reveal early.
    /// </summary>
    private bool ableToFinishGiftOpening;
    /// <summary>
    /// Common skins owned before the current gift, used by OpenGift to turn some unowned pulls into
    /// duplicates.
    /// </summary>
    private List<int> alreadyOwnedCommonSkinIndexes;

    public Image topBarXpIconImage;
    public Image topBarCoinIconImage;
    public Sprite normalXpIconSprite;
    public Sprite multipliedXpIconSprite;
    public Sprite normalCoinIconSprite;
    public Sprite multipliedCoinIconSprite;
    public Text topBarXpMultiplierText;
    public Text topBarCoinMultiplierText;

    public Animator moreButtonsAnimator;

    public GameObject skinSelectionMasterHolder;
    public GameObject itemSelectionMasterHolder;
    public GameObject backgroundSelectionMasterHolder;
    public GameObject iapStoreSelectionMasterHolder;
    public GameObject settingsMasterHolder;
    public GameObject skinSelectionSelectedHalo;
    public GameObject itemSelectionSelectedHalo;
    public GameObject iapStoreSelectionSelectedHalo;
    public GameObject themeSelectionSelectedHalo;
    public GameObject settingsSelectedHalo;

    public Animator skinButtonAmountAnimator;
    public Animator itemButtonAmountAnimator;
    public Animator themeButtonAmountAnimotor;
    public Text skinButtonAmountText;
    public Text itemButtonAmountText;
    public Text themeButtonAmountText;
    public GameObject skinSelectionContentHolder;

    public GameObject bottomButtonsSkins;
    public GameObject bottomButtonsItems;
    public GameObject bottomButtonsThemes;
    public GameObject bottomButtonsIapStore;
    public GameObject bottomButtonsSettings;
    public GameObject menuHearts1;
    public GameObject menuHearts2;
    public GameObject menuHearts3;
    public GameObject menuHearts4;
    public GameObject menuHearts5;
    public GameObject menuItemslots1;
    public GameObject menuItemslots2;
    public GameObject menuItemslots3;
    public GameObject menuItemslots4;

    public Text DebugText;

    public GameObject purchaseScreen;
    public Text purchaseScreenTitleText;
    public Text purchaseScreenDescriptionText;
    public Text purchaseScreenLevelUnlockText;
    public GameObject purchaseScreenUnlockAtLevelHolder;
    public Text purchaseScreenPriceText;
    public GameObject purchaseScreenItemSlot2;
    public GameObject purchaseScreenItemSlot3;
    public GameObject purchaseScreenItemSlot4;
    public GameObject purchaseScreenHeart2;
    public GameObject purchaseScreenHeart3;
    public GameObject purchaseScreenHeart4;
    public GameObject purchaseScreenHeart5;
    public GameObject purchaseScreenPiggyBank;
    public GameObject purchaseScreenDoubleXpIap;

    /// <summary>
    /// Queue of reward keys ("LevelN", "ThemeN", "AccessoryN", "HeartN", "ItemSlotN") filled by
    /// level-ups and new high scores; the reward screen draws entry 0 and ShowNextReward removes
    /// it.
    /// </summary>
    public List<string> unlockedRewardsList;
    public GameObject rewardScreen;
    public GameObject rewardScreenLevelUpHolder;
    public Text rewardScreenLevelUpLevelText;
    public Text rewardScreenLevelUpLevelText2;
    public Text rewardScreenLevelUpCoinRewardText;

    public GameObject rewardScreenThemeHolder;
    public Text rewardScreenThemeName;
    public Text rewardScreenThemeDescription;
    public Text rewardScreenThemeUnlockReason;
    public Image rewardScreenThemePreviewImage;
    public GameObject rewardScreenLootGreenDiamond;
    public GameObject rewardScreenLootPurpleDiamond;
    public GameObject rewardScreenLootWhiteDiamond;
    public GameObject rewardScreenLootBronzeCoin;
    public GameObject rewardScreenLootSilverCoin;
    public GameObject rewardScreenLootGoldCoin;

    public GameObject rewardScreenItemUnlock;
    public Image rewardScreenItemUnlockItemImage;
    public Text rewardScreenItemUnlockItemNameText;
    public Text rewardScreenItemUnlockItemDescriptionText;
    public Text rewardScreenItemUnlockItemUnlockReasonText;

    public GameObject rewardScreenAbilityUnlock;
    public GameObject rewardScreenAbilityHeart2;
    public GameObject rewardScreenAbilityHeart3;
    public GameObject rewardScreenAbilityHeart4;
    public GameObject rewardScreenAbilityHeart5;
    public GameObject rewardScreenAbilityItemSlot2;
    public GameObject rewardScreenAbilityItemSlot3;
    public GameObject rewardScreenAbilityItemSlot4;

    public Image rewardScreenBackgroundColor;
    public Color rewardScreenLevelUpColor;
    public Color rewardScreenItemUnlockColor;
    public Color rewardScreenThemeUnlockColor;
    public Color rewardScreenHeartUnlockColor;
    public Color rewardScreenItemSlotUnlockColor;
    public Text rewardScreenAbilityUnlockReasonText;
    public Text rewardScreenAbilityNameText;
    public Text rewardScreenAbilityDescriptionText;

    public GameObject rewardScreenDotHolder;
    /// <summary>
    /// Dot row state: originalRewardCount is the queue length when the screen opened, and
    /// currentRewardNumber starts at −1 because UpdateRewardScreen increments it before colouring.
    /// </summary>
    private int originalRewardCount;
    private int currentRewardNumber;
    public Color selectedDot;
    public Color unselectedDot;

    public GameObject rewardScreenExitButtonX;
    public GameObject rewardScreenExitButtonNext;

    public GameObject englishSwitch;
    public GameObject finnishSwitch;
    public GameObject audioSwitch;
    public GameObject musicSwitch;
    public GameObject googlePlaySwitch;
    /// <summary>
    /// Language-switch taps since the settings tab was last opened; ten of each turns on
    /// longRosesOn.
    /// </summary>
    private int longRoseAmountFin;
    private int longRoseAmountEn;
    /// <summary>
    /// Set to true in the language handlers and never reset in this class; StartGame then shows
    /// playerRose.
    /// </summary>
    public static bool longRosesOn;

    public Animator popUpMessageAnimator;
    public Text popUpMessageText;

    public GameObject skinsNewNotificationHolder;
    public GameObject themesNewNotificationHolder;
    public GameObject itemsNewNotificationHolder;
    public GameObject iapStoreNewNotificationHolder;
    public Text skinsNewNotificationAmountText;
    public Text itemsNewNotificationAmountText;
    public Text themesNewNotificationAmountText;
    public Text iapStoreNewNotificationAmountText;
    public GameObject moreButtonNewNotificationHolder;
    public Text moreButtonNewNotificationAmountText;
    /// <summary>
    /// Counts behind the notification balls; UpdateNotificationBalls hides a ball when its count is
    /// 0.
    /// </summary>
    public static int newSkinsToNotify;
    public static int newItemsToNotify;
    public static int newThemesToNotify;
    public static int newIapStoreItemsToNotify;

    public GameObject creditsScreen;
    public GameObject vellemexScreen;
    /// <summary>
    /// Set when a rewarded video is requested and cleared in every result branch and in EndGame, so
    /// a second request cannot start while one is pending.
    /// </summary>
    private bool adCheatPreventerIsOn;

    public GameObject wannaQuitScreen;

    public GameObject welcomeBackScreen;
    public GameObject welcomeBackWelcomeBackBox;
    public GameObject welcomeBackWhatsNewBox;
    public Text whatsNewText;

    public GameObject extraGuideEndScreenToMenu;
    public GameObject extraGuideMenuToPlay;
    public GameObject extraGuideUseItem;
    public GameObject extraGuideEndScreenFeedback;
    public GameObject extraGuideMenuOpenGift;
    public GameObject extraGuideMenuNewItemSlot;
    public GameObject extraGuideItemsScreenNewItemSlot2;

    public GameObject welcomeScreen;
    public Animator welcomeScreenEnglishBallAnimator;
    public Animator welcomeScreenFinnishBallAnimator;
    public GameObject welcomeScreenPlayButton;

    public GameObject betaInfoScreen;

    public GameObject hintScreen;
    public GameObject hintScreenTubersGuideHolder;
    public Text hintScreenTubersGuideTitle;
    public Text hintScreenTubersGuideDescription;

    public GameObject askRateScreen;
    public Text askRateTitleText;
    public Text askRateDescriptionText;
    public Text askRateButtonText;

    /// <summary>
    /// HandleAndroidAndIosDifferences hides every object in iOSOnlyObjects; this list is not
    /// touched there.
    /// </summary>
    public List<GameObject> androidOnlyObjects;
    public List<GameObject> iOSOnlyObjects;

    /// <summary>
    /// Runs before Start: checks and seeds save values, records the build number, grows the pools
    /// by cloning, builds the experience table and sizes the camera, all of which Start and
    /// StartGame read later.
    /// </summary>
    private void Awake() {
        //Checking playerprefs
        if(PlayerPrefs.GetInt("TutorialCompleted") == 1)
        {
            // A finished tutorial skips the tutorial phases; an unfinished one wipes every saved
            // key, so nothing saved before the tutorial ends survives a restart.
            TutorialManager.currentTutorialPhaseInt = 1000;
        }
        else
        {
            PlayerPrefs.DeleteAll();
        }

        // Each DataManager key below gets a fixed seed when missing; if any stored value is larger
        // than its seed this flag is set, and the save is then wiped.
        bool weHaveANewCheater = false;

        // The seed is written only when the key is missing, so the comparison after it sees either
        // the seed or the value already stored.
        if(!PlayerPrefs.HasKey(DataManager.FSexperience))
        {
            //first time
            PlayerPrefs.SetInt(DataManager.FSexperience, 17250);
        }
        if(PlayerPrefs.GetInt(DataManager.FSexperience) > 17250)
        {
            weHaveANewCheater = true;
        }

        if (!PlayerPrefs.HasKey(DataManager.FSmoney))
        {
            PlayerPrefs.SetInt(DataManager.FSmoney, 120);
        }
        if (PlayerPrefs.GetInt(DataManager.FSmoney) > 120)
        {
            weHaveANewCheater = true;
        }
        if (!PlayerPrefs.HasKey(DataManager.FShiscore))
        {
            PlayerPrefs.SetInt(DataManager.FShiscore, 240);
        }
        if (PlayerPrefs.GetInt(DataManager.FShiscore) > 240)
        {
            weHaveANewCheater = true;
        }

        if (!PlayerPrefs.HasKey(DataManager.RSr1))
        {
            PlayerPrefs.SetInt(DataManager.RSr1, 22);
        }
        if (PlayerPrefs.GetInt(DataManager.RSr1) > 22)
        {
            weHaveANewCheater = true;
        }
        if (!PlayerPrefs.HasKey(DataManager.RSr2))
        {
            PlayerPrefs.SetInt(DataManager.RSr2, 1720);
        }
        if (PlayerPrefs.GetInt(DataManager.RSr2) > 1720)
        {
            weHaveANewCheater = true;
        }
        if (!PlayerPrefs.HasKey(DataManager.RSr3))
        {
            PlayerPrefs.SetInt(DataManager.RSr3, 9927);
        }
        if (PlayerPrefs.GetInt(DataManager.RSr3) > 9927)
        {
            weHaveANewCheater = true;
        }
        if (!PlayerPrefs.HasKey(DataManager.RSr4))
        {
            PlayerPrefs.SetInt(DataManager.RSr4, 34);
        }
        if (PlayerPrefs.GetInt(DataManager.RSr4) > 34)
        {
            weHaveANewCheater = true;
        }
        if (!PlayerPrefs.HasKey(DataManager.RSr5))
        {
            PlayerPrefs.SetInt(DataManager.RSr5, 8201);
        }
        if (PlayerPrefs.GetInt(DataManager.RSr5) > 8201)
        {
            weHaveANewCheater = true;
        }
        if (!PlayerPrefs.HasKey(DataManager.RSr6))
        {
            PlayerPrefs.SetInt(DataManager.RSr6, 0);
        }
        if (PlayerPrefs.GetInt(DataManager.RSr6) > 0)
        {
            weHaveANewCheater = true;
        }
        if (!PlayerPrefs.HasKey(DataManager.RSr7))
        {
            PlayerPrefs.SetInt(DataManager.RSr7, 0);
        }
        if (PlayerPrefs.GetInt(DataManager.RSr7) > 0)
        {
            weHaveANewCheater = true;
        }
        if (!PlayerPrefs.HasKey(DataManager.RSr8))
        {
            PlayerPrefs.SetInt(DataManager.RSr8, 0);
        }
        if (PlayerPrefs.GetInt(DataManager.RSr8) > 0)
        {
            weHaveANewCheater = true;
        }
        if (!PlayerPrefs.HasKey(DataManager.RSr9))
        {
            PlayerPrefs.SetInt(DataManager.RSr9, 0);
        }
        if (PlayerPrefs.GetInt(DataManager.RSr9) > 0)
        {
            weHaveANewCheater = true;
        }

        // The wipe also removes the seeds written above, so those keys are missing again until the
        // next launch seeds them.
        if(weHaveANewCheater)
        {
            PlayerPrefs.DeleteAll();
            // The popup uses AudioManager.instance through ShowPopUpMessage.
            ShowPopUpMessage("Save modification detected!");
        }

        // The first launch stores the current build; a later launch with a larger buildIndexNumber
        // overwrites it and sets firstTimeToThisVersion. A smaller number leaves the stored one
        // alone.
        if (!PlayerPrefs.HasKey("BuildNumber"))
        {
            PlayerPrefs.SetInt("BuildNumber", buildIndexNumber);
        }
        else
        {
            if(buildIndexNumber > PlayerPrefs.GetInt("BuildNumber"))
            {
                PlayerPrefs.SetInt("BuildNumber", buildIndexNumber);
                firstTimeToThisVersion = true;
            }
        }

        //Creating data for new skins after a build update
        int amount = 0;
        // Pool growth: the Transform enumerator rereads childCount on each step, so clones
        // appended here are visited too, and the loop ends only at the break, after currentAmount
        // × howMany + 1 clones. One template gives 29 clones and 30 skins.
        int currentAmount = skinSelectionContentHolder.transform.childCount;
        int howMany = (skinAmount - 2);

        foreach (Transform skinObjectTransform in skinSelectionContentHolder.transform)
        {
            amount++;
            Instantiate(skinObjectTransform.gameObject, skinSelectionContentHolder.transform);
            if (amount > (currentAmount * howMany))
            {
                break;
            }
        }

        // The first call only pads SkinOwnage with 'a' for skins added since the last save; the
        // second writes 'b' at index 0, so the first skin is owned from the start and stays owned.
        WriteSaveString(true, string.Empty, 0, "SkinOwnage", skinSelectionContentHolder);
        WriteSaveString(false, "b", 0, "SkinOwnage", skinSelectionContentHolder);

        //Audience
        instance = this;

        // Audience pool grows by currentAudienceAmount × 8 + 1 clones, so one template becomes 10
        // audiences.
        int audienceAmount = 0;
        int currentAudienceAmount = audienceHolder.transform.childCount;
        foreach (Transform audienceObjectTransform in audienceHolder.transform)
        {
            audienceAmount++;
            Instantiate(audienceObjectTransform.gameObject, audienceHolder.transform);
            if (audienceAmount > (currentAudienceAmount * 8))
            {
                break;
            }
        }

        //Background
        int backgroundAmount = 0;
        // Background pieces grow by the same ×8 + 1 rule.
        int currentBackgroundAmount = backgroundPiecesHolder.transform.childCount;
        foreach (Transform backgroundPieceTransform in backgroundPiecesHolder.transform)
        {
            backgroundAmount++;
            Instantiate(backgroundPieceTransform.gameObject, backgroundPiecesHolder.transform);
            if (backgroundAmount > (currentBackgroundAmount * 8))
            {
                break;
            }
        }

        //Currency
        int collectibleAmount = 0;
        // Collectibles grow by childCount × 3 + 1 clones, so one template becomes 5.
        int currentCollectibleAmount = collectibleHolder.transform.childCount;
        foreach (Transform collectibleObjectTransform in collectibleHolder.transform)
        {
            collectibleAmount++;
            Instantiate(collectibleObjectTransform.gameObject, collectibleHolder.transform);
            if (collectibleAmount > (currentCollectibleAmount * 3))
            {
                break;
            }
        }
        //Fences
        int fenceAmount = 0;
        // Fences use the same ×3 + 1 rule as the collectibles.
        int currentFenceAmount = fencePiecesHolder.transform.childCount;
        foreach (Transform fencePieceTransform in fencePiecesHolder.transform)
        {
            fenceAmount++;
            Instantiate(fencePieceTransform.gameObject, fencePiecesHolder.transform);
            if (fenceAmount > (currentFenceAmount * 3))
            {
                break;
            }
        }

        //Experience
        levelRequirements.Clear();
        // Experience table: each level's gap is the previous gap times a multiplier that falls
        // from 1.33 by 0.006 per level to a floor of 1.03 (from index 51 on); the result is
        // truncated and raised to the next multiple of 5.
        for (int i=0; i<100; i++)
        {
            float multiplier = 1.33f;
            multiplier -= 0.006f * i;
            if(multiplier < 1.03f)
            {
                multiplier = 1.03f;
            }
            
            if (i == 0)
            {
                levelRequirements.Add(0);
            }
            else if(i == 1)
            {
                levelRequirements.Add(50);
            }
            else
            {
                // Example: i = 2 gives 50 + 50 × 1.318 = 115.9 → 115; i = 3 gives 115 + 65 × 1.312
                // = 200.28 → 200; i = 4 gives 200 + 85 × 1.306 = 311.01 → 311, which the checks
                // below raise to 315.
                int newXpRequirement = (int)(levelRequirements[i - 1] + (levelRequirements[i-1]-levelRequirements[i-2])*multiplier);
                    // Four single increments are enough to lift any remainder from 1 to 4 up to
                    // the next multiple of 5.
                    if(newXpRequirement % 5 != 0)
                {
                    newXpRequirement++;
                }
                if (newXpRequirement % 5 != 0)
                {
                    newXpRequirement++;
                }
                if (newXpRequirement % 5 != 0)
                {
                    newXpRequirement++;
                }
                if (newXpRequirement % 5 != 0)
                {
                    newXpRequirement++;
                }
                levelRequirements.Add(newXpRequirement);
            }
        }

        //Scaling the camera to the same aspect ratio
        FixCameraToScreenSize();
    }

    /// <summary>
    /// Orthographic size is half the visible height, so 5.89 × height / width keeps half the
    /// visible width at 5.89 units on every screen; 1080 × 1920 gives 5.89 × 1.778 ≈ 10.47.
    /// StartGame calls it again in case the screen changed.
    /// </summary>
    private void FixCameraToScreenSize()
    {
        float currentOrthograhpicSize = 5.89f * ((float)Screen.height / Screen.width);
        Camera.main.orthographicSize = currentOrthograhpicSize;
    }

    /// <summary>
    /// Counts the session, restores timers, balance, experience, selections and audio settings from
    /// PlayerPrefs, refreshes the top bar and menu, and opens the welcome screen while the tutorial
    /// is unfinished. It uses the Translator, CollectionManager, AudioManager and DataManager
    /// instances, so those must already be set.
    /// </summary>
    void Start()
    {
        // Sessions are counted on every launch; the welcome-back screen appears on exactly the
        // second session, or on the first launch of a newer build.
        if(PlayerPrefs.HasKey("SessionsAmount"))
        {
            PlayerPrefs.SetInt("SessionsAmount", PlayerPrefs.GetInt("SessionsAmount") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("SessionsAmount", 1);
        }
        if (PlayerPrefs.GetInt("SessionsAmount") == 2 || firstTimeToThisVersion)
        {
            OpenWelcomeBackScreen();
        }

        //Recapturing playerprefs
        if (PlayerPrefs.HasKey("DoubleXpTimer"))
        {
            // A saved positive double-XP time shows the timer holder again; Update resumes
            // draining it once a run starts.
            doubleXpTimer = PlayerPrefs.GetFloat("DoubleXpTimer");
            if(doubleXpTimer > 0)
            {
                StartDoubleXpTimer();
            }
        }
        else
        {
            doubleXpTimer = 0f;
        }

        // A missing chest timer starts at 300 s and is saved at once; a saved timer at 0 or below
        // finishes immediately so the chest shows as ready.
        if (PlayerPrefs.HasKey("ChestTimer"))
        {
            chestTimer = PlayerPrefs.GetFloat("ChestTimer");
        }
        else
        {
            chestTimer = 300f;
            PlayerPrefs.SetFloat("ChestTimer", chestTimer);
        }
        if(chestTimer <= 0)
        {
            chestIsReady = true;
            ChestTimerFinished();
        }
        else
        {
            chestIsReady = false;
            chestScreenAdButtonText.text = Translator.instance.Ad();
            // Ad-button font: 40 for language 1 and 35 for language 2; ChestTimerFinished uses 27
            // for language 2 with its shorter label.
            if(Translator.languageNumber == 1)
            {
                chestScreenAdButtonText.fontSize = 40;
            }
            if(Translator.languageNumber == 2)
            {
                chestScreenAdButtonText.fontSize = 35;
            }
        }

        //Playerprefs and such
        currency = PlayerPrefs.GetInt(DataManager.RSm);
        // Experience read here feeds UpdateExperienceBarsAndLevels below, which queues rewards for
        // any levels past the saved "PlayerLevel".
        experience = PlayerPrefs.GetInt(DataManager.RSe);

        CollectionManager.selectedSkinIndex = PlayerPrefs.GetInt("SelectedSkin");
        CollectionManager.tubersGuideSkinIndex = PlayerPrefs.GetInt("TubersGuideSkin");
        CollectionManager.tubersGuideDaysAmount = PlayerPrefs.GetInt("TubersGuideDays");
        // A days count of 0, which is also what a missing key reads as, hands out a new tuber's
        // guide skin before the guide text is refreshed.
        if(CollectionManager.tubersGuideDaysAmount == 0)
        {
            CollectionManager.instance.GiveTubersGuide();
        }
        CollectionManager.instance.UpdateTubersGuideHolderText();

        //Checking the items right from the relevant records and not just cachced local values for them, because those are not reliable. Some items might go away during the game.

        if (PlayerPrefs.HasKey("SelectedItem1"))
        {
            // Missing item-slot keys become −1 and are saved, so later reads find a value.
            CollectionManager.selectedItem1index = PlayerPrefs.GetInt("SelectedItem1");
        }
        else
        {
            CollectionManager.selectedItem1index = -1;
            PlayerPrefs.SetInt("SelectedItem1", -1);
        }
        if (PlayerPrefs.HasKey("SelectedItem2"))
        {
            CollectionManager.selectedItem2index = PlayerPrefs.GetInt("SelectedItem2");
        }
        else
        {
            CollectionManager.selectedItem2index = -1;
            PlayerPrefs.SetInt("SelectedItem2", -1);
        }
        if (PlayerPrefs.HasKey("SelectedItem3"))
        {
            CollectionManager.selectedItem3index = PlayerPrefs.GetInt("SelectedItem3");
        }
        else
        {
            CollectionManager.selectedItem3index = -1;
            PlayerPrefs.SetInt("SelectedItem3", -1);
        }
        if (PlayerPrefs.HasKey("SelectedItem4"))
        {
            CollectionManager.selectedItem4index = PlayerPrefs.GetInt("SelectedItem4");
        }
        else
        {
            CollectionManager.selectedItem4index = -1;
            PlayerPrefs.SetInt("SelectedItem4", -1);
        }

        // Missing key reads as 0, the first theme.
        EnvironmentManager.selectedThemeInt = PlayerPrefs.GetInt("SelectedThemeInt");

        //Playerprefs for gestures
        int hiscore = PlayerPrefs.GetInt(DataManager.RSh);
        // For every gesture the saved high score has already unlocked, a stored value of 5 or more
        // under its code is reset to 3.
        foreach (int gReq in gestureRequirements)
        {
            if (hiscore >= gReq)
            {
                int foundSkill = allGestures[gestureRequirements.IndexOf(gReq)];

                if (PlayerPrefs.GetInt(foundSkill.ToString()) >= 5)
                {
                    PlayerPrefs.SetInt(foundSkill.ToString(), 3);
                    Debug.Log(foundSkill + " reseted to 3!");
                }
            }
        }

        // Audio and music default to on and are saved as 1; otherwise the stored 1 or 0 decides
        // whether to unmute or mute.
        if (!PlayerPrefs.HasKey("AudioOn"))
        {
            PlayerPrefs.SetInt("AudioOn", 1);
            AudioManager.instance.UnmuteAudio();
        }
        else
        {
            if(PlayerPrefs.GetInt("AudioOn") == 1)
            {
                AudioManager.instance.UnmuteAudio();
            }
            else
            {
                AudioManager.instance.MuteAudio();
            }
        }
        if (!PlayerPrefs.HasKey("MusicOn"))
        {
            PlayerPrefs.SetInt("MusicOn", 1);
            AudioManager.instance.UnmuteMusic();
        }
        else
        {
            if (PlayerPrefs.GetInt("MusicOn") == 1)
            {
                AudioManager.instance.UnmuteMusic();
            }
            else
            {
                AudioManager.instance.MuteMusic();
            }
        }

        // Ads default to on; EndGameOrder shows interstitials only while this is 1.
        if (!PlayerPrefs.HasKey("AdsOn"))
        {
            PlayerPrefs.SetInt("AdsOn", 1);
        }

        //UpdateTexts
        menuHiscoreTextAmount.text = PlayerPrefs.GetInt(DataManager.RSh) + string.Empty;

        // Refresh order: notification balls, high score, coins without sound or delay, level bar,
        // then the multiplier badges that read the restored timer.
        UpdateNotificationBalls();
        UpdateHiscoreText();
        UpdateCurrencyText(currency, false, false);
        UpdateExperienceBarsAndLevels();
        UpdateCoinAndExperienceMultipliers();

        // Opening the skin tab with spawn true scrolls the list to the selected skin.
        OpenSkinSelection(true);

        if(PlayerPrefs.GetInt("TutorialCompleted") == 1)
        {
            //No need
        }
        else
        {
            welcomeScreen.SetActive(true);
        }
        // Platform tweaks run last, after every menu object has been set up.
        HandleAndroidAndIosDifferences();
    }

    /// <summary>
    /// Keeps a per-object state string in PlayerPrefs under saveType, one character per child of
    /// holder, ranked through DataManager.IntFromAlphabet. It creates the string if missing, pads
    /// it to the child count with 'a', and unless addOnlyNewZeros is set writes newState at index
    /// only when that ranks above the stored character. Example: "aba" with "b" at index 0 gives
    /// "bba"; at index 1 it stays "aba". index must lie inside the padded string.
    /// </summary>
    public void WriteSaveString(bool addOnlyNewZeros, string newState, int index, string saveType, GameObject holder)
    {
        string currentSaveString = null;
        string currentState = string.Empty;

        if (PlayerPrefs.HasKey(saveType))
        {
            currentSaveString = PlayerPrefs.GetString(saveType);
        }
        else
        {
            // Default string: 'a' for each child, except 'b' for the first child of the theme
            // holder so one theme starts owned.
            foreach (Transform skinObjectTransform in holder.transform)
            {
                string addedEntry = "a";
                if(saveType == "ThemeOwnage" && skinObjectTransform.GetSiblingIndex() == 0)
                {
                    addedEntry = "b";
                }
                currentState += addedEntry;
            }
        }

        // A stored string wins over the default built above, which is then discarded.
        if (currentSaveString != null)
        {
            currentState = currentSaveString;
        }

        //Updating the savedata lists to match the actual amount of skins
        int addedAmount = 0;
        // Padding example: a stored "ab" with four children becomes "abaa"; a longer stored string
        // is kept as it is.
        if (holder.transform.childCount > currentState.Length)
        {
            int missingAmount = holder.transform.childCount - currentState.Length;
            for (int i = 0; i < missingAmount; i++)
            {
                currentState += "a";
                addedAmount++;
            }
        }

        if (!addOnlyNewZeros)
        {
            int newStateIndex = index;
            string oldStateCharacter = "a";
            oldStateCharacter = currentState[newStateIndex].ToString();

            // When the stored character ranks at least as high, it is copied into newState, so the
            // write below leaves that position unchanged and states never go down.
            if (DataManager.instance.IntFromAlphabet(oldStateCharacter) >= DataManager.instance.IntFromAlphabet(newState))
            {
                newState = oldStateCharacter;
            }

            // char.Parse needs newState to be exactly one character.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(currentState);
            sb[newStateIndex] = char.Parse(newState);
            currentState = sb.ToString();
        }

        // The padded string is saved even when only padding happened.
        PlayerPrefs.SetString(saveType, currentState);
    }
 
    /// <summary>
    /// Resets all per-run state and builds the world for a new run: bonus section, scenery pools,
    /// high-score pole, collectibles, audiences, item effects, speed, tallies and lives, then
    /// switches to the in-game UI. The welcome screen's play button calls it right after starting
    /// the tutorial.
    /// </summary>
    public void StartGame()
    {
        //Scaling the camera to the same aspect ratio
        FixCameraToScreenSize();

        // The play guide is hidden as soon as a run begins.
        extraGuideMenuToPlay.SetActive(false);

        //Logic for canceling out a new item gesture if you died to it
        if(lastGestureFail > 0 && CollectionManager.instance.IsRequestedItemInUse(1))
        {
            // With item 1 in use, the gesture the player last failed on gets 3 written under its
            // code before the run.
            PlayerPrefs.SetInt(lastGestureFail.ToString(), 3);
        }

        AudioManager.instance.StartGameSound();
        playerHolder.transform.position = new Vector2(0f, 0f);
        playerGhostHolder.transform.position = new Vector2(0f, 0f);
        playersHiscorePole.SetActive(false);
        playersHiscoreCrown.SetActive(false);
        playerFailHolder.SetActive(false);
        hiscorePoleObject.GetComponent<Animator>().SetInteger("State", 0);

        // Random.Range(0, 3) gives 0, 1 or 2, so one run in three gets a bonus section, or one in
        // two with item 11; the 100000 sentinels below keep the section out of reach otherwise.
        int tileSetInt = Random.Range(0, 3);
        if (CollectionManager.instance.IsRequestedItemInUse(11))
        {
            tileSetInt = Random.Range(0, 2);
        }

        EnvironmentManager.selectedBonusLevelInt = 0;
        EnvironmentManager.bonusSectionStartFloat = 100000;
        EnvironmentManager.bonusSectionEndFloat = 100000;

        if (tileSetInt == 0)
        {
            //At least 250 m of normal runway before the first bonus section
            float bonusSectionStartFloat = 0;
            float bonusSectionEndFloat = 0;

            //From 250 all the way to 2500
            bonusSectionStartFloat = UnityEngine.Random.Range(EnvironmentManager.bronzeBonusCoordRequirement, 2500);
            // The start x is raised to the next multiple of 5, e.g. 1234 becomes 1235; the loop
            // exits early by pushing i past its limit.
            if(bonusSectionStartFloat % 5 != 0)
            {
                for(int i=0; i<100; i++)
                {
                    bonusSectionStartFloat++;
                    if(bonusSectionStartFloat % 5 == 0)
                    {
                        i = 1000;
                    }
                }
            }

            //Choosing the level of bonus
            EnvironmentManager.selectedBonusLevelInt = 1;
            // Tier by start position: 1 by default, 2 at or past the silver coordinate, 3 at or
            // past the gold one; the section then lasts 50, 75 or 100 units.
            if(bonusSectionStartFloat >= EnvironmentManager.silverBonusCoordRequirement)
            {
                EnvironmentManager.selectedBonusLevelInt = 2;
            }
            if (bonusSectionStartFloat >= EnvironmentManager.goldBonusCoordRequirement)
            {
                EnvironmentManager.selectedBonusLevelInt = 3;
            }

            //Bonus sections of 50m / 75m / 100m in the end
            if(EnvironmentManager.selectedBonusLevelInt == 1)
            {
                bonusSectionEndFloat = bonusSectionStartFloat + 50f;
            }
            if (EnvironmentManager.selectedBonusLevelInt == 2)
            {
                bonusSectionEndFloat = bonusSectionStartFloat + 75f;
            }
            if (EnvironmentManager.selectedBonusLevelInt == 3)
            {
                bonusSectionEndFloat = bonusSectionStartFloat + 100f;
            }

            //Sending the variables
            EnvironmentManager.bonusSectionStartFloat = bonusSectionStartFloat;
            // Both bounds are handed to EnvironmentManager, and UpdateBonusPillars below places
            // its markers from them.
            EnvironmentManager.bonusSectionEndFloat = bonusSectionEndFloat;
        }

        // Pillars and the in-game skin are refreshed before the scenery is placed.
        EnvironmentManager.instance.UpdateBonusPillars();
        CollectionManager.instance.UpdateSkinIngame();

        // Background pieces are laid out again from x = 0 with random 4 to 8 gaps, and child 0
        // becomes the first piece to recycle.
        currentBackgroundXcoordinate = 0;
        lastBackgroundPiece = backgroundPiecesHolder.transform.GetChild(0).gameObject;
        foreach (Transform backgroundPieceTransform in backgroundPiecesHolder.transform)
        {
            currentBackgroundXcoordinate += Random.Range(4f, 8f);
            backgroundPieceTransform.transform.localPosition = new Vector2(currentBackgroundXcoordinate, 0);
            UpdateBackgroundPiece(backgroundPieceTransform.gameObject);
        }

        // Fence and wall pieces restart at 7.5 and step 5, with pole, rope and wall sprites
        // reloaded for the selected theme.
        currentFenceXcoordinate = 2.5f;
        lastFenceObject = fencePiecesHolder.transform.GetChild(0).gameObject;
        foreach (Transform fencePieceTransform in fencePiecesHolder.transform)
        {
            currentFenceXcoordinate += 5f;
            fencePieceTransform.transform.localPosition = new Vector2(currentFenceXcoordinate, 0);
            fencePieceTransform.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = EnvironmentManager.instance.requestThemeSprite(fencePieceTransform.gameObject, "Pole");
            fencePieceTransform.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = EnvironmentManager.instance.requestThemeSprite(fencePieceTransform.gameObject, "Rope");
        }

        currentBackgroundWallXcoordinate = 2.5f;
        lastBackgroundWallPiece = backgroundWallPiecesHolder.transform.GetChild(0).gameObject;
        foreach (Transform backgroundWallPieceTransform in backgroundWallPiecesHolder.transform)
        {
            currentBackgroundWallXcoordinate += 5f;
            backgroundWallPieceTransform.transform.localPosition = new Vector2(currentBackgroundWallXcoordinate, 0);
            backgroundWallPieceTransform.GetComponent<SpriteRenderer>().sprite = EnvironmentManager.instance.requestThemeSprite(backgroundWallPieceTransform.gameObject, "Wall");
        }
        EnvironmentManager.instance.UpdateSpawnWalls(EnvironmentManager.selectedThemeInt);

        // The pole stands at x equal to the saved high score; with no saved score it is hidden and
        // its coordinate is 0.
        if(PlayerPrefs.HasKey(DataManager.RSh))
        {
            hiscorePoleObject.SetActive(true);
            hiscorePoleObject.transform.position = new Vector2(PlayerPrefs.GetInt(DataManager.RSh), 0);
            hiscorePoleXcoordinate = hiscorePoleObject.transform.position.x;
        }
        else
        {
            hiscorePoleObject.SetActive(false);
            hiscorePoleXcoordinate = 0f;
        }

        // During the tutorial collectibles start at x 100 instead of 0.
        currentCollectibleXcoordinate = 0;
        if (TutorialManager.tutorialInProgress)
        {
            currentCollectibleXcoordinate = 100;
        }

        foreach (Transform collectibleObjectTransform in collectibleHolder.transform)
        {
            collectibleObjectTransform.gameObject.GetComponent<CollectibleScript>().ResetCollectible();
        }

        // Audiences are reset after the current one is cleared, so no swipe can reach a stale
        // audience.
        currentAudienceGameObject = null;
        currentAudienceXcoordinate = 0;
        foreach (Transform audienceObjectTransform in audienceHolder.transform)
        {
            audienceObjectTransform.gameObject.GetComponent<AudienceScript>().ResetAudience();
        }

        // Item effects are read once per run: camera lead from items 6 and 13, speed factors from
        // items 8, 16 and 17.
        slowIsOn = false;
        bigSlowIsOn = false;
        speedBoostIsOn = false;
        cameraXpositionModifier = 1f;

        if (CollectionManager.instance.IsRequestedItemInUse(6))
        {
            cameraXpositionModifier += 1;
        }
        if (CollectionManager.instance.IsRequestedItemInUse(13))
        {
            cameraXpositionModifier += 2;
        }

        if (CollectionManager.instance.IsRequestedItemInUse(8))
        {
            slowIsOn = true;
        }
        if (CollectionManager.instance.IsRequestedItemInUse(16))
        {
            bigSlowIsOn = true;
        }
        if (CollectionManager.instance.IsRequestedItemInUse(17))
        {
            speedBoostIsOn = true;
        }

        // Tutorial runs start 3 units behind the origin at speed 2.75 instead of 4.
        playerHolder.transform.position = new Vector2(0f, 0f);
        if (TutorialManager.tutorialInProgress)
        {
            playerHolder.transform.position = new Vector2(-3f, 0f);
        }

        playerGhostHolder.transform.position = new Vector2(0f, 0f);
        runningSpeed = 4f;
        if (TutorialManager.tutorialInProgress)
        {
            runningSpeed = 2.75f;
        }
        // Invincibility, audience count and hundreds counter start from zero each run.
        invincibilityTime = 0f;
        audienceNumber = 0;
        currentLevel = 0;

        // Per-run tallies start at zero here and are read by EndGame for the end screen.
        coinsThisGame = 0;
        xpThisGame = 0;
        xpGemsThisGame = 0;
        xpMovesThisGame = 0;
        xpDistanceThisGame = 0;
        coinsBronzeThisGame = 0;
        coinsSilverThisGame = 0;
        coinsGoldThisGame = 0;
        reachedHiscoreThisGame = false;

        // Lives: 1 base, plus one per heart tier unlocked by level or purchase, plus one for item
        // 18, giving 1 to 6. Example: displayed level 35 with no purchases gives 3 lives, or 4
        // with item 18.
        lives = 1;
        if (playerLevel + 1 >= heart2levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart2") == 1)
        {
            lives += 1;
        }
        if (playerLevel + 1 >= heart3levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart3") == 1)
        {
            lives += 1;
        }
        if (playerLevel + 1 >= heart4levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart4") == 1)
        {
            lives += 1;
        }
        if (playerLevel + 1 >= heart5levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart5") == 1)
        {
            lives += 1;
        }
        if (CollectionManager.instance.IsRequestedItemInUse(18))
        {
            lives += 1;
        }
        // maxLives fixes how many heart icons UpdateIngameHearts lays out for the whole run.
        maxLives = lives;

        // gameOn must be set before the HUD and hearts update so Update starts moving the player
        // on the next frame.
        gameOn = true;
        ghostMovingAfterGame = true;
        menuHolder.SetActive(false);
        // In the tutorial the in-game HUD stays hidden and the speed stopper keeps its current
        // value.
        if (!TutorialManager.tutorialInProgress)
        {
            ingameHolder.SetActive(true);
            tutorialRunningSpeedStopper = 0;
        }

        UpdateIngameHearts();

        // The rose appears once the long-roses switch has been turned on in settings.
        if(longRosesOn)
        {
            playerRose.SetActive(true);
        }

        DataManager.instance.PlayedGame();
    }

    /// <summary>
    /// Shows maxLives heart icons centred 20 units apart, the k-th (from 0) at x = −10 × (maxLives
    /// − 1) + 20 × k, so four hearts sit at −30, −10, 10 and 30. The first lives icons get the full
    /// colour and the rest the lost colour; values outside 0 to 6 leave the icons as they were.
    /// </summary>
    public void UpdateIngameHearts()
    {
        if (maxLives == 1)
        {
            ingameHeart1.SetActive(true);
            ingameHeart2.SetActive(false);
            ingameHeart3.SetActive(false);
            ingameHeart4.SetActive(false);
            ingameHeart5.SetActive(false);
            ingameHeart6.SetActive(false);

            ingameHeart1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }
        if (maxLives == 2)
        {
            ingameHeart1.SetActive(true);
            ingameHeart2.SetActive(true);
            ingameHeart3.SetActive(false);
            ingameHeart4.SetActive(false);
            ingameHeart5.SetActive(false);
            ingameHeart6.SetActive(false);

            ingameHeart1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, 0);
            ingameHeart2.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 0);
        }
        if (maxLives == 3)
        {
            ingameHeart1.SetActive(true);
            ingameHeart2.SetActive(true);
            ingameHeart3.SetActive(true);
            ingameHeart4.SetActive(false);
            ingameHeart5.SetActive(false);
            ingameHeart6.SetActive(false);

            ingameHeart1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, 0);
            ingameHeart2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            ingameHeart3.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, 0);
        }
        if (maxLives == 4)
        {
            ingameHeart1.SetActive(true);
            ingameHeart2.SetActive(true);
            ingameHeart3.SetActive(true);
            ingameHeart4.SetActive(true);
            ingameHeart5.SetActive(false);
            ingameHeart6.SetActive(false);

            ingameHeart1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-30, 0);
            ingameHeart2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, 0);
            ingameHeart3.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 0);
            ingameHeart4.GetComponent<RectTransform>().anchoredPosition = new Vector2(30, 0);
        }
        if (maxLives == 5)
        {
            ingameHeart1.SetActive(true);
            ingameHeart2.SetActive(true);
            ingameHeart3.SetActive(true);
            ingameHeart4.SetActive(true);
            ingameHeart5.SetActive(true);
            ingameHeart6.SetActive(false);

            ingameHeart1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-40, 0);
            ingameHeart2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, 0);
            ingameHeart3.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            ingameHeart4.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, 0);
            ingameHeart5.GetComponent<RectTransform>().anchoredPosition = new Vector2(40, 0);
        }
        if (maxLives == 6)
        {
            ingameHeart1.SetActive(true);
            ingameHeart2.SetActive(true);
            ingameHeart3.SetActive(true);
            ingameHeart4.SetActive(true);
            ingameHeart5.SetActive(true);
            ingameHeart6.SetActive(true);

            ingameHeart1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
            ingameHeart2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-30, 0);
            ingameHeart3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, 0);
            ingameHeart4.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 0);
            ingameHeart5.GetComponent<RectTransform>().anchoredPosition = new Vector2(30, 0);
            ingameHeart6.GetComponent<RectTransform>().anchoredPosition = new Vector2(50, 0);
        }

        // The colour pass is independent of the layout, so losing a life only needs another call
        // with the new lives value.
        if(lives == 0)
        {
            ingameHeart1.GetComponent<Image>().color = lostHeartColor;
            ingameHeart2.GetComponent<Image>().color = lostHeartColor;
            ingameHeart3.GetComponent<Image>().color = lostHeartColor;
            ingameHeart4.GetComponent<Image>().color = lostHeartColor;
            ingameHeart5.GetComponent<Image>().color = lostHeartColor;
            ingameHeart6.GetComponent<Image>().color = lostHeartColor;
        }
        if(lives == 1)
        {
            ingameHeart1.GetComponent<Image>().color = fullHeartColor;
            ingameHeart2.GetComponent<Image>().color = lostHeartColor;
            ingameHeart3.GetComponent<Image>().color = lostHeartColor;
            ingameHeart4.GetComponent<Image>().color = lostHeartColor;
            ingameHeart5.GetComponent<Image>().color = lostHeartColor;
            ingameHeart6.GetComponent<Image>().color = lostHeartColor;
        }
        if (lives == 2)
        {
            ingameHeart1.GetComponent<Image>().color = fullHeartColor;
            ingameHeart2.GetComponent<Image>().color = fullHeartColor;
            ingameHeart3.GetComponent<Image>().color = lostHeartColor;
            ingameHeart4.GetComponent<Image>().color = lostHeartColor;
            ingameHeart5.GetComponent<Image>().color = lostHeartColor;
            ingameHeart6.GetComponent<Image>().color = lostHeartColor;
        }
        if (lives == 3)
        {
            ingameHeart1.GetComponent<Image>().color = fullHeartColor;
            ingameHeart2.GetComponent<Image>().color = fullHeartColor;
            ingameHeart3.GetComponent<Image>().color = fullHeartColor;
            ingameHeart4.GetComponent<Image>().color = lostHeartColor;
            ingameHeart5.GetComponent<Image>().color = lostHeartColor;
            ingameHeart6.GetComponent<Image>().color = lostHeartColor;
        }
        if (lives == 4)
        {
            ingameHeart1.GetComponent<Image>().color = fullHeartColor;
            ingameHeart2.GetComponent<Image>().color = fullHeartColor;
            ingameHeart3.GetComponent<Image>().color = fullHeartColor;
            ingameHeart4.GetComponent<Image>().color = fullHeartColor;
            ingameHeart5.GetComponent<Image>().color = lostHeartColor;
            ingameHeart6.GetComponent<Image>().color = lostHeartColor;
        }
        if (lives == 5)
        {
            ingameHeart1.GetComponent<Image>().color = fullHeartColor;
            ingameHeart2.GetComponent<Image>().color = fullHeartColor;
            ingameHeart3.GetComponent<Image>().color = fullHeartColor;
            ingameHeart4.GetComponent<Image>().color = fullHeartColor;
            ingameHeart5.GetComponent<Image>().color = fullHeartColor;
            ingameHeart6.GetComponent<Image>().color = lostHeartColor;
        }
        if (lives == 6)
        {
            ingameHeart1.GetComponent<Image>().color = fullHeartColor;
            ingameHeart2.GetComponent<Image>().color = fullHeartColor;
            ingameHeart3.GetComponent<Image>().color = fullHeartColor;
            ingameHeart4.GetComponent<Image>().color = fullHeartColor;
            ingameHeart5.GetComponent<Image>().color = fullHeartColor;
            ingameHeart6.GetComponent<Image>().color = fullHeartColor;
        }
    }

    /// <summary>
    /// Ends a run: failReason above 0 is the wrong swipe code, −1 a missed audience, −2 too early
    /// and −3 tutorial completed; gesturesLeft says how much of a two-swipe gesture was still open.
    /// It scores the distance, grants distance experience, spends a guide day, updates the high
    /// score and theme unlocks, fills the end screen, and leaves the timing to EndGameOrder.
    /// </summary>
    public void EndGame(int failReason, int gesturesLeft)
    {
        DataManager.instance.AddToStatistics("StatGamesPlayed", 1);

        // Clears any pending rewarded-video lock so ad buttons work again after the run.
        adCheatPreventerIsOn = false;

        bool tutorialCompletedJustNow = false;
        // The tutorial's end arrives through the same call with failReason −3.
        if (failReason == -3)
        {
            tutorialCompletedJustNow = true;
        }

        bool newHiscore = false;

        // Timers are saved here because the double-XP time only drains during runs.
        SaveDoubleXpTimer();
        SaveChestTimer();
        
        //Nukuttu alas eli kuolonanimaatio
        playeAnimator.SetInteger("State", 1);
        // Death animation and camera shake start at once; the end screen appears later in
        // EndGameOrder.
        cameraShakesAnimator.SetTrigger("Shake1");

        //Achievements & Leaderboards
        int finalDistance = Mathf.RoundToInt(playerHolder.transform.position.x);
        // Finishing the tutorial counts as distance 0, so it cannot set a high score, give
        // distance experience or use a guide day.
        if(tutorialCompletedJustNow)
        {
            finalDistance = 0;
        }
        // Leaderboards and achievements receive the rounded distance, 0 after the tutorial.
        GooglePlayCrap.googlePlayInstance.HandleLeaderboards("Hiscore", finalDistance);
        GooglePlayCrap.googlePlayInstance.HandleAchievements("Hiscore", finalDistance);

        //Adding experience and resetting multiplier
        float experienceToAdd = finalDistance;
        // Distance experience: 137 units with a 1.5 multiplier gives 205.5, truncated to 205; it
        // is added while gameOn is still true, so it also counts in xpThisGame.
        experienceToAdd *= GetCurrentExperienceBonus();
        xpDistanceThisGame = (int)experienceToAdd;
        ModifyExperience((int)experienceToAdd);

        // Level is reported as the displayed level, after the experience above may have raised it.
        GooglePlayCrap.googlePlayInstance.HandleLeaderboards("Level", playerLevel + 1);
        GooglePlayCrap.googlePlayInstance.HandleAchievements("Level", playerLevel + 1);

        //Updating tot the tubersguide days if you ran pretty far
        if(finalDistance >= 25)
        {
            // Runs of 25 units or more use one day of the tuber's guide; at 0 a new guide skin is
            // handed out and the end-screen slot is forced to announce it.
            CollectionManager.tubersGuideDaysAmount--;
        }
        bool tuberChanged = false;
        if(CollectionManager.tubersGuideDaysAmount == 0)
        {
            CollectionManager.instance.GiveTubersGuide();
            tuberChanged = true;
        }
        HandleEndScreenAdSlot(tuberChanged);

        // The day count is saved after any new guide has set its own count.
        PlayerPrefs.SetInt("TubersGuideDays", CollectionManager.tubersGuideDaysAmount);

        // gameOn goes false here, so per-run tallies stop and Update switches to moving only the
        // ghost.
        gameOn = false;
        endScreenDeathReasonMissed.SetActive(false);
        endScreenDeathReasonTooEarly.SetActive(false);
        endScreenDeathReasonWrongMove.SetActive(false);

        // Exactly one death-reason panel is shown, or none after the tutorial.
        if (failReason > 0)
        {
            endScreenDeathReasonWrongMove.SetActive(true);
        }
        if (failReason == -1)
        {
            endScreenDeathReasonMissed.SetActive(true);
        }
        if (failReason == -2)
        {
            endScreenDeathReasonTooEarly.SetActive(true);
        }

        //Hiscore
        if (finalDistance > PlayerPrefs.GetInt(DataManager.RSh))
        {
            // New high score: themes whose requirement lies above the old score and at or below
            // the new one are queued. Example: old 240, new 610 and requirements 0, 250, 500, 1000
            // unlock indices 1 and 2.
            newHiscore = true;
            playersHiscorePole.SetActive(true);

            //Unlocking themes
            int currentHiscore = PlayerPrefs.GetInt(DataManager.RSh);

            foreach (int themeRequirement in EnvironmentManager.instance.themeLevelRequirements)
            {
                // The old score is read before it is overwritten, so each crossed theme is queued
                // exactly once.
                if (themeRequirement > currentHiscore && themeRequirement <= finalDistance)
                {
                    string stringToAdd = "Theme";
                    stringToAdd += EnvironmentManager.instance.themeLevelRequirements.IndexOf(themeRequirement).ToString();
                    unlockedRewardsList.Add(stringToAdd);
                    newThemesToNotify++;
                    CollectionManager.instance.ActivateRequestedNewObject("Theme", EnvironmentManager.instance.themeLevelRequirements.IndexOf(themeRequirement));
                }
            }

            //Saving
            PlayerPrefs.SetInt(DataManager.RSh, finalDistance);
            // The score is saved before UpdateHiscoreText and the menu label read it back.
            UpdateHiscoreText();
            endScreenHiscoreCrown.color = newHiscoreCrownColor;
            endScreenScoreText.text = Translator.instance.NewHiscore();
            menuHiscoreTextAmount.text = PlayerPrefs.GetInt(DataManager.RSh) + string.Empty;
        }
        else
        {
            endScreenHiscoreCrown.color = noNewHiscoreCrownColor;
            endScreenScoreText.text = Translator.instance.Score();

            // After the tutorial the crown still takes the new-high-score colour.
            if (tutorialCompletedJustNow)
            {
                endScreenHiscoreCrown.color = newHiscoreCrownColor;
            }
        }

        // The required gesture's digits drive the arrows; each digit becomes a rotation of 0° for
        // 1, −90° for 2, 180° for 3 and −270° for 4.
        string rightGestureString = currentGestureRequirement.ToString();
        // Single-swipe gesture: one correct arrow and one wrong arrow, both centred, the wrong one
        // turned to failReason.
        if (rightGestureString.Length == 1)
        {
            endScreenWrongMoveArrow1.SetActive(true);
            endScreenWrongMoveArrow2.SetActive(false);
            endScreenWrongMoveArrow1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -9);
            endScreenRightMoveArrow1.SetActive(true);
            endScreenRightMoveArrow2.SetActive(false);
            endScreenRightMoveArrow1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -9);
            endScreenWrongMoveArrow1.GetComponent<Image>().color = endScreenWrongArrowColor;

            if (rightGestureString[0].ToString() == "1")
            {
                endScreenRightMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            else if (rightGestureString[0].ToString() == "2")
            {
                endScreenRightMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -90);
            }
            else if (rightGestureString[0].ToString() == "3")
            {
                endScreenRightMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 180);
            }
            else if (rightGestureString[0].ToString() == "4")
            {
                endScreenRightMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -270);
            }

            if (failReason == 1)
            {
                endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            if (failReason == 2)
            {
                endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -90);
            }
            if (failReason == 3)
            {
                endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 180);
            }
            if (failReason == 4)
            {
                endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -270);
            }
        }
        else
        {
            // Two-swipe gesture: both correct arrows are shown side by side, turned to the two
            // digits further down.
            endScreenRightMoveArrow1.SetActive(true);
            endScreenRightMoveArrow2.SetActive(true);
            endScreenRightMoveArrow1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-22, -9);
            endScreenRightMoveArrow2.GetComponent<RectTransform>().anchoredPosition = new Vector2(22, -9);

            // Failed on the second swipe: the first wrong-row arrow repeats the correct first
            // swipe in the right colour and the second shows the wrong swipe. Example: required 23
            // and failReason 4 shows right in the right colour, then left in the wrong colour.
            if(gesturesLeft == 1)
            {
                endScreenWrongMoveArrow1.SetActive(true);
                endScreenWrongMoveArrow2.SetActive(true);
                endScreenWrongMoveArrow1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-22, -9);
                endScreenWrongMoveArrow2.GetComponent<RectTransform>().anchoredPosition = new Vector2(22, -9);
                endScreenWrongMoveArrow1.GetComponent<Image>().color = endScreenRightArrowColor;
                endScreenWrongMoveArrow2.GetComponent<Image>().color = endScreenWrongArrowColor;

                if (rightGestureString[0].ToString() == "1")
                {
                    endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                else if (rightGestureString[0].ToString() == "2")
                {
                    endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -90);
                }
                else if (rightGestureString[0].ToString() == "3")
                {
                    endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 180);
                }
                else if (rightGestureString[0].ToString() == "4")
                {
                    endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -270);
                }

                if (failReason == 1)
                {
                    endScreenWrongMoveArrow2.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                if (failReason == 2)
                {
                    endScreenWrongMoveArrow2.transform.eulerAngles = new Vector3(0, 0, -90);
                }
                if (failReason == 3)
                {
                    endScreenWrongMoveArrow2.transform.eulerAngles = new Vector3(0, 0, 180);
                }
                if (failReason == 4)
                {
                    endScreenWrongMoveArrow2.transform.eulerAngles = new Vector3(0, 0, -270);
                }
            }
            // Failed on the first swipe: one centred wrong arrow turned to failReason.
            if (gesturesLeft == 2)
            {
                endScreenWrongMoveArrow1.SetActive(true);
                endScreenWrongMoveArrow2.SetActive(false);
                endScreenWrongMoveArrow1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -9);
                endScreenWrongMoveArrow1.GetComponent<Image>().color = endScreenWrongArrowColor;

                if (failReason == 1)
                {
                    endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                if (failReason == 2)
                {
                    endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -90);
                }
                if (failReason == 3)
                {
                    endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 180);
                }
                if (failReason == 4)
                {
                    endScreenWrongMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -270);
                }
            }

            if (rightGestureString[0].ToString() == "1")
            {
                endScreenRightMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            else if (rightGestureString[0].ToString() == "2")
            {
                endScreenRightMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -90);
            }
            else if (rightGestureString[0].ToString() == "3")
            {
                endScreenRightMoveArrow1.transform.eulerAngles = new Vector3(0, 0, 180);
            }
            else if (rightGestureString[0].ToString() == "4")
            {
                endScreenRightMoveArrow1.transform.eulerAngles = new Vector3(0, 0, -270);
            }

            if (rightGestureString[1].ToString() == "1")
            {
                endScreenRightMoveArrow2.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            else if (rightGestureString[1].ToString() == "2")
            {
                endScreenRightMoveArrow2.transform.eulerAngles = new Vector3(0, 0, -90);
            }
            else if (rightGestureString[1].ToString() == "3")
            {
                endScreenRightMoveArrow2.transform.eulerAngles = new Vector3(0, 0, 180);
            }
            else if (rightGestureString[1].ToString() == "4")
            {
                endScreenRightMoveArrow2.transform.eulerAngles = new Vector3(0, 0, -270);
            }
        }

        //Changing the animal pro gesture image
        foreach (Transform imgTransform in endScreenGestureImagesHolder.transform)
        {
            // All gesture images are hidden before the one for this gesture is turned on.
            imgTransform.gameObject.SetActive(false);
        }

        // The gesture's image is the child at its index in allGestures, so the required code must
        // be in that list.
        int gestureRequirementInt = 0;
        int.TryParse(rightGestureString, out gestureRequirementInt);

        endScreenGestureImagesHolder.transform.GetChild(allGestures.IndexOf(gestureRequirementInt)).gameObject.SetActive(true);

        //Texts
        endScreenHiscoreText.text = finalDistance + string.Empty;
        // After the tutorial the score label shows a message at font 40 and the score caption is
        // blanked; normal runs use font 80.
        if(tutorialCompletedJustNow)
        {
            endScreenHiscoreText.text = Translator.instance.TutorialCompleted();
            endScreenHiscoreText.fontSize = 40;
            endScreenScoreText.text = string.Empty;
        }
        else
        {
            endScreenHiscoreText.fontSize = 80;
        }
        endScreenCoinsThisGameText.text = coinsThisGame + string.Empty;
        endScreenXpThisGameText.text = xpThisGame + string.Empty;
        endScreenXpGemsText.text = xpGemsThisGame + string.Empty;
        endScreenXpDistanceBonusText.text = xpDistanceThisGame + string.Empty;
        endScreenXpMovesText.text = xpMovesThisGame + string.Empty;
        endScreenCoinsBronzeText.text = coinsBronzeThisGame + string.Empty;
        endScreenCoinsSilverText.text = coinsSilverThisGame + string.Empty;
        endScreenCoinsGoldText.text = coinsGoldThisGame + string.Empty;

        AudioManager.instance.GameOverSound();

        // The coroutine shows the end screen after a short delay, so the death animation plays
        // first.
        StartCoroutine(EndGameOrder(newHiscore, tutorialCompletedJustNow));
    }

    /// <summary>
    /// Shows the end screen 0.4 s after death, or at once after the tutorial, plays the result
    /// sound, may show an interstitial, and plays the swoosh 0.8 s later.
    /// </summary>
    IEnumerator EndGameOrder(bool newHiscore, bool afterTutorial)
    {
        if(!afterTutorial)
        {
            yield return new WaitForSeconds(0.4f);
        }

        endScreen.SetActive(true);
        ingameHolder.SetActive(false);

        // The feedback guide appears in test builds from the fifth played game until the
        // "OpenLinScr" key exists.
        if(testVersion && PlayerPrefs.GetInt("StatGamesPlayed") >= 5 && !PlayerPrefs.HasKey("OpenLinScr"))
        {
            extraGuideEndScreenFeedback.SetActive(true);
        }

        if (newHiscore || afterTutorial)
        {
            AudioManager.instance.EndScreenHiscoreSound();
        }
        else
        {
            AudioManager.instance.EndScreenNoHiscoreSound();
        }

        // Interstitial rule: the counter rises every game; with ads on, Random.Range(0, 5) must
        // roll 1 (one in five) and at least 3 games must have passed, and showing one resets the
        // counter.
        gamesSinceAd++;
        if (PlayerPrefs.GetInt("AdsOn") == 1)
        {
            int roll = UnityEngine.Random.Range(0, 5);
            if (roll == 1 && gamesSinceAd >= 3)
            {
                gamesSinceAd = 0;
                Advertisement.Show();
                DataManager.instance.WatchedUnwantedAd();
            }
        }

        yield return new WaitForSeconds(0.8f);

        AudioManager.instance.SwooshSound();
    }

    /// <summary>
    /// Picks one promo for the end-screen slot. After hiding every panel it builds candidates: the
    /// lowest locked item slot, the lowest locked heart, the two video offers, and the piggy bank
    /// and double-XP purchases while their "HasPurchased" keys are missing. One is picked
    /// uniformly; tuberChanged overrides the pick. The two video offers are always added, so the
    /// list is never empty.
    /// </summary>
    public void HandleEndScreenAdSlot(bool tuberChanged)
    {
        currentEndScreenAdvertIdentifier = string.Empty;

        endScreenAdvertLearnMoreButton.SetActive(false);
        endScreenAdvertTubersGuideHolder.SetActive(false);
        endScreenAdvertAdForChest.SetActive(false);
        endScreenAdvertAdForDoubleXp.SetActive(false);
        endScreenAdvertPiggyBank.SetActive(false);
        endScreenAdvertDoubleXpIapObject.SetActive(false);
        endScreenAdvertSecondItem.SetActive(false);
        endScreenAdvertThirdItem.SetActive(false);
        endScreenAdvertFourthItem.SetActive(false);
        endScreenAdvertSecondHeart.SetActive(false);
        endScreenAdvertThirdHeart.SetActive(false);
        endScreenAdvertFourthHeart.SetActive(false);
        endScreenAdvertFifthHeart.SetActive(false);
        possibleEndScreenAdIdentifiers.Clear();

        // Nested checks stop at the lowest locked tier, so only that one is offered. Example:
        // displayed level 25 with no purchases has slot 2 unlocked and slot 3 locked, giving
        // "ItemSlot3".
        if (playerLevel + 1 >= itemSlot2levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot2") == 1)
        {
            if (playerLevel + 1 >= itemSlot3levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot3") == 1)
            {
                if (playerLevel + 1 >= itemSlot4levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot4") == 1)
                {
                    //Do 
                }
                else
                {
                    //Add 4
                    possibleEndScreenAdIdentifiers.Add("ItemSlot4");
                }
            }
            else
            {
                //Add 3
                possibleEndScreenAdIdentifiers.Add("ItemSlot3");
            }
        }
        else
        {
            //Add 2
            possibleEndScreenAdIdentifiers.Add("ItemSlot2");
        }

        // Hearts use the same nesting; once all four extra hearts are unlocked none is offered.
        if (playerLevel + 1 >= heart2levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart2") == 1)
        {
            if (playerLevel + 1 >= heart3levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart3") == 1)
            {
                if (playerLevel + 1 >= heart4levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart4") == 1)
                {
                    if (playerLevel + 1 >= heart5levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart5") == 1)
                    {
                        //Do 
                    }
                    else
                    {
                        //Add 5
                        possibleEndScreenAdIdentifiers.Add("Heart5");
                    }
                }
                else
                {
                    //Add 4
                    possibleEndScreenAdIdentifiers.Add("Heart4");
                }
            }
            else
            {
                //Add 3
                possibleEndScreenAdIdentifiers.Add("Heart3");
            }
        }
        else
        {
            //Add 2
            possibleEndScreenAdIdentifiers.Add("Heart2");
        }

        possibleEndScreenAdIdentifiers.Add("DoubleXpAd");
        possibleEndScreenAdIdentifiers.Add("ChestAd");

        if (!PlayerPrefs.HasKey("HasPurchasedPiggyBank"))
        {
            possibleEndScreenAdIdentifiers.Add("PiggyBank");
        }
        if (!PlayerPrefs.HasKey("HasPurchasedTubersGuide"))
        {
            possibleEndScreenAdIdentifiers.Add("DoubleXpIap");

        }        

        // Random.Range excludes its upper bound, so every index from 0 to Count − 1 can be picked.
        currentEndScreenAdvertIdentifier = possibleEndScreenAdIdentifiers[UnityEngine.Random.Range(0, possibleEndScreenAdIdentifiers.Count)];
        // A newly handed-out guide replaces the random pick so the player learns about it.
        if(tuberChanged)
        {
            currentEndScreenAdvertIdentifier = "TuberGuideChanged";
        }

        //Presenting the correct ad screen
        if(currentEndScreenAdvertIdentifier == "ChestAd")
        {
            endScreenAdvertAdForChest.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "DoubleXpAd")
        {
            endScreenAdvertAdForDoubleXp.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "Heart2")
        {
            endScreenAdvertSecondHeart.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "Heart3")
        {
            endScreenAdvertThirdHeart.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "Heart4")
        {
            endScreenAdvertFourthHeart.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "Heart5")
        {
            endScreenAdvertFifthHeart.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "ItemSlot2")
        {
            endScreenAdvertSecondItem.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "ItemSlot3")
        {
            endScreenAdvertThirdItem.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "ItemSlot4")
        {
            endScreenAdvertFourthItem.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "DoubleXpIap")
        {
            endScreenAdvertDoubleXpIapObject.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "PiggyBank")
        {
            endScreenAdvertPiggyBank.SetActive(true);
        }
        if (currentEndScreenAdvertIdentifier == "TuberGuideChanged")
        {
            // The "learn more" button shows until the hint screen has been viewed once, which sets
            // "HSviewTF".
            if(!PlayerPrefs.HasKey("HSviewTF"))
            {
                endScreenAdvertLearnMoreButton.SetActive(true);
            }
            endScreenAdvertTubersGuideHolder.SetActive(true);
            // Language 1 uses the skin's name, language 2 its text from skinHasFinnishTexts, each
            // followed by the translated suffix.
            if (Translator.languageNumber == 1)
            {
                endScreenAdvertTubersGuideText.text = CollectionManager.instance.skinNames[CollectionManager.tubersGuideSkinIndex] + Translator.instance.HasTubersGuide();
            }
            if (Translator.languageNumber == 2)
            {
                endScreenAdvertTubersGuideText.text = CollectionManager.instance.skinHasFinnishTexts[CollectionManager.tubersGuideSkinIndex] + Translator.instance.HasTubersGuide();
            }
        }
    }

    /// <summary>
    /// Routes a tap on the end-screen slot to its purchase screen, hint screen, chest screen or
    /// video offer, then rerolls the slot so a new offer shows.
    /// </summary>
    public void ClickEndScreenAd()
    {
        if (currentEndScreenAdvertIdentifier == "TuberGuideChanged")
        {
            OpenHintScreen("TubersGuide");
        }
        if (currentEndScreenAdvertIdentifier == "DoubleXpIap")
        {
            OpenPurchaseScreen("DoubleXpIap");
        }
        if (currentEndScreenAdvertIdentifier == "PiggyBank")
        {
            OpenPurchaseScreen("PiggyBank");
        }
        if (currentEndScreenAdvertIdentifier == "ItemSlot2")
        {
            OpenPurchaseScreen("ItemSlot");
        }
        if (currentEndScreenAdvertIdentifier == "ItemSlot3")
        {
            OpenPurchaseScreen("ItemSlot");
        }
        if (currentEndScreenAdvertIdentifier == "ItemSlot4")
        {
            OpenPurchaseScreen("ItemSlot");
        }
        if (currentEndScreenAdvertIdentifier == "Heart2")
        {
            OpenPurchaseScreen("HeartSlot");
        }
        if (currentEndScreenAdvertIdentifier == "Heart3")
        {
            OpenPurchaseScreen("HeartSlot");
        }
        if (currentEndScreenAdvertIdentifier == "Heart4")
        {
            OpenPurchaseScreen("HeartSlot");
        }
        if (currentEndScreenAdvertIdentifier == "Heart5")
        {
            OpenPurchaseScreen("HeartSlot");
        }
        if (currentEndScreenAdvertIdentifier == "ChestAd")
        {
            ShowChestScreen();
        }
        if (currentEndScreenAdvertIdentifier == "DoubleXpAd")
        {
            OpenShowAd("DoubleXp");
        }

        // Rerolling with false means the guide announcement cannot repeat.
        HandleEndScreenAdSlot(false);
    }

    /// <summary>
    /// Leaves the end screen: starts the reward queue, resets the ghost and the player, shows the
    /// menu and reopens whichever tab was active so it reflects the run's unlocks, then shows
    /// guides, notification balls and any pending chest popup.
    /// </summary>
    public void CloseEndScreen()
    {
        extraGuideEndScreenToMenu.SetActive(false);
        // The reward screen opens first so it sits over the menu being rebuilt below.
        ShowRewardScreen();

        // Stopping the ghost here ends the camera follow in Update.
        ghostMovingAfterGame = false;
        playerHolder.transform.position = new Vector2(0f, 0f);
        playerGhostHolder.transform.position = new Vector2(0f, 0f);
        playeAnimator.SetInteger("State", 0);
        menuHolder.SetActive(true);
        // Reopening the active tab rebuilds its contents with the new level, high score and
        // counts.
        if(skinSelectionMasterHolder.activeInHierarchy)
        {
            OpenSkinSelection(false);
        }
        if (itemSelectionMasterHolder.activeInHierarchy)
        {
            OpenItemSelection();
        }
        if (CollectionManager.instance.themeContentHolder.activeInHierarchy)
        {
            OpenThemeSelection();
        }
        if (settingsMasterHolder.activeInHierarchy)
        {
            OpenSettings();
        }
        if (iapStoreSelectionMasterHolder.activeInHierarchy)
        {
            OpenIapStoreSelection();
        }

        endScreen.SetActive(false);

        //Moved the menu actives near the end of the game to prevent item recycle for not functioning after game
        instance.ActivateExtraGuide("MenuPlay");
        // The gift guide appears once the balance covers a gift, which costs 100 coins.
        if (currency >= 100) { instance.ActivateExtraGuide("MenuGift"); }

        //Updating reward notifications
        UpdateNotificationBalls();

        // A chest that became ready during the run is announced here unless the reward screen is
        // open; ShowNextReward announces it after the last reward in that case.
        if(!rewardScreen.activeInHierarchy && notifyFreeChestAfterGame)
        {
            notifyFreeChestAfterGame = false;
            ShowPopUpMessage(Translator.instance.FreeChestAvailable());
        }
    }

    /// <summary>
    /// Hides the timer holder and refreshes the multiplier badges, which now read a timer at or
    /// below 0.
    /// </summary>
    public void DoubleXpTimerFinished()
    {
        doubleXpHolder.SetActive(false);
        UpdateCoinAndExperienceMultipliers();
    }

    /// <summary>
    /// Shows the timer holder and refreshes the badges for the new multiplier.
    /// </summary>
    public void StartDoubleXpTimer()
    {
        doubleXpHolder.SetActive(true);
        UpdateCoinAndExperienceMultipliers();
    }

    /// <summary>
    /// Switches chest labels to the ready state and lights the notification; the popup shows now
    /// outside a run, or is flagged for after it.
    /// </summary>
    public void ChestTimerFinished()
    {
        chestTimerMenuText.text = Translator.instance.Open();
        chestTimerChestScreenText.text = "00:00";
        chestScreenAdButtonText.text = Translator.instance.Free();
        if (Translator.languageNumber == 1)
        {
            chestScreenAdButtonText.fontSize = 40;
        }
        if (Translator.languageNumber == 2)
        {
            chestScreenAdButtonText.fontSize = 27;
        }
        chestIsReadyNotificationHolder.SetActive(true);
        if(!gameOn)
        {
            ShowPopUpMessage("FREE CHEST AVAILABLE!");
        }
        else
        {
            notifyFreeChestAfterGame = true;
        }
    }

    /// <summary>
    /// Starts the next chest wait of 300 × 3 = 900 s and saves it at once so a restart cannot skip
    /// it.
    /// </summary>
    public void ResetChestTimer()
    {
        chestIsReadyNotificationHolder.SetActive(false);
        chestIsReady = false;
        chestTimer = 300f * 3f;
        SaveChestTimer();
        chestScreenAdButtonText.text = Translator.instance.Ad();
        if (Translator.languageNumber == 1)
        {
            chestScreenAdButtonText.fontSize = 40;
        }
        if (Translator.languageNumber == 2)
        {
            chestScreenAdButtonText.fontSize = 35;
        }
    }

    /// <summary>
    /// Per-frame loop: Escape handling, both timers, then either the run itself while gameOn or,
    /// after a run, only the ghost and the camera.
    /// </summary>
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            HitReturnKey();
        }

        // Double-XP time drains only during runs, but its label refreshes in menus too. Example:
        // 125.7 s left shows "02:05".
        if (doubleXpTimer > 0)
        {
            if(gameOn)
            {
                doubleXpTimer -= 1 * Time.deltaTime;
            }
            float minutes = Mathf.Floor(doubleXpTimer / 60);
            float seconds = Mathf.Floor(doubleXpTimer % 60);
            string minutesString = string.Empty;
            string secondsString = string.Empty;

            if(minutes < 10)
            {
                minutesString = "0" + minutes.ToString();
            }
            else
            {
                minutesString = minutes.ToString();
            }
            if (seconds < 10)
            {
                secondsString = "0" + Mathf.RoundToInt(seconds).ToString();
            }
            else
            {
                secondsString = Mathf.RoundToInt(seconds).ToString();
            }

            // Once below 0 the label is pinned to 00:00 and the holder hidden; the outer check
            // then stops this block from running again.
            if (doubleXpTimer < 0)
            {
                minutesString = "00";
                secondsString = "00";
                DoubleXpTimerFinished();
            }

            doubleXpTimerText.text = minutesString + ":" + secondsString;
        }
        // The chest timer drains in menus and runs until ready; the menu label is written only
        // outside runs and the chest-screen label only while that screen is open.
        if (!chestIsReady)
        {
            if (chestTimer > 0)
            {
                chestTimer -= 1 * Time.deltaTime;
            }

            float minutes = Mathf.Floor(chestTimer / 60);
            float seconds = Mathf.Floor(chestTimer % 60);
            string minutesString = string.Empty;
            string secondsString = string.Empty;

            if (minutes < 10)
            {
                minutesString = "0" + minutes.ToString();
            }
            else
            {
                minutesString = minutes.ToString();
            }
            if (seconds < 10)
            {
                secondsString = "0" + Mathf.RoundToInt(seconds).ToString();
            }
            else
            {
                secondsString = Mathf.RoundToInt(seconds).ToString();
            }

            // Dropping below 0 marks the chest ready, so ChestTimerFinished below runs once and
            // the outer check stops further updates.
            if (chestTimer < 0)
            {
                minutesString = "00";
                secondsString = "00";
                chestIsReady = true;
            }

            if(!gameOn)
            {
                chestTimerMenuText.text = minutesString + ":" + secondsString;
            }

            if(openChestScreen.activeInHierarchy)
            {
                chestTimerChestScreenText.text = minutesString + ":" + secondsString;
            }

            if(chestIsReady)
            {
                ChestTimerFinished();
            }
        }

        if (gameOn)
        {
            // Invincibility counts down and is clamped so it cannot stay negative.
            if (invincibilityTime > 0)
            {
                invincibilityTime -= 1 * Time.deltaTime;
            }
            if (invincibilityTime < 0)
            {
                invincibilityTime = 0;
            }

            // The crown shows on the first frame the player passes the pole in a non-tutorial run.
            if (!reachedHiscoreThisGame && !TutorialManager.tutorialInProgress)
            {
                if (playerHolder.transform.position.x > hiscorePoleObject.transform.position.x)
                {
                    reachedHiscoreThisGame = true;
                    hiscorePoleObject.GetComponent<Animator>().SetInteger("State", 1);
                    playersHiscoreCrown.SetActive(true);
                    AudioManager.instance.CrownSound();
                }
            }

            //Background tiles
            if (playerHolder.transform.position.x > lastBackgroundPiece.transform.position.x + 30f)
            {
                // The rear background piece is recycled once the player is 30 units past it.
                currentBackgroundXcoordinate += Random.Range(4f, 8f);
                lastBackgroundPiece.transform.localPosition = new Vector2(currentBackgroundXcoordinate, 0);
                UpdateBackgroundPiece(lastBackgroundPiece);
                lastBackgroundPiece.transform.SetAsLastSibling();
                lastBackgroundPiece = backgroundPiecesHolder.transform.GetChild(0).gameObject;
            }

            //Background wall tiles
            if (playerHolder.transform.position.x > lastBackgroundWallPiece.transform.position.x + 15f)
            {
                // Wall and fence pieces recycle 15 units behind the player, each moving 5 units
                // ahead of the last placed piece.
                currentBackgroundWallXcoordinate += 5;
                lastBackgroundWallPiece.transform.localPosition = new Vector2(currentBackgroundWallXcoordinate, 0);
                lastBackgroundWallPiece.GetComponent<SpriteRenderer>().sprite = EnvironmentManager.instance.requestThemeSprite(lastBackgroundWallPiece, "Wall");
                lastBackgroundWallPiece.transform.SetAsLastSibling();
                lastBackgroundWallPiece = backgroundWallPiecesHolder.transform.GetChild(0).gameObject;

            }

            //Background fence tiles
            if (playerHolder.transform.position.x > lastFenceObject.transform.position.x + 15f)
            {
                currentFenceXcoordinate += 5;
                lastFenceObject.transform.localPosition = new Vector2(currentFenceXcoordinate, 0);
                lastFenceObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = EnvironmentManager.instance.requestThemeSprite(lastFenceObject, "Pole");
                lastFenceObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = EnvironmentManager.instance.requestThemeSprite(lastFenceObject, "Rope");
                lastFenceObject.transform.SetAsLastSibling();
                lastFenceObject = fencePiecesHolder.transform.GetChild(0).gameObject;
            }


            // The counter rises by at most one per frame.
            if ((int)(playerHolder.transform.position.x / 100f) > currentLevel)
            {
                currentLevel += 1;
            }

            // Distance shown is the rounded x, the same value EndGame scores.
            distanceText.text = Mathf.RoundToInt(playerHolder.transform.position.x) + string.Empty;
            if (reachedHiscoreThisGame)
            {
                menuHiscoreTextAmount.text = Mathf.RoundToInt(playerHolder.transform.position.x) + string.Empty;
            }

            //Changing the running speed
            if (runningSpeed < 7f && !TutorialManager.tutorialInProgress)
            {
                // Base speed grows 0.015 per second up to 7 outside the tutorial; from 4 that
                // takes 200 s.
                runningSpeed += 0.015f * Time.deltaTime;
            }
            // Item factors and the tutorial stopper are applied to a copy, so they never change
            // the base speed.
            float finalRunningSpeed = runningSpeed;

            if(slowIsOn)
            {
                finalRunningSpeed *= 0.9f;
            }
            if(bigSlowIsOn)
            {
                finalRunningSpeed *= 0.8f;
            }
            if(speedBoostIsOn)
            {
                finalRunningSpeed *= 1.2f;
            }

            // The stopper moves 2.5 per second, so a stop or a restart takes 0.4 s, and it is
            // clamped to 0 to 1.
            if (tutorialStopActive)
            {
                tutorialRunningSpeedStopper -= 2.5f * Time.deltaTime;
                if(tutorialRunningSpeedStopper < 0)
                {
                    tutorialRunningSpeedStopper = 0;
                }
            }
            else
            {
                tutorialRunningSpeedStopper += 2.5f * Time.deltaTime;
            }
            if(tutorialRunningSpeedStopper > 1)
            {
                tutorialRunningSpeedStopper = 1;
            }
            finalRunningSpeed *= tutorialRunningSpeedStopper;

            if(reverseActive)
            {
                finalRunningSpeed = -finalRunningSpeed;
            }

            // The last final speed is kept for the ghost's after-run movement.
            ghostRunningSpeed = finalRunningSpeed;

            // Player and ghost move by the same amount, so they stay together during the run.
            playerHolder.transform.Translate(Vector2.right * finalRunningSpeed * Time.deltaTime);
            playerGhostHolder.transform.Translate(Vector2.right * finalRunningSpeed * Time.deltaTime);
            // The camera target leads the player by cameraXpositionModifier at height 1.6 and z
            // −10.
            Vector3 newCameraPosition = new Vector3(playerHolder.transform.position.x + cameraXpositionModifier, 1.6f, -10f);
            // The blend factor 100 × deltaTime is at least 1 at 100 fps or below, and Lerp clamps
            // it to 1, so the camera usually lands on the target each frame.
            cameraHolder.transform.position = Vector3.Lerp(cameraHolder.transform.position, newCameraPosition, 100f * Time.deltaTime);

            // On press, the swipe start is stored in viewport space and the selection ring moves
            // to the touch point with z 0.
            if (Input.GetMouseButtonDown(0))
            {
                swipeStartPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                worldUiRingSelection.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                worldUiRingSelection.transform.position = new Vector3(worldUiRingSelection.transform.position.x, worldUiRingSelection.transform.position.y, 0);
            }

            if (Input.GetMouseButtonUp(0))
            {
                swipeEndPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                Vector2 swipeDistance = swipeEndPos - swipeStartPos;

                // A swipe must move more than 10% of the screen on either axis; the larger axis
                // decides, giving 2 for right, 4 for left, 1 for up and 3 for down, sent only when
                // there is a current audience.
                if (Mathf.Abs(swipeDistance.x) > 0.1f || Mathf.Abs(swipeDistance.y) > 0.1f)
                {
                    if (currentAudienceGameObject != null && gameOn)
                    {
                        if (Mathf.Abs(swipeDistance.x) > Mathf.Abs(swipeDistance.y))
                        {
                            //Sideways
                            if (swipeDistance.x >= 0)
                            {
                                currentAudienceGameObject.GetComponent<AudienceScript>().SatisfyAudience(2);
                            }
                            else
                            {
                                currentAudienceGameObject.GetComponent<AudienceScript>().SatisfyAudience(4);
                            }
                        }
                        else
                        {
                            //Vertically
                            if (swipeDistance.y >= 0)
                            {
                                currentAudienceGameObject.GetComponent<AudienceScript>().SatisfyAudience(1);
                            }
                            else
                            {
                                currentAudienceGameObject.GetComponent<AudienceScript>().SatisfyAudience(3);
                            }
                        }
                    }
                }
			}
        }
        else if (ghostMovingAfterGame)
        {
            // After the run the ghost keeps the last speed and the camera follows it until
            // CloseEndScreen.
            playerGhostHolder.transform.Translate(Vector2.right * ghostRunningSpeed * Time.deltaTime);

            Vector3 newCameraPosition = new Vector3(playerGhostHolder.transform.position.x + cameraXpositionModifier, 1.6f, -10f);
            cameraHolder.transform.position = Vector3.Lerp(cameraHolder.transform.position, newCameraPosition, 100f * Time.deltaTime);
        }
    }

    /// <summary>
    /// Returns a random gesture among those unlocked at distance; items 0, 5 and 10 each give a
    /// 15-in-101 chance to force gesture 1, 2 or 3 when unlocked, and a later item's hit overrides
    /// an earlier one. At least one requirement must be at or below distance, since the pick
    /// indexes the filtered list.
    /// </summary>
    public int RequestGestureForAudience(float distance)
    {
        int newGesture = 0;

        availableGestures.Clear();
        foreach (int skill in allGestures)
        {
            if (distance >= gestureRequirements[allGestures.IndexOf(skill)])
            {
                availableGestures.Add(skill);
            }
        }

        // Random.Range with an int count gives an index from 0 to Count − 1.
        newGesture = availableGestures[UnityEngine.Random.Range(0, availableGestures.Count)];

        if (CollectionManager.instance.IsRequestedItemInUse(0))
        {
            // Random.Range(0, 101) gives 0 to 100, so a roll under 15 has 15 chances in 101.
            int roll = UnityEngine.Random.Range(0, 101);
            if (roll < 15)
            {
                if (availableGestures.Contains(1))
                {
                    newGesture = 1;
                }
            }
        }
        if (CollectionManager.instance.IsRequestedItemInUse(5))
        {
            int roll = UnityEngine.Random.Range(0, 101);
            if (roll < 15)
            {
                if (availableGestures.Contains(2))
                {
                    newGesture = 2;
                }
            }
        }
        if (CollectionManager.instance.IsRequestedItemInUse(10))
        {
            int roll = UnityEngine.Random.Range(0, 101);
            if (roll < 15)
            {
                if (availableGestures.Contains(3))
                {
                    newGesture = 3;
                }
            }
        }

        return newGesture;
    }

    /// <summary>
    /// Once five audiences have appeared, the rearmost one is reset and moved to the end of the
    /// holder so it can be reused ahead.
    /// </summary>
    public void SpawnNewAudience()
    {
        if(audienceNumber >= 5)
        {
            audienceHolder.transform.GetChild(0).GetComponent<AudienceScript>().ResetAudience();
            audienceHolder.transform.GetChild(0).SetAsLastSibling();
        }
    }

    /// <summary>
    /// Gives a background piece a "Misc" sprite for the current theme.
    /// </summary>
    public void UpdateBackgroundPiece(GameObject piece)
    {
        piece.GetComponent<SpriteRenderer>().sprite = EnvironmentManager.instance.requestThemeSprite(piece, "Misc");
    }

    /// <summary>
    /// Copies the saved high score into the in-game label.
    /// </summary>
    public void UpdateHiscoreText()
    {
        hiscoreText.text = PlayerPrefs.GetInt(DataManager.RSh) + string.Empty;
    }

    /// <summary>
    /// Adds amount to the balance (negative to spend) and saves it; gains animate through
    /// AddMoneyVisually, while spending and zero write the label directly.
    /// </summary>
    public void ModifyCurrency(int amount)
    {
        // Only coins earned or spent during a run count towards coinsThisGame.
        if(gameOn)
        {
            coinsThisGame += amount;
        }

        currency += amount;
        PlayerPrefs.SetInt(DataManager.RSm, currency);

        if(amount > 0)
        {
            AddMoneyVisually(amount);
        }
        else
        {
            currencyText.text = currency + string.Empty;
            UpdateCurrenncyTextSize();
        }
    }

    /// <summary>
    /// Adds experience, saves it and recomputes the level, which queues rewards for any level
    /// crossed.
    /// </summary>
    public void ModifyExperience(int amount)
    {
        if (gameOn)
        {
            xpThisGame += amount;
        }

        experience += amount;
        PlayerPrefs.SetInt(DataManager.RSe, experience);

        UpdateExperienceBarsAndLevels();
    }

    /// <summary>
    /// Multiplies every active bonus: purchase ×2, double-XP time ×2, playing the guide skin ×2,
    /// and items 4, 9, 14 and 19 at ×1.5, ×2, ×2.5 and ×3. Example: purchase, timer and item 4 give
    /// 2 × 2 × 1.5 = 6; everything together gives 360.
    /// </summary>
    public float GetCurrentExperienceBonus()
    {
        //Calculating the experienxe multiplier

        float totalMultiplier = 1f;

        if (PlayerPrefs.GetInt("HasPurchasedTubersGuide") == 1)
        {
            totalMultiplier *= 2f;
        }
        if (doubleXpTimer > 0)
        {
            totalMultiplier *= 2f;
        }
        if (CollectionManager.selectedSkinIndex == CollectionManager.tubersGuideSkinIndex)
        {
            totalMultiplier *= 2f;
        }
        if (CollectionManager.instance.IsRequestedItemInUse(4))
        {
            totalMultiplier *= 1.5f;
        }
        if (CollectionManager.instance.IsRequestedItemInUse(9))
        {
            totalMultiplier *= 2f;
        }
        if (CollectionManager.instance.IsRequestedItemInUse(14))
        {
            totalMultiplier *= 2.5f;
        }
        if (CollectionManager.instance.IsRequestedItemInUse(19))
        {
            totalMultiplier *= 3f;
        }

        // A return of 1 means no bonus; UpdateCoinAndExperienceMultipliers then hides the
        // experience badge.
        return totalMultiplier;
    }

    /// <summary>
    /// Writes amount to the coin label, now or 0.2 s later through the named coroutine; an
    /// immediate write stops any pending delayed one so it cannot overwrite a newer value later.
    /// With makeSound, a change in text also spawns a floating add or lose effect.
    /// </summary>
    public void UpdateCurrencyText(int amount, bool makeSound, bool delayed)
    {
        // The old text is captured first so the effect below only fires when the number actually
        // changes.
        string oldText = currencyText.text;
        string newText = amount.ToString();

        if (delayed)
        {
            // String-named start so the StopCoroutine by the same name below can cancel it.
            StartCoroutine("UpdateCurrencyTextWithDelay", newText);
        }
        else
        {
            StopCoroutine("UpdateCurrencyTextWithDelay");
            currencyText.text = newText;
            UpdateCurrenncyTextSize();

            if (makeSound)
            {
                AudioManager.instance.CoinCollectSound();
            }
        }

        if(makeSound && newText != oldText)
        {
            ActivateMoneyAddItem();
        }
    }

    /// <summary>
    /// The delayed write also plays the coin sound, which the immediate path plays only with
    /// makeSound.
    /// </summary>
    IEnumerator UpdateCurrencyTextWithDelay(string textString)
    {
        yield return new WaitForSeconds(0.2f);
        currencyText.text = textString;
        UpdateCurrenncyTextSize();

        AudioManager.instance.CoinCollectSound();
    }

    /// <summary>
    /// Hides a floating coin effect after its 0.5 s animation.
    /// </summary>
    IEnumerator DeActivateObjectWithDelay(GameObject g)
    {
        yield return new WaitForSeconds(0.5f);
        g.SetActive(false);
    }

    /// <summary>
    /// More than four characters (10000 and up) shrink the font to 30; shorter numbers use 40.
    /// </summary>
    public void UpdateCurrenncyTextSize()
    {
        if (currencyText.text.Length > 4)
        {
            currencyText.fontSize = 30;
        }
        else
        {
            currencyText.fontSize = 40;
        }
    }

    /// <summary>
    /// Uses the first inactive object in the pool; if all are active no effect shows. Each one
    /// plays one of three add or lose animations, by the current counting direction, and hides
    /// after 0.5 s.
    /// </summary>
    public void ActivateMoneyAddItem()
    {
        foreach (GameObject g in addMoneyItems)
        {
            if (!g.activeInHierarchy)
            {
                g.SetActive(true);
                StartCoroutine(DeActivateObjectWithDelay(g));

                if (addingMoney)
                {
                    int roll = UnityEngine.Random.Range(1, 4);
                    if (roll == 1)
                    {
                        g.GetComponent<Animation>().Play("TopBarAdd1");
                    }
                    else if (roll == 2)
                    {
                        g.GetComponent<Animation>().Play("TopBarAdd2");
                    }
                    else if (roll == 3)
                    {
                        g.GetComponent<Animation>().Play("TopBarAdd3");
                    }
                }
                else
                {
                    int roll = UnityEngine.Random.Range(1, 4);
                    if (roll == 1)
                    {
                        g.GetComponent<Animation>().Play("TopBarLose1");
                    }
                    else if (roll == 2)
                    {
                        g.GetComponent<Animation>().Play("TopBarLose2");
                    }
                    else if (roll == 3)
                    {
                        g.GetComponent<Animation>().Play("TopBarLose3");
                    }
                }
                // Only one pooled object is used per call.
                break;
            }
        }
    }

    /// <summary>
    /// Starts a counting animation towards currency: the shown number starts at currency −
    /// moneyAmount. A call while a count is running jumps the label to the final balance, stops the
    /// old coroutine and starts counting again. ModifyCurrency calls it only for gains.
    /// </summary>
    public void AddMoneyVisually(int moneyAmount)
    {
        if (moneyAmount != 0)
        {
            amountToAddMoney = 0;
            amountToAddMoneySecond = 0;

            amountToAddMoney = moneyAmount;
            amountToAddMoneySecond = moneyAmount;
            int currentMoneyShowed = 0;

            // Both branches start from currency − moneyAmount, so the shown number begins at the
            // balance before the change.
            if (amountToAddMoney > 0)
            {
                currentMoneyShowed = currency - amountToAddMoney;
                addingMoney = true;
            }
            else
            {
                currentMoneyShowed = currency - amountToAddMoney;
                addingMoney = false;
            }
            amountOfMoneyChanging = currentMoneyShowed;

            // A running count is cut short by writing the final balance and stopping the old
            // coroutine, so two counts never run together.
            if (currentlyAddingMoneyVisually)
            {
                UpdateCurrencyText(currency, true, false);
                currentlyAddingMoneyVisually = true;
                StopCoroutine("MoneyWaitForX");
            }

            // The first step comes after 0.01 s.
            StartCoroutine("MoneyWaitForX", 0.01f);
            currentlyAddingMoneyVisually = true;
        }
    }

    /// <summary>
    /// One counting step, which restarts itself every 0.05 s until the shown number reaches the
    /// balance. The step depends on what is left: 55555 above 100000, 5555 above 10000, 555 above
    /// 1000, 55 above 100, 5 from 11, and 1 below 11. Example: +30 from 100 shows 105, 110, 115,
    /// 120, then 121 up to 130.
    /// </summary>
    IEnumerator MoneyWaitForX(float xTime)
    {
        currentlyAddingMoneyVisually = true;
        yield return new WaitForSeconds(xTime);

        int midValue = 0;
        if (Mathf.Abs(amountToAddMoneySecond) > 100000)
        {
            midValue = 55555;
        }
        else if (Mathf.Abs(amountToAddMoneySecond) > 10000)
        {
            midValue = 5555;
        }
        else if (Mathf.Abs(amountToAddMoneySecond) > 1000)
        {
            midValue = 555;
        }
        else if (Mathf.Abs(amountToAddMoneySecond) > 100)
        {
            midValue = 55;
        }
        else if (Mathf.Abs(amountToAddMoneySecond) >= 11)
        {
            midValue = 5;
        }
        // Below 11 the step is 1, so the count lands exactly on the balance.
        if (Mathf.Abs(amountToAddMoneySecond) < 11)
        {
            midValue = 1;
        }

        if (addingMoney)
        {
            amountToAddMoneySecond -= midValue;
            amountOfMoneyChanging += midValue;
        }
        else
        {
            amountToAddMoneySecond += midValue;
            amountOfMoneyChanging -= midValue;
        }

        if (addingMoney)
        {
            // Gains use the delayed label update, so each number appears 0.2 s after its step.
            if (amountOfMoneyChanging < currency)
            {
                UpdateCurrencyText(amountOfMoneyChanging, true, true);
                float waitTime = Mathf.Abs(1f / amountToAddMoney / midValue);
                waitTime = 0.05f;
                StartCoroutine("MoneyWaitForX", waitTime);
            }
            else
            {
                // The last step writes the real balance, so any overshoot from a large step is
                // never shown.
                UpdateCurrencyText(currency, true, true);
            }
        }
        else
        {
            if (amountOfMoneyChanging > currency)
            {
                UpdateCurrencyText(amountOfMoneyChanging, true, false);
                float waitTime = Mathf.Abs(1f / amountToAddMoney / midValue);
                waitTime = 0.05f;
                StartCoroutine("MoneyWaitForX", waitTime);
            }
            else
            {
                UpdateCurrencyText(currency, true, false);
            }
        }

        // Cleared even while a follow-up step is scheduled; AddMoneyVisually still cancels it by
        // name.
        currentlyAddingMoneyVisually = false;
    }

    /// <summary>
    /// Opens the video-offer screen, showing only the coin panel or the double-XP panel; ignored
    /// during a run or a chest opening.
    /// </summary>
    public void OpenShowAd(string type)
    {
        if(!gameOn && !chestOpeningInProgress)
        {
            showAdScreen.SetActive(true);
            if (type == "Coins")
            {
                showAdScreenCoins.SetActive(true);
                showAdScreenDoubleXp.SetActive(false);
            }
            if (type == "DoubleXp")
            {
                showAdScreenCoins.SetActive(false);
                showAdScreenDoubleXp.SetActive(true);
            }
        }
    }

    public void CloseShowAd()
    {
        showAdScreen.SetActive(false);
    }

    /// <summary>
    /// Saves the remaining double-XP seconds.
    /// </summary>
    public void SaveDoubleXpTimer()
    {
        PlayerPrefs.SetFloat("DoubleXpTimer", doubleXpTimer);
    }

    /// <summary>
    /// Saves the remaining chest seconds.
    /// </summary>
    public void SaveChestTimer()
    {
        PlayerPrefs.SetFloat("ChestTimer", chestTimer);
    }

    /// <summary>
    /// Opens the chest screen only outside a run and saves both timers.
    /// </summary>
    public void ShowChestScreen()
    {
        if(!gameOn)
        {
            openChestScreen.SetActive(true);
            SaveDoubleXpTimer();
            SaveChestTimer();
        }
    }

    /// <summary>
    /// Both timers are saved on close as well.
    /// </summary>
    public void CloseChestScreen()
    {
        openChestScreen.SetActive(false);

        SaveDoubleXpTimer();
        SaveChestTimer();
    }

    /// <summary>
    /// While the chest is still counting down, the button asks for a rewarded video that opens the
    /// chest on completion; once the timer has run out it opens for free and restarts the wait.
    /// </summary>
    public void OpenChestAdButton()
    {
        if(chestTimer > 0)
        {
            ShowRewardedVideoForChest();
        }
        else if(chestTimer <= 0)
        {
            ResetChestTimer();
            OpenChest();
        }
    }

    /// <summary>
    /// The timer button only opens a ready chest; otherwise it plays the refusal sound.
    /// </summary>
    public void OpenChestTimerButton()
    {
        if (chestTimer <= 0)
        {
            ResetChestTimer();
            OpenChest();
        }
        else
        {
            //Play shit sound.
            AudioManager.instance.DoesntOwnSound();
        }
    }

    /// <summary>
    /// Switches the tripling button and labels between the offer state for a new chest and the done
    /// state after the video.
    /// </summary>
    public void ResetTripleUiElements(string phase)
    {
        if(phase == "NewChest")
        {
            chestTripleTemptationFlash.SetActive(true);
            chestTripleButtonBottom.color = chestTripleButtonBottomColorGreen;
            chestTripleButtonTop.color = chestTripleButtonTopColorGreen;
            chestTripleHasntTripledYet.SetActive(true);
            chestTripleHasTripled.SetActive(false);
            chestTapToContinueText.text = Translator.instance.TapToContinueOrTriple();
            chestOpeningCollectedTitleText.text = Translator.instance.YouGot();
        }
        if (phase == "Tripled")
        {
            chestTripleTemptationFlash.SetActive(false);
            chestTripleButtonBottom.color = chestTripleButtonBottomColorBrown;
            chestTripleButtonTop.color = chestTripleButtonTopColorBrown;
            chestTripleHasntTripledYet.SetActive(false);
            chestTripleHasTripled.SetActive(true);
            chestTapToContinueText.text = Translator.instance.TripledTapToContinue();
            chestOpeningCollectedTitleText.text = Translator.instance.TripledReward();
        }
    }

    /// <summary>
    /// Sets up 4 to 13 reward bubbles (Random.Range(4, 14)) among the first children of the bubble
    /// holder, each a coin or experience reward, one of them forced to 50 coins, and schedules them
    /// to appear one by one from 1.5 s with random gaps of 0.3 to 1.25 s. The holder needs at least
    /// 13 children for the largest roll to fill.
    /// </summary>
    public void OpenChest()
    {
        ResetTripleUiElements("NewChest");

        AudioManager.instance.ChestOpeningSounds();
        AudioManager.instance.ResetRewardBubblePitch();
        // Collected totals start at zero and are shown before any bubble appears.
        chestCollectedCoinsAmount = 0;
        chestCollectecXpAmount = 0;
        UpdateChestOpeningAmounts();

        // The in-progress flag and animator state 1 both gate FinishOpeningChest.
        chestOpeningInProgress = true;
        openChestAnimator.SetInteger("State", 1);
        exitChestScreenButton.SetActive(false);

        int bubbleAmount = UnityEngine.Random.Range(4, 14);
        bubblesLeftToPop = bubbleAmount;

        float startTime = 1.5f;

        // One bubble index below the count is chosen for the 50-coin override.
        int superBubbleIndex = UnityEngine.Random.Range(0, bubbleAmount);

        foreach (Transform bubble in bubbleContentHolder.transform)
        {
            int currentIndex = bubble.GetSiblingIndex();
            // Children past the rolled count are left as they were.
            if (currentIndex < bubbleAmount)
            {
                //Setting up the amount
                int amount = 0;
                string type = string.Empty;

                // Coin or experience at even odds.
                int xpOrCoin = UnityEngine.Random.Range(0, 2);
                if (xpOrCoin == 1)
                {
                    type = "Coin";
                    int coinValue = 5;
                    int roll = UnityEngine.Random.Range(0, 101);
                    // Coin tiers from a 0 to 100 roll: 60 in 101 for 5, 20 for 10, 15 for 25 and 6
                    // for 50.
                    if (roll < 60) { coinValue = 5; } else if (roll < 80) { coinValue = 10; } else if (roll < 95) { coinValue = 25; } else { coinValue = 50; }
                    amount = coinValue;
                }
                else
                {
                    type = "Xp";
                    int xpValue = 0;
                    int roll = UnityEngine.Random.Range(0, 101);
                    if (roll < 60) { xpValue = 5; } else if (roll < 80) { xpValue = 10; } else if (roll < 95) { xpValue = 15; } else { xpValue = 25; }
                    // Experience scales with the displayed level to the power 1.2 and rounds up to
                    // a multiple of 5. Example: displayed level 10 and base 10 give 10 × 15.85 =
                    // 158.5 → 158 → 160.
                    amount = (int)(xpValue * Mathf.Pow((playerLevel + 1), 1.2f));

                    if (amount % 5 != 0)
                    {
                        for (int i = 0; i < 100; i++)
                        {
                            amount += 1;
                            if (amount % 5 == 0)
                            {
                                i = 200;
                            }
                        }
                    }
                }

                // The chosen bubble becomes 50 coins whatever was rolled for it.
                if (currentIndex == superBubbleIndex)
                {
                    type = "Coin";
                    amount = 50;
                }

                //Activating the bubble after a set amount of time
                bubble.GetComponent<RewardBubbleScript>().ResetReward(type, amount);
                StartCoroutine(SpawnRewardBubbles(bubble.gameObject, startTime));
                // Each later bubble is scheduled after the previous one.
                startTime += UnityEngine.Random.Range(0.3f, 1.25f);
            }
        }
    }

    /// <summary>
    /// Shows the chest's collected totals.
    /// </summary>
    public void UpdateChestOpeningAmounts()
    {
        chestOpeningCollectedCoinsText.text = chestCollectedCoinsAmount + string.Empty;
        chestOpeningCollectedXpText.text = chestCollectecXpAmount + string.Empty;
    }

    public void PickedLastBubble()
    {
        youCollectedAnimator.SetInteger("State", 1);
    }

    /// <summary>
    /// Closes the chest only when it is open, the in-progress flag is clear and no bubble is still
    /// visible.
    /// </summary>
    public void FinishOpeningChest()
    {
        if (openChestAnimator.GetInteger("State") == 1 && !chestOpeningInProgress)
        {
            bool ableToFinish = true;
            foreach (Transform bubble in bubbleContentHolder.transform)
            {
                if (bubble.gameObject.activeInHierarchy)
                {
                    ableToFinish = false;
                }
            }

            if (ableToFinish)
            {
                exitChestScreenButton.SetActive(true);
                openChestAnimator.SetInteger("State", 0);

                AudioManager.instance.FinishChestOpening();
            }
        }
    }

    /// <summary>
    /// Shows one bubble after its delay and plays a plop.
    /// </summary>
    IEnumerator SpawnRewardBubbles(GameObject bubble, float time)
    {
        yield return new WaitForSeconds(time);
        bubble.SetActive(true);
        AudioManager.instance.PlayRandomPlop();
    }

    /// <summary>
    /// Spends 100 coins on a random skin: rare with 1 chance in 101, else common. Once more than
    /// five skins are owned, some unowned common pulls (20% to 30% by collection size) switch to an
    /// owned common, giving a duplicate. New skins are saved and flagged; duplicates pay 100
    /// experience, or 500 for rare, after GiftWait. Without enough coins, or with a gift still
    /// shown, the chest screen opens with a refusal sound.
    /// </summary>
    public void OpenGift()
    {
        int giftPrice = 100;
        // Animator state 0 means no gift is on screen, so a second gift cannot start over a
        // running reveal.
        if (currency >= giftPrice && giftOpeningAnimator.GetInteger("State") == 0)
        {
            string skinString = PlayerPrefs.GetString("SkinOwnage");
            alreadyOwnedCommonSkinIndexes = new List<int>();
            alreadyOwnedCommonSkinIndexes.Clear();
            // Owned commons are gathered before anything changes, so the swap below only picks
            // skins owned before this gift.
            foreach (Transform skinObjectTransform in skinSelectionContentHolder.transform)
            {
                int foundIndex = skinObjectTransform.GetSiblingIndex();

                if (skinString[foundIndex].ToString() == "b" && CollectionManager.instance.commonIndexes.Contains(skinObjectTransform.GetSiblingIndex()))
                {
                    alreadyOwnedCommonSkinIndexes.Add(foundIndex);
                }
            }

            // Spending goes through ModifyCurrency, so the label and save update at once.
            ModifyCurrency(-giftPrice);
            AudioManager.instance.PurchaseWithCoinsSound();
            AudioManager.instance.GifttOpeningSounds();

            giftOpeningAnimator.SetInteger("State", 1);
            ableToFinishGiftOpening = false;
            giftOpeningRareSkinHolder.SetActive(false);

            bool needToShow = false;
            int changeOrNot = UnityEngine.Random.Range(0, 101);

            int unlockedAmount = GetUnlockedAmount("Skin");
            int currentChance = 20;

            // Swap chance by owned count: 6 to 10 gives 20, 11 to 20 gives 22, 21 to 25 gives 25,
            // over 25 gives 30, compared with a 0 to 100 roll inclusive, so 20 means 21 chances in
            // 101. Five or fewer owned never swap.
            if(unlockedAmount > 5)
            {
                if(unlockedAmount > 10)
                {
                    currentChance = 22;
                }
                if (unlockedAmount > 20)
                {
                    currentChance = 25;
                }
                if (unlockedAmount > 25)
                {
                    currentChance = 30;
                }

                if(changeOrNot <= currentChance)
                {
                    needToShow = true;
                }
            }

            int normalOrMega = UnityEngine.Random.Range(0, 101);
            string skinPull = "Common";
            // Only a roll of exactly 100 gives a rare.
            if (normalOrMega >= 100)
            {
                skinPull = "Rare";
                giftOpeningRareSkinHolder.SetActive(true);
            }

            int skinIndex = UnityEngine.Random.Range(0, CollectionManager.totalAmountOfSkins);
            if (skinPull == "Common")
            {
                skinIndex = CollectionManager.instance.commonIndexes[UnityEngine.Random.Range(0, CollectionManager.instance.commonIndexes.Count)];

                if(needToShow)
                {
                    if (skinString[skinIndex].ToString() == "a")
                    {
                        // The swap needs at least one owned common; otherwise the unowned pull
                        // stands.
                        if (alreadyOwnedCommonSkinIndexes.Count > 0)
                        {
                            skinIndex = alreadyOwnedCommonSkinIndexes[UnityEngine.Random.Range(0, alreadyOwnedCommonSkinIndexes.Count)];
                            Debug.Log("Changed!");
                        }
                    }
                }
            }
            if (skinPull == "Rare")
            {
                skinIndex = CollectionManager.instance.rareIndexes[UnityEngine.Random.Range(0, CollectionManager.instance.rareIndexes.Count)];
            }

            // The new-skin check reads the save before the write below, so a pull is new only when
            // it was still 'a'.
            bool newSkin = false;
            if(PlayerPrefs.GetString("SkinOwnage")[skinIndex].ToString() == "a")
            {
                newSkin = true;
            }

            if (newSkin)
            {
                giftOpeningNewSkinHolder.SetActive(true);
                giftOpeningDuplicateSkinHolder.SetActive(false);
                giftOpeningDescriptionHolder.SetActive(true);
                newSkinsToNotify++;
                CollectionManager.instance.ActivateRequestedNewObject("Skin", skinIndex);
            }
            else
            {
                giftOpeningNewSkinHolder.SetActive(false);
                giftOpeningDuplicateSkinHolder.SetActive(true);
                giftOpeningDescriptionHolder.SetActive(false);
            }

            // Writing 'b' for a duplicate leaves the save as it was.
            WriteSaveString(false, "b", skinIndex, "SkinOwnage", skinSelectionContentHolder);

            //Leaderboards and achivements
            int finalSkins = 0;
            // The skin count is read after the write so leaderboards include this gift.
            finalSkins = GetUnlockedAmount("Skin");
            GooglePlayCrap.googlePlayInstance.HandleLeaderboards("Skins", finalSkins);
            GooglePlayCrap.googlePlayInstance.HandleAchievements("Skins", finalSkins);

            giftOpeningSkinImage.sprite = CollectionManager.instance.skinSprites[skinIndex];
            FixImageSize(giftOpeningSkinImage, 300, 300);
            giftOpeningSkinNameText.text = CollectionManager.instance.skinNames[skinIndex];
            giftOpeningSkinDescriptionText.text = CollectionManager.instance.skinDescriptions[skinIndex];
            giftOpeningSkinBackgroundImage.color = CollectionManager.instance.skinBackgroundColors[skinIndex];
            int xpReward = 100;
            if (skinPull == "Rare")
            {
                xpReward = 500;
            }
            giftOpeningDuplicateXpRewardText.text = "+" + xpReward + string.Empty;

            // The coroutine pays duplicates and unlocks the close tap after the reveal.
            StartCoroutine(GiftWait(newSkin, xpReward));
        }
        else
        {
            ShowChestScreen();

            //Play shit sound.
            AudioManager.instance.DoesntOwnSound();
        }
    }

    /// <summary>
    /// After 1.5 s, refreshes the notification balls, pays the duplicate experience and allows
    /// closing the gift.
    /// </summary>
    IEnumerator GiftWait(bool newSkin, int duplicateXp)
    {
        yield return new WaitForSeconds(1.5f);
        UpdateNotificationBalls();
        if (!newSkin)
        {
            ModifyExperience(duplicateXp);
        }

        ableToFinishGiftOpening = true;
    }

    /// <summary>
    /// Closes the reveal only after GiftWait has finished.
    /// </summary>
    public void FinishOpeningGift()
    {
        if (ableToFinishGiftOpening)
        {
            giftOpeningAnimator.SetInteger("State", 0);
            AudioManager.instance.FinishChestOpening();
        }
    }

    /// <summary>
    /// Opens the gift screen and hides its guide for good.
    /// </summary>
    public void OpenGiftScreen()
    {
        openGiftScreen.SetActive(true);
        extraGuideMenuOpenGift.SetActive(false);
    }

    /// <summary>
    /// On close, the skin tab and its count are rebuilt if it is showing, so a new skin appears.
    /// </summary>
    public void CloseGiftScreen()
    {
        openGiftScreen.SetActive(false);

        if (skinSelectionMasterHolder.activeInHierarchy)
        {
            CollectionManager.instance.UpdateSkinSelection();
            skinButtonAmountText.text = GetUnlockedAmount("Skin") + "/" + CollectionManager.instance.skinContentHolder.transform.childCount;
        }
    }

    /// <summary>
    /// Derives the level from experience, queues rewards for every level between the saved
    /// "PlayerLevel" and the new one, and updates the level text and bar. Example: table 0, 50,
    /// 115, 200 and 120 experience give playerLevel 2, "Level 03", "120/200" and a bar of (120 −
    /// 115) / (200 − 115) ≈ 0.06.
    /// </summary>
    public void UpdateExperienceBarsAndLevels()
    {
        int finalLevel = 0;
        string textEnd = string.Empty;

        // The table rises, so the last requirement met is the highest one and sets the level.
        foreach (int xpRequirement in levelRequirements)
        {
            if (experience >= xpRequirement)
            {
                finalLevel = levelRequirements.IndexOf(xpRequirement) + 1;
                playerLevel = finalLevel - 1;
            }
        }

        //Rewards for each level reached, also the ones skipped over at once
        int reachedLevel = playerLevel;
        // The static playerLevel doubles as the loop counter and is restored afterwards; each step
        // saves it, so no level is rewarded twice and levels crossed at once are each rewarded.
        for (playerLevel = PlayerPrefs.GetInt("PlayerLevel") + 1; playerLevel <= reachedLevel; playerLevel++)
        {
            PlayerPrefs.SetInt("PlayerLevel", playerLevel);
            string nStringtoAdd = "Level" + playerLevel.ToString();
            unlockedRewardsList.Add(nStringtoAdd);
            // Item unlocks are keyed by displayed level, playerLevel + 1.
            if (CollectionManager.instance.itemUnlockRequirements.Contains(playerLevel + 1))
            {
                string stringtoAdd = "Accessory" + CollectionManager.instance.itemUnlockRequirements.IndexOf(playerLevel + 1).ToString();
                unlockedRewardsList.Add(stringtoAdd);
                newItemsToNotify++;
                CollectionManager.instance.ActivateRequestedNewObject("Item", CollectionManager.instance.itemUnlockRequirements.IndexOf(playerLevel + 1));
            }

            // Heart and slot rewards are queued only when that tier was not bought.
            if (playerLevel + 1 == heart2levelRequirement && !PlayerPrefs.HasKey("HasPurchasedHeart2"))
            {
                unlockedRewardsList.Add("Heart2");
            }
            if (playerLevel + 1 == heart3levelRequirement && !PlayerPrefs.HasKey("HasPurchasedHeart3"))
            {
                unlockedRewardsList.Add("Heart3");
            }
            if (playerLevel + 1 == heart4levelRequirement && !PlayerPrefs.HasKey("HasPurchasedHeart4"))
            {
                unlockedRewardsList.Add("Heart4");
            }
            if (playerLevel + 1 == heart5levelRequirement && !PlayerPrefs.HasKey("HasPurchasedHeart5"))
            {
                unlockedRewardsList.Add("Heart5");
            }
            if (playerLevel + 1 == itemSlot2levelRequirement && !PlayerPrefs.HasKey("HasPurchasedItemSlot2"))
            {
                unlockedRewardsList.Add("ItemSlot2");
                // Reaching the second slot also shows the new-slot guides once.
                ActivateExtraGuide("MenuNewItemSlot");
            }
            if (playerLevel + 1 == itemSlot3levelRequirement && !PlayerPrefs.HasKey("HasPurchasedItemSlot3"))
            {
                unlockedRewardsList.Add("ItemSlot3");
            }
            if (playerLevel + 1 == itemSlot4levelRequirement && !PlayerPrefs.HasKey("HasPurchasedItemSlot4"))
            {
                unlockedRewardsList.Add("ItemSlot4");
            }
        }
        playerLevel = reachedLevel;

        // Single digits get a leading zero, so level 3 reads "03".
        if (finalLevel < 10)
        {
            textEnd = "0";
        }
        textEnd += finalLevel.ToString();
        playerLevelText.text = Translator.instance.Level() + " " + textEnd;

        // The bar spans from the current level's start to the next level's requirement.
        experienceAmount.text = experience + "/" + levelRequirements[finalLevel];
        experienceBar.rectTransform.localScale = new Vector2(((float)experience - levelRequirements[finalLevel-1]) / ((float)levelRequirements[finalLevel] - levelRequirements[finalLevel-1]), 1f);
    }

    /// <summary>
    /// Top-bar badges show the experience multiplier (e.g. "6x") and the coin multiplier (2x with
    /// the piggy bank), or nothing at 1; the experience icon spins when its text changes.
    /// </summary>
    public void UpdateCoinAndExperienceMultipliers()
    {
        float coinMultiplier = 1f;
        float xpMultiplier = GetCurrentExperienceBonus();
        if (PlayerPrefs.GetInt("HasPurchasedPiggyBank") == 1)
        {
            coinMultiplier += 1f;
        }

        string oldXpText = topBarXpMultiplierText.text;
        if(xpMultiplier > 1)
        {
            topBarXpIconImage.sprite = multipliedXpIconSprite;
            topBarXpMultiplierText.text = xpMultiplier + "x";
        }
        else
        {
            topBarXpIconImage.sprite = normalXpIconSprite;
            topBarXpMultiplierText.text = string.Empty;
        }

        // Comparing with the old text keeps the spin from replaying when nothing changed.
        if(oldXpText != topBarXpMultiplierText.text)
        {
            topBarXpIconImage.GetComponent<Animator>().SetTrigger("Spin");
        }

        if(coinMultiplier > 1)
        {
            topBarCoinIconImage.sprite = multipliedCoinIconSprite;
            topBarCoinMultiplierText.text = coinMultiplier + "x";
        }
        else
        {
            topBarCoinIconImage.sprite = normalCoinIconSprite;
            topBarCoinMultiplierText.text = string.Empty;
        }
    }

    /// <summary>
    /// Toggles the extra menu buttons between animator states 0 and 1.
    /// </summary>
    public void ClickMoreButtons()
    {
        if(moreButtonsAnimator.GetInteger("State") == 0)
        {
            moreButtonsAnimator.SetInteger("State", 1);
        }
        else
        {
            moreButtonsAnimator.SetInteger("State", 0);
        }
    }

    /// <summary>
    /// Shows one indicator for the highest heart count reached without a gap: a tier counts only
    /// when every lower tier is unlocked by level or purchase.
    /// </summary>
    public void UpdateMenuHearts()
    {
        menuHearts1.SetActive(false);
        menuHearts2.SetActive(false);
        menuHearts3.SetActive(false);
        menuHearts4.SetActive(false);
        menuHearts5.SetActive(false);

        if (playerLevel + 1 >= heart2levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart2") == 1)
        {
            if (playerLevel + 1 >= heart3levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart3") == 1)
            {
                if (playerLevel + 1 >= heart4levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart4") == 1)
                {
                    if (playerLevel + 1 >= heart5levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart5") == 1)
                    {
                        menuHearts5.SetActive(true);
                    }
                    else
                    {
                        menuHearts4.SetActive(true);
                    }
                }
                else
                {
                    menuHearts3.SetActive(true);
                }
            }
            else
            {
                menuHearts2.SetActive(true);
            }
        }
        else
        {
            menuHearts1.SetActive(true);
        }
    }

    /// <summary>
    /// Counts 'b' entries in SkinOwnage for "Skin", item requirements at or below the displayed
    /// level for "Item", and theme requirements at or below the saved high score for "Theme"; other
    /// types give 0.
    /// </summary>
    public int GetUnlockedAmount(string type)
    {
        int amount = 0;

        if(type == "Skin")
        {
            string skinString = PlayerPrefs.GetString("SkinOwnage");

            foreach (Transform skinObjectTransform in skinSelectionContentHolder.transform)
            {
                if (skinString[skinObjectTransform.GetSiblingIndex()].ToString() == "b")
                {
                    amount++;
                }
            }
        }

        if(type == "Item")
        {
            foreach (int r in CollectionManager.instance.itemUnlockRequirements)
            {
                if (playerLevel + 1 >= r)
                {
                    amount++;
                }
            }
        }

        if(type == "Theme")
        {
            int hiscore = PlayerPrefs.GetInt(DataManager.RSh);

            foreach (int r in EnvironmentManager.instance.themeLevelRequirements)
            {
                if(hiscore >= r)
                {
                    amount++;
                }
            }
        }

        return amount;
    }

    /// <summary>
    /// Item-slot indicator, chosen with the same gap-free nesting as the hearts.
    /// </summary>
    public void UpdateMenuItemSlots()
    {
        menuItemslots1.SetActive(false);
        menuItemslots2.SetActive(false);
        menuItemslots3.SetActive(false);
        menuItemslots4.SetActive(false);

        if (playerLevel + 1 >= itemSlot2levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot2") == 1)
        {
            if (playerLevel + 1 >= itemSlot3levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot3") == 1)
            {
                if (playerLevel + 1 >= itemSlot4levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot4") == 1)
                {
                    menuItemslots4.SetActive(true);
                }
                else
                {
                    menuItemslots3.SetActive(true);
                }
            }
            else
            {
                menuItemslots2.SetActive(true);
            }
        }
        else
        {
            menuItemslots1.SetActive(true);
        }
    }

    /// <summary>
    /// Switches the menu to the skin tab and refreshes hearts and skins; with spawn true it scrolls
    /// so the selected index over the skin count (e.g. 6 / 30 = 0.2) sets the position and
    /// highlights that skin.
    /// </summary>
    public void OpenSkinSelection(bool spawn)
    {
        // Only one of the three tab counters is raised at a time.
        skinButtonAmountAnimator.SetInteger("State", 1);
        itemButtonAmountAnimator.SetInteger("State", 0);
        themeButtonAmountAnimotor.SetInteger("State", 0);

        skinSelectionMasterHolder.SetActive(true);
        itemSelectionMasterHolder.SetActive(false);
        backgroundSelectionMasterHolder.SetActive(false);
        iapStoreSelectionMasterHolder.SetActive(false);
        settingsMasterHolder.SetActive(false);

        skinSelectionSelectedHalo.SetActive(true);
        itemSelectionSelectedHalo.SetActive(false);
        iapStoreSelectionSelectedHalo.SetActive(false);
        themeSelectionSelectedHalo.SetActive(false);
        settingsSelectedHalo.SetActive(false);

        bottomButtonsSkins.SetActive(true);
        bottomButtonsItems.SetActive(false);
        bottomButtonsThemes.SetActive(false);
        bottomButtonsIapStore.SetActive(false);
        bottomButtonsSettings.SetActive(false);

        UpdateMenuHearts();

        CollectionManager.instance.UpdateSkinSelection();

        if (spawn)
        {
            CollectionManager.instance.skinScrollRect.horizontalNormalizedPosition = (float)CollectionManager.selectedSkinIndex / CollectionManager.instance.skinContentHolder.transform.childCount;
            CollectionManager.highlightedSkinIndex = CollectionManager.selectedSkinIndex;
        }
        CollectionManager.instance.HighlightSelectedSkin(spawn);

        skinButtonAmountText.text = GetUnlockedAmount("Skin") + "/" + CollectionManager.instance.skinContentHolder.transform.childCount;
    }

    /// <summary>
    /// Switches to the item tab, refreshes slots and items, shows the item guide once the first
    /// item is unlocked and hides the new-slot guide.
    /// </summary>
    public void OpenItemSelection()
    {
        skinButtonAmountAnimator.SetInteger("State", 0);
        itemButtonAmountAnimator.SetInteger("State", 1);
        themeButtonAmountAnimotor.SetInteger("State", 0);

        skinSelectionMasterHolder.SetActive(false);
        itemSelectionMasterHolder.SetActive(true);
        backgroundSelectionMasterHolder.SetActive(false);
        iapStoreSelectionMasterHolder.SetActive(false);
        settingsMasterHolder.SetActive(false);

        skinSelectionSelectedHalo.SetActive(false);
        itemSelectionSelectedHalo.SetActive(true);
        iapStoreSelectionSelectedHalo.SetActive(false);
        themeSelectionSelectedHalo.SetActive(false);
        settingsSelectedHalo.SetActive(false);

        bottomButtonsSkins.SetActive(false);
        bottomButtonsItems.SetActive(true);
        bottomButtonsThemes.SetActive(false);
        bottomButtonsIapStore.SetActive(false);
        bottomButtonsSettings.SetActive(false);

        UpdateMenuItemSlots();

        CollectionManager.instance.UpdateItemSelection();

        CollectionManager.instance.HighlightSelectedItem();

        itemButtonAmountText.text = GetUnlockedAmount("Item") + "/" + CollectionManager.instance.itemContentHolder.transform.childCount;

        //Handling hintscreens
        if(playerLevel + 1 >= CollectionManager.instance.itemUnlockRequirements[0])
        {
            // The first requirement in the list decides when the item guide can appear.
            instance.ActivateExtraGuide("UseItem");
        }

        extraGuideMenuNewItemSlot.SetActive(false);
    }

    /// <summary>
    /// Switches to the theme tab; only the first opening in a session scrolls to the selected
    /// theme.
    /// </summary>
    public void OpenThemeSelection()
    {
        skinButtonAmountAnimator.SetInteger("State", 0);
        itemButtonAmountAnimator.SetInteger("State", 0);
        themeButtonAmountAnimotor.SetInteger("State", 1);

        skinSelectionMasterHolder.SetActive(false);
        itemSelectionMasterHolder.SetActive(false);
        backgroundSelectionMasterHolder.SetActive(true);
        iapStoreSelectionMasterHolder.SetActive(false);
        settingsMasterHolder.SetActive(false);

        skinSelectionSelectedHalo.SetActive(false);
        itemSelectionSelectedHalo.SetActive(false);
        iapStoreSelectionSelectedHalo.SetActive(false);
        themeSelectionSelectedHalo.SetActive(true);
        settingsSelectedHalo.SetActive(false);

        bottomButtonsSkins.SetActive(false);
        bottomButtonsItems.SetActive(false);
        bottomButtonsThemes.SetActive(true);
        bottomButtonsIapStore.SetActive(false);
        bottomButtonsSettings.SetActive(false);

        CollectionManager.instance.UpdateThemeSelection();

        if(firstTimeOpeningThemeThisSession)
        {
            //Opening the moving mant (no jump)
            firstTimeOpeningThemeThisSession = false;
            // Scroll position is the selected index over the theme count.
            CollectionManager.instance.themeScrollRect.horizontalNormalizedPosition = (float)EnvironmentManager.selectedThemeInt / CollectionManager.instance.themeContentHolder.transform.childCount;
            CollectionManager.highlightedThemeIndex = EnvironmentManager.selectedThemeInt;
            CollectionManager.instance.HighlightSelectedTheme(true);
        }
        else
        {
            CollectionManager.instance.HighlightSelectedTheme(false);
        }

        themeButtonAmountText.text = GetUnlockedAmount("Theme") + "/" + EnvironmentManager.instance.themeContentHolder.transform.childCount;
    }

    /// <summary>
    /// Switches to the store tab and refreshes and highlights its entries.
    /// </summary>
    public void OpenIapStoreSelection()
    {
        skinSelectionMasterHolder.SetActive(false);
        itemSelectionMasterHolder.SetActive(false);
        backgroundSelectionMasterHolder.SetActive(false);
        iapStoreSelectionMasterHolder.SetActive(true);
        settingsMasterHolder.SetActive(false);

        skinSelectionSelectedHalo.SetActive(false);
        itemSelectionSelectedHalo.SetActive(false);
        iapStoreSelectionSelectedHalo.SetActive(true);
        themeSelectionSelectedHalo.SetActive(false);
        settingsSelectedHalo.SetActive(false);

        bottomButtonsSkins.SetActive(false);
        bottomButtonsItems.SetActive(false);
        bottomButtonsThemes.SetActive(false);
        bottomButtonsIapStore.SetActive(true);
        bottomButtonsSettings.SetActive(false);

        CollectionManager.instance.UpdateIapStoreSelection();
        CollectionManager.instance.HighlightSelectedIapItem();
    }

    /// <summary>
    /// Shows the buy dialog for the lowest locked heart or item slot, or for the piggy bank or
    /// double-XP purchase, with title, description, unlock level and price. When every tier is
    /// already unlocked the dialog opens with its previous texts and no icon.
    /// </summary>
    public void OpenPurchaseScreen(string type)
    {
        //Setting the variables
        purchaseScreenUnlockAtLevelHolder.SetActive(true);
        // All icons are hidden first so only the chosen one shows.
        purchaseScreenHeart2.SetActive(false);
        purchaseScreenHeart3.SetActive(false);
        purchaseScreenHeart4.SetActive(false);
        purchaseScreenHeart5.SetActive(false);
        purchaseScreenItemSlot2.SetActive(false);
        purchaseScreenItemSlot3.SetActive(false);
        purchaseScreenItemSlot4.SetActive(false);
        purchaseScreenDoubleXpIap.SetActive(false);
        purchaseScreenPiggyBank.SetActive(false);

        //Actually showing the purchasescreen and choosing the logic based on the type of it

        purchaseScreen.SetActive(true);

        if (type == "HeartSlot")
        {
            currentItemSelectedForIapPurchase = "HeartSlot";
            // Same gap-free nesting as the menu hearts: the first tier not unlocked by level or
            // purchase is offered.
            if (playerLevel + 1 >= heart2levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart2") == 1)
            {
                if (playerLevel + 1 >= heart3levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart3") == 1)
                {
                    if (playerLevel + 1 >= heart4levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart4") == 1)
                    {
                        if (playerLevel + 1 >= heart5levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart5") == 1)
                        {
                        }
                        else
                        {
                            //fifth
                            purchaseScreenHeart5.SetActive(true);
                            purchaseScreenTitleText.text = Translator.instance.FiftHeart();
                            purchaseScreenDescriptionText.text = Translator.instance.StartEachRunWithFiveLives();
                            purchaseScreenLevelUnlockText.text = heart5levelRequirement + string.Empty;
                            // Prices of 0.01 or less read "N/A".
                            if (iapPriceHeart5 > 0.01f)
                            {
                                purchaseScreenPriceText.text = iapPriceHeart5 + string.Empty;
                            }
                            else
                            {
                                purchaseScreenPriceText.text = "N/A";
                            }
                        }
                    }
                    else
                    {
                        //fourth
                        purchaseScreenHeart4.SetActive(true);
                        purchaseScreenTitleText.text = Translator.instance.FourthHeart();
                        purchaseScreenDescriptionText.text = Translator.instance.StartEachRunWithFourLives();
                        purchaseScreenLevelUnlockText.text = heart4levelRequirement + string.Empty;
                        if (iapPriceHeart4 > 0.01f)
                        {
                            purchaseScreenPriceText.text = iapPriceHeart4 + string.Empty;
                        }
                        else
                        {
                            purchaseScreenPriceText.text = "N/A";
                        }
                    }
                }
                else
                {
                    //third
                    purchaseScreenHeart3.SetActive(true);
                    purchaseScreenTitleText.text = Translator.instance.ThirdHeart();
                    purchaseScreenDescriptionText.text = Translator.instance.StartEachRunWithThreeLives();
                    purchaseScreenLevelUnlockText.text = heart3levelRequirement + string.Empty;
                    if (iapPriceHeart3 > 0.01f)
                    {
                        purchaseScreenPriceText.text = iapPriceHeart3 + string.Empty;
                    }
                    else
                    {
                        purchaseScreenPriceText.text = "N/A";
                    }
                }
            }
            else
            {
                //second

                purchaseScreenTitleText.text = Translator.instance.SecondHeart();
                purchaseScreenDescriptionText.text = Translator.instance.StartEachRunWithTwoLives();
                purchaseScreenLevelUnlockText.text = heart2levelRequirement + string.Empty;
                purchaseScreenHeart2.SetActive(true);
                if (iapPriceHeart2 > 0.01f)
                {
                    purchaseScreenPriceText.text = iapPriceHeart2 + string.Empty;
                }
                else
                {
                    purchaseScreenPriceText.text = "N/A";
                }
            }
        }
        else if (type == "ItemSlot")
        {
            // Item slots follow the same pattern with their own prices.
            currentItemSelectedForIapPurchase = "ItemSlot";

            if (playerLevel + 1 >= itemSlot2levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot2") == 1)
            {
                if (playerLevel + 1 >= itemSlot3levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot3") == 1)
                {
                    if (playerLevel + 1 >= itemSlot4levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot4") == 1)
                    {
                    }
                    else
                    {
                        //fourth
                        purchaseScreenTitleText.text = Translator.instance.FourthItem();
                        purchaseScreenDescriptionText.text = Translator.instance.EquipFourItems();
                        purchaseScreenLevelUnlockText.text = itemSlot4levelRequirement + string.Empty;
                        purchaseScreenItemSlot4.SetActive(true);
                        if (iapPriceItemSlot4 > 0.01f)
                        {
                            purchaseScreenPriceText.text = iapPriceItemSlot4 + string.Empty;
                        }
                        else
                        {
                            purchaseScreenPriceText.text = "N/A";
                        }
                    }
                }
                else
                {
                    purchaseScreenTitleText.text = Translator.instance.ThirdItem();
                    purchaseScreenDescriptionText.text = Translator.instance.EquipThreeItems();
                    purchaseScreenLevelUnlockText.text = itemSlot3levelRequirement + string.Empty;
                    purchaseScreenItemSlot3.SetActive(true);
                    if (iapPriceItemSlot3 > 0.01f)
                    {
                        purchaseScreenPriceText.text = iapPriceItemSlot3 + string.Empty;
                    }
                    else
                    {
                        purchaseScreenPriceText.text = "N/A";
                    }
                }
            }
            else
            {
                //second

                purchaseScreenTitleText.text = Translator.instance.SecondItem();
                purchaseScreenDescriptionText.text = Translator.instance.EquipTwoItems();
                purchaseScreenLevelUnlockText.text = itemSlot2levelRequirement + string.Empty;
                purchaseScreenItemSlot2.SetActive(true);
                if (iapPriceItemSlot2 > 0.01f)
                {
                    purchaseScreenPriceText.text = iapPriceItemSlot2 + string.Empty;
                }
                else
                {
                    purchaseScreenPriceText.text = "N/A";
                }
            }
        }
        else if (type == "PiggyBank")
        {
            currentItemSelectedForIapPurchase = "PiggyBank";

            purchaseScreenTitleText.text = Translator.instance.PiggyBank();
            purchaseScreenDescriptionText.text = Translator.instance.EarnDoubleCoins();
            // The piggy bank and double-XP purchase have no unlock level, so that row is hidden.
            purchaseScreenUnlockAtLevelHolder.SetActive(false);

            purchaseScreenPiggyBank.SetActive(true);

            if (iapPricePiggyBank > 0.01f)
            {
                purchaseScreenPriceText.text = iapPricePiggyBank + string.Empty;
            }
            else
            {
                purchaseScreenPriceText.text = "N/A";
            }
        }
        else if (type == "DoubleXpIap")
        {
            currentItemSelectedForIapPurchase = "DoubleXpIap";

            purchaseScreenTitleText.text = Translator.instance.DoubleXpIap();
            purchaseScreenDescriptionText.text = Translator.instance.EarnDoubleXp();
            purchaseScreenUnlockAtLevelHolder.SetActive(false);

            purchaseScreenDoubleXpIap.SetActive(true);

            if (iapPriceTubersGuide > 0.01f)
            {
                purchaseScreenPriceText.text = iapPriceTubersGuide + string.Empty;
            }
            else
            {
                purchaseScreenPriceText.text = "N/A";
            }
        }
    }

    public void ClosePurchaseScreen()
    {
        purchaseScreen.SetActive(false);
    }

    /// <summary>
    /// Opens the reward screen when rewards are queued, remembering the queue length for the dots.
    /// </summary>
    public void ShowRewardScreen()
    {
        if (unlockedRewardsList.Count > 0)
        {
            originalRewardCount = unlockedRewardsList.Count;
            currentRewardNumber = -1;
            rewardScreen.SetActive(true);

            AudioManager.instance.RestoreAfterGamePitch();

            UpdateRewardScreen();
        }
    }

    /// <summary>
    /// Draws the reward at the front of the queue: the kind comes from the key's text and the index
    /// from its trailing digits. Level rewards pay their coins at the moment they are drawn.
    /// </summary>
    public void UpdateRewardScreen()
    {
        rewardScreenLevelUpHolder.SetActive(false);
        rewardScreenThemeHolder.SetActive(false);
        rewardScreenItemUnlock.SetActive(false);
        rewardScreenAbilityUnlock.SetActive(false);
        rewardScreenAbilityHeart2.SetActive(false);
        rewardScreenAbilityHeart3.SetActive(false);
        rewardScreenAbilityHeart4.SetActive(false);
        rewardScreenAbilityHeart5.SetActive(false);
        rewardScreenAbilityItemSlot2.SetActive(false);
        rewardScreenAbilityItemSlot3.SetActive(false);
        rewardScreenAbilityItemSlot4.SetActive(false);

        //Updating the diots
        currentRewardNumber++;
        // Dots up to the original count are shown and the one for the current position is
        // highlighted.
        foreach (Transform dot in rewardScreenDotHolder.transform)
        {
            int dotInt = dot.GetSiblingIndex();
            dot.GetComponent<Image>().color = unselectedDot;
            if(dotInt == currentRewardNumber)
            {
                dot.GetComponent<Image>().color = selectedDot;
            }

            if (dotInt < originalRewardCount)
            {
                dot.gameObject.SetActive(true);
            }
            else
            {
                dot.gameObject.SetActive(false);
            }
        }

        string rewardString = unlockedRewardsList[0];

        if (rewardString.Contains("Theme"))
        {
            //Theme unlock text
            rewardScreenBackgroundColor.color = rewardScreenThemeUnlockColor;

            rewardScreenThemeHolder.SetActive(true);
            string entryEnd = string.Empty;
            // "Theme" is five letters, so "Theme3" keeps its index at position 5 and "Theme12" at
            // 5 and 6; only one- or two-digit indices parse.
            if (rewardString.Length == 6)
            {
                entryEnd = rewardString[5].ToString();
            }
            if (rewardString.Length == 7)
            {
                entryEnd = rewardString[5].ToString();
                entryEnd += rewardString[6].ToString();
            }
            int entryEndInt = 0;
            int.TryParse(entryEnd, out entryEndInt);

            if (Translator.languageNumber == 1)
            {
                rewardScreenThemeName.text = EnvironmentManager.instance.themeNamesEnglish[entryEndInt];
            }
            if (Translator.languageNumber == 2)
            {
                rewardScreenThemeName.text = EnvironmentManager.instance.themeNames[entryEndInt];
            }

            rewardScreenThemePreviewImage.sprite = EnvironmentManager.instance.themePreviews[entryEndInt];
            rewardScreenThemeUnlockReason.text = Translator.instance.ReachedAscoreOf() + EnvironmentManager.instance.themeLevelRequirements[entryEndInt];

            rewardScreenLootGreenDiamond.SetActive(false);
            rewardScreenLootPurpleDiamond.SetActive(false);
            rewardScreenLootWhiteDiamond.SetActive(false);
            rewardScreenLootBronzeCoin.SetActive(false);
            rewardScreenLootSilverCoin.SetActive(false);
            rewardScreenLootGoldCoin.SetActive(false);

            // Loot icons appear for every kind whose threshold index this theme reaches.
            if(entryEndInt >= EnvironmentManager.greenXpDiamondThemeIndexRequirement)
            {
                rewardScreenLootGreenDiamond.SetActive(true);
            }
            if (entryEndInt >= EnvironmentManager.purpleXpDiamondThemeIndexRequirement)
            {
                rewardScreenLootPurpleDiamond.SetActive(true);
            }
            if (entryEndInt >= EnvironmentManager.whiteXpDiamondThemeIndexRequirement)
            {
                rewardScreenLootWhiteDiamond.SetActive(true);
            }
            if (entryEndInt >= EnvironmentManager.bronzeCoinThemeIndexRequirement)
            {
                rewardScreenLootBronzeCoin.SetActive(true);
            }
            if (entryEndInt >= EnvironmentManager.silverCoinThemeIndexRequirement)
            {
                rewardScreenLootSilverCoin.SetActive(true);
            }
            if (entryEndInt >= EnvironmentManager.goldCoinThemeIndexRequirement)
            {
                rewardScreenLootGoldCoin.SetActive(true);
            }
        }
        if (rewardString.Contains("Level"))
        {
            //Level text
            rewardScreenBackgroundColor.color = rewardScreenLevelUpColor;

            rewardScreenLevelUpHolder.SetActive(true);
            string entryEnd = string.Empty;
            if (rewardString.Length == 6)
            {
                entryEnd = rewardString[5].ToString();
            }
            if (rewardString.Length == 7)
            {
                entryEnd = rewardString[5].ToString();
                entryEnd += rewardString[6].ToString();
            }
            int entryEndInt = 0;
            // Level keys hold zero-based levels, so "Level2" shows LEVEL 3 and pays 3 × 5 = 15
            // coins.
            int.TryParse(entryEnd, out entryEndInt);
            entryEndInt += 1;
            rewardScreenLevelUpLevelText.text = "LEVEL " + entryEndInt;
            rewardScreenLevelUpLevelText2.text = entryEndInt + string.Empty;
            rewardScreenLevelUpCoinRewardText.text = (entryEndInt * 5) + string.Empty;
            ModifyCurrency(entryEndInt * 5);
        }
        if (rewardString.Contains("Accessory"))
        {
            //Accessory unlock text
            rewardScreenBackgroundColor.color = rewardScreenItemUnlockColor;

            rewardScreenItemUnlock.SetActive(true);
            string entryEnd = string.Empty;
            // "Accessory" is nine letters, so the index digits start at position 9.
            if (rewardString.Length == 10)
            {
                entryEnd = rewardString[9].ToString();
            }
            if (rewardString.Length == 11)
            {
                entryEnd = rewardString[9].ToString();
                entryEnd += rewardString[10].ToString();
            }
            int entryEndInt = 0;
            int.TryParse(entryEnd, out entryEndInt);

            rewardScreenItemUnlockItemImage.sprite = CollectionManager.instance.itemSprites[entryEndInt];
            FixImageSize(rewardScreenItemUnlockItemImage, 300, 300);

            if (Translator.languageNumber == 1)
            {
                rewardScreenItemUnlockItemNameText.text = CollectionManager.instance.itemNamesEnglish[entryEndInt];
            }
            if (Translator.languageNumber == 2)
            {
                rewardScreenItemUnlockItemNameText.text = CollectionManager.instance.itemNames[entryEndInt];
            }
            if (Translator.languageNumber == 1)
            {
                rewardScreenItemUnlockItemDescriptionText.text = CollectionManager.instance.itemDescriptionsEnglish[entryEndInt];
            }
            if (Translator.languageNumber == 2)
            {
                rewardScreenItemUnlockItemDescriptionText.text = CollectionManager.instance.itemDescriptions[entryEndInt];
            }
            rewardScreenItemUnlockItemUnlockReasonText.text = Translator.instance.ReachedLevel() + CollectionManager.instance.itemUnlockRequirements[entryEndInt];
        }
        if (rewardString == "Heart2")
        {
            //Heart 2 text
            rewardScreenBackgroundColor.color = rewardScreenHeartUnlockColor;

            rewardScreenAbilityUnlock.SetActive(true);
            rewardScreenAbilityHeart2.SetActive(true);
            rewardScreenAbilityUnlockReasonText.text = Translator.instance.ReachedLevel() + heart2levelRequirement;

            rewardScreenAbilityNameText.text = Translator.instance.SecondHeart();
            rewardScreenAbilityDescriptionText.text = Translator.instance.GetTwoLivesForEachRun();
        }
        if (rewardString == "Heart3")
        {
            //Heart 3 text
            rewardScreenBackgroundColor.color = rewardScreenHeartUnlockColor;

            rewardScreenAbilityUnlock.SetActive(true);
            rewardScreenAbilityHeart3.SetActive(true);
            rewardScreenAbilityUnlockReasonText.text = Translator.instance.ReachedLevel() + heart3levelRequirement;

            rewardScreenAbilityNameText.text = Translator.instance.ThirdHeart();
            rewardScreenAbilityDescriptionText.text = Translator.instance.GetThreeLivesForEachRun();
        }
        if (rewardString == "Heart4")
        {
            //Heart 4 text
            rewardScreenBackgroundColor.color = rewardScreenHeartUnlockColor;

            rewardScreenAbilityUnlock.SetActive(true);
            rewardScreenAbilityHeart4.SetActive(true);
            rewardScreenAbilityUnlockReasonText.text = Translator.instance.ReachedLevel() + heart4levelRequirement;

            rewardScreenAbilityNameText.text = Translator.instance.FourthHeart();
            rewardScreenAbilityDescriptionText.text = Translator.instance.GetFourLivesForEachRun();
        }
        if (rewardString == "Heart5")
        {
            //Heart 5 text
            rewardScreenBackgroundColor.color = rewardScreenHeartUnlockColor;

            rewardScreenAbilityUnlock.SetActive(true);
            rewardScreenAbilityHeart5.SetActive(true);
            rewardScreenAbilityUnlockReasonText.text = Translator.instance.ReachedLevel() + heart5levelRequirement;

            rewardScreenAbilityNameText.text = Translator.instance.FiftHeart();
            rewardScreenAbilityDescriptionText.text = Translator.instance.GetFiveLivesForEachRun();
        }
        if (rewardString == "ItemSlot2")
        {
            //ItemSlot2 text
            rewardScreenBackgroundColor.color = rewardScreenItemSlotUnlockColor;

            rewardScreenAbilityUnlock.SetActive(true);
            rewardScreenAbilityItemSlot2.SetActive(true);
            rewardScreenAbilityUnlockReasonText.text = Translator.instance.ReachedLevel() + itemSlot2levelRequirement;

            rewardScreenAbilityNameText.text = Translator.instance.SecondItem();
            rewardScreenAbilityDescriptionText.text = Translator.instance.EquipTwoItems();
        }
        if (rewardString == "ItemSlot3")
        {
            //ItemSlot3 text
            rewardScreenBackgroundColor.color = rewardScreenItemSlotUnlockColor;

            rewardScreenAbilityUnlock.SetActive(true);
            rewardScreenAbilityItemSlot3.SetActive(true);
            rewardScreenAbilityUnlockReasonText.text = Translator.instance.ReachedLevel() + itemSlot3levelRequirement;

            rewardScreenAbilityNameText.text = Translator.instance.ThirdItem();
            rewardScreenAbilityDescriptionText.text = Translator.instance.EquipThreeItems();
        }
        if (rewardString == "ItemSlot4")
        {
            //ItemSlot4 text
            rewardScreenBackgroundColor.color = rewardScreenItemSlotUnlockColor;

            rewardScreenAbilityUnlock.SetActive(true);
            rewardScreenAbilityItemSlot4.SetActive(true);
            rewardScreenAbilityUnlockReasonText.text = Translator.instance.ReachedLevel() + itemSlot4levelRequirement;

            rewardScreenAbilityNameText.text = Translator.instance.FourthItem();
            rewardScreenAbilityDescriptionText.text = Translator.instance.EquipFourItems();
        }

        AudioManager.instance.RewardScreenAudio();

        // The X button shows on the last reward, Next otherwise.
        if (unlockedRewardsList.Count == 1)
        {
            rewardScreenExitButtonX.SetActive(true);
            rewardScreenExitButtonNext.SetActive(false);
        }
        else
        {
            rewardScreenExitButtonX.SetActive(false);
            rewardScreenExitButtonNext.SetActive(true);
        }
    }

    /// <summary>
    /// Drops the shown reward and draws the next; after the last one it closes the screen, shows
    /// any pending chest popup, and from the fourth played game asks once for a rating.
    /// </summary>
    public void ShowNextReward()
    {
        unlockedRewardsList.RemoveAt(0);
        if (unlockedRewardsList.Count > 0)
        {
            UpdateRewardScreen();
        }
        else
        {
            rewardScreen.SetActive(false);
            if(notifyFreeChestAfterGame)
            {
                notifyFreeChestAfterGame = false;
                ShowPopUpMessage("FREE CHEST AVAILABLE!");
            }

            if(PlayerPrefs.GetInt("StatGamesPlayed") >= 4)
            {
                TryToShowAskRate();
            }
        }
    }

    /// <summary>
    /// Sets the image to its texture's pixel size, then scales it to fit within maxWidth ×
    /// maxHeight keeping its aspect. Both first checks use the original size, so the height pass
    /// wins when both apply. Example: 400 × 900 in 300 × 300 gives 300 × 675, then 133.3 × 300,
    /// which the final checks keep.
    /// </summary>
    public void FixImageSize(Image entryImage, int maxWidth, int maxHeight)
    {
        entryImage.rectTransform.sizeDelta = new Vector2(entryImage.sprite.texture.width, entryImage.sprite.texture.height);
        float width = entryImage.rectTransform.sizeDelta.x;
        float height = entryImage.rectTransform.sizeDelta.y;

        //Fixing images that are too wide or tall
        if (width >= maxWidth)
        {
            float shrinkageCoefficient = width / maxWidth;
            entryImage.rectTransform.sizeDelta = new Vector2(maxWidth, height / shrinkageCoefficient);
        }
        if (height >= maxHeight)
        {
            float shrinkageCoefficient = height / maxHeight;
            entryImage.rectTransform.sizeDelta = new Vector2(width / shrinkageCoefficient, maxHeight);
        }

        //Final check
        float width2 = entryImage.rectTransform.sizeDelta.x;
        // Final checks use the current size, so whatever the first passes left is brought within
        // both limits.
        if (width2 > maxWidth)
        {
            float shrinkageCoefficient = width2 / maxWidth;
            entryImage.rectTransform.sizeDelta = new Vector2(maxWidth, entryImage.rectTransform.sizeDelta.y / shrinkageCoefficient);
        }
        float height2 = entryImage.rectTransform.sizeDelta.y;
        if (height2 > maxHeight)
        {
            float shrinkageCoefficient = height2 / maxHeight;
            entryImage.rectTransform.sizeDelta = new Vector2(entryImage.rectTransform.sizeDelta.x / shrinkageCoefficient, maxHeight);
        }
    }

    /// <summary>
    /// Switches to the settings tab, resets the rose tap counters and sets the switches from saved
    /// state: animator state 1 for on, −2 for off.
    /// </summary>
    public void OpenSettings()
    {
        longRoseAmountEn = 0;
        longRoseAmountFin = 0;

        skinSelectionMasterHolder.SetActive(false);
        itemSelectionMasterHolder.SetActive(false);
        backgroundSelectionMasterHolder.SetActive(false);
        iapStoreSelectionMasterHolder.SetActive(false);
        settingsMasterHolder.SetActive(true);

        skinSelectionSelectedHalo.SetActive(false);
        itemSelectionSelectedHalo.SetActive(false);
        iapStoreSelectionSelectedHalo.SetActive(false);
        themeSelectionSelectedHalo.SetActive(false);
        settingsSelectedHalo.SetActive(true);

        bottomButtonsSkins.SetActive(false);
        bottomButtonsItems.SetActive(false);
        bottomButtonsThemes.SetActive(false);
        bottomButtonsIapStore.SetActive(false);
        bottomButtonsSettings.SetActive(true);

        if(Translator.languageNumber == 1)
        {
            Translator.languageNumber = 1;
            englishSwitch.GetComponent<Animator>().SetInteger("State", 1);
            finnishSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
        if (Translator.languageNumber == 2)
        {
            englishSwitch.GetComponent<Animator>().SetInteger("State", -2);
            finnishSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }

        if (PlayerPrefs.GetInt("AudioOn") == 1)
        {
            audioSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        else
        {
            audioSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }

        if (PlayerPrefs.GetInt("MusicOn") == 1)
        {
            musicSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        else
        {
            musicSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }

        if(GooglePlayCrap.googlePlayInstance.CheckIfConnected())
        {
            googlePlaySwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        else
        {
            googlePlaySwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
    }

    /// <summary>
    /// Starts a Google Play login, or says the player is already logged in.
    /// </summary>
    public void ClickGooglePlaySwitch()
    {
        if(GooglePlayCrap.googlePlayInstance.CheckIfConnected())
        {
            ShowPopUpMessage("ALREADY LOGGED IN");
        }
        else
        {
            GooglePlayCrap.googlePlayInstance.LogIn();
        }
    }

    /// <summary>
    /// Turns the Google Play switch on, for use after a login completes.
    /// </summary>
    public void SettingsGooglePlayLogged()
    {
        googlePlaySwitch.GetComponent<Animator>().SetInteger("State", 1);
    }

    /// <summary>
    /// Toggles sound, saves it, and sets the switch to 1 or −1.
    /// </summary>
    public void SwithcAudioOnOff()
    {
        if(PlayerPrefs.GetInt("AudioOn") == 1)
        {
            PlayerPrefs.SetInt("AudioOn", 0);
            AudioManager.instance.MuteAudio();
            audioSwitch.GetComponent<Animator>().SetInteger("State", -1);
        }
        else
        {
            PlayerPrefs.SetInt("AudioOn", 1);
            AudioManager.instance.UnmuteAudio();
            audioSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
    }

    /// <summary>
    /// Toggles music, saves it, shows a popup and sets the switch to 1 or −1.
    /// </summary>
    public void SwitchMusicOnoff()
    {
        if (PlayerPrefs.GetInt("MusicOn") == 1)
        {
            PlayerPrefs.SetInt("MusicOn", 0);
            ShowPopUpMessage("MUSIC TURNED OFF");
            AudioManager.instance.MuteMusic();
            musicSwitch.GetComponent<Animator>().SetInteger("State", -1);
        }
        else
        {
            PlayerPrefs.SetInt("MusicOn", 1);
            ShowPopUpMessage("MUSIC TURNED ON");
            AudioManager.instance.UnmuteMusic();
            musicSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
    }

    /// <summary>
    /// Sets language 1, saves it and refreshes the level text and static texts; each tap also
    /// counts towards the ten-and-ten long-roses switch.
    /// </summary>
    public void TurnEnglishOn()
    {
        longRoseAmountEn++;

        Translator.languageNumber = 1;
        englishSwitch.GetComponent<Animator>().SetInteger("State", 1);
        finnishSwitch.GetComponent<Animator>().SetInteger("State", -1);
        PlayerPrefs.SetInt("LanguageNumber", Translator.languageNumber);
        UpdateExperienceBarsAndLevels();
        Translator.instance.UpdateStaticTexts();

        // Both counters need ten taps since settings opened, and the popup fires only the first
        // time.
        if(longRoseAmountEn >= 10 && longRoseAmountFin >= 10 && !longRosesOn)
        {
            ShowPopUpMessage("Long roses!");
            longRosesOn = true;
        }
    }

    /// <summary>
    /// Same as TurnEnglishOn for language 2.
    /// </summary>
    public void TurnFinnishOn()
    {
        longRoseAmountFin++;

        Translator.languageNumber = 2;
        englishSwitch.GetComponent<Animator>().SetInteger("State", -1);
        finnishSwitch.GetComponent<Animator>().SetInteger("State", 1);
        PlayerPrefs.SetInt("LanguageNumber", Translator.languageNumber);
        UpdateExperienceBarsAndLevels();
        Translator.instance.UpdateStaticTexts();

        if (longRoseAmountEn >= 10 && longRoseAmountFin >= 10 && !longRosesOn)
        {
            ShowPopUpMessage("Long roses!");
            longRosesOn = true;
        }
    }

    /// <summary>
    /// Shows a message and restarts its 2 s close timer, so the newest message gets the full time.
    /// </summary>
    public void ShowPopUpMessage(string message)
    {
        popUpMessageAnimator.SetInteger("State", 1);
        popUpMessageText.text = message;

        StopCoroutine("ClosePopUpAfterDelay");
        StartCoroutine("ClosePopUpAfterDelay");

        AudioManager.instance.NotificationSound();
    }

    /// <summary>
    /// Hides the popup 2 s after the last message.
    /// </summary>
    IEnumerator ClosePopUpAfterDelay()
    {
        yield return new WaitForSeconds(2f);
        popUpMessageAnimator.SetInteger("State", 0);
    }

    /// <summary>
    /// Shows or hides each notification ball from its counter; the more-button ball sums only the
    /// theme and store counts.
    /// </summary>
    public void UpdateNotificationBalls()
    {
        if(newSkinsToNotify > 0)
        {
            skinsNewNotificationHolder.SetActive(true);
            skinsNewNotificationAmountText.text = newSkinsToNotify + string.Empty;
        }
        else
        {
            skinsNewNotificationHolder.SetActive(false);
        }

        if (newThemesToNotify > 0)
        {
            themesNewNotificationHolder.SetActive(true);
            themesNewNotificationAmountText.text = newThemesToNotify + string.Empty;
        }
        else
        {
            themesNewNotificationHolder.SetActive(false);
        }

        if (newItemsToNotify > 0)
        {
            itemsNewNotificationHolder.SetActive(true);
            itemsNewNotificationAmountText.text = newItemsToNotify + string.Empty;
        }
        else
        {
            itemsNewNotificationHolder.SetActive(false);
        }

        if (newIapStoreItemsToNotify > 0)
        {
            iapStoreNewNotificationHolder.SetActive(true);
            iapStoreNewNotificationAmountText.text = newIapStoreItemsToNotify + string.Empty;
        }
        else
        {
            iapStoreNewNotificationHolder.SetActive(false);
        }

        int totalNewBalls = newThemesToNotify + newIapStoreItemsToNotify;
        if (totalNewBalls > 0)
        {
            moreButtonNewNotificationHolder.SetActive(true);
            moreButtonNewNotificationAmountText.text = totalNewBalls + string.Empty;
        }
        else
        {
            moreButtonNewNotificationHolder.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the experience breakdown on the end screen.
    /// </summary>
    public void ClickEndScreenXp()
    {
        if (endScreenXpAnimator.GetInteger("State") == 0)
        {
            endScreenXpAnimator.SetInteger("State", 1);
        }
        else
        {
            endScreenXpAnimator.SetInteger("State", 0);
        }
    }

    /// <summary>
    /// Toggles the coin breakdown on the end screen.
    /// </summary>
    public void ClickEndScreenCoins()
    {
        if (endScreenCoinAnimator.GetInteger("State") == 0)
        {
            endScreenCoinAnimator.SetInteger("State", 1);
        }
        else
        {
            endScreenCoinAnimator.SetInteger("State", 0);
        }
    }

    public void OpenCredits()
    {
        creditsScreen.SetActive(true);
    }

    public void CloseCredits()
    {
        creditsScreen.SetActive(false);
    }

    /// <summary>
    /// Opens the Vellemex screen and saves "OpenLinScr", which stops the feedback guide from
    /// appearing again.
    /// </summary>
    public void OpenVellemexScreen()
    {
        vellemexScreen.SetActive(true);
        PlayerPrefs.SetInt("OpenLinScr", 1);

        if(testVersion)
        {
            extraGuideEndScreenFeedback.SetActive(false);
        }
    }

    public void CloseVellemexScreen()
    {
        vellemexScreen.SetActive(false);
    }

    /// <summary>
    /// Opens an external page in the system browser.
    /// </summary>
    public void OpenVellemexFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    public void OpenVellemexInstagram()
    {
        Application.OpenURL("https://www.instagram.com/exampledeveloper/");
    }

    /// <summary>
    /// Acts on whichever offer panel is showing.
    /// </summary>
    public void WatchAnAdForX()
    {
        if(showAdScreenCoins.activeInHierarchy)
        {
            WatchAnAdForCoins();
        }
        else if(showAdScreenDoubleXp.activeInHierarchy)
        {
            WatchAnAdForDoubleXp();
        }
    }

    /// <summary>
    /// Coin videos only show a popup.
    /// </summary>
    public void WatchAnAdForCoins()
    {
        ShowPopUpMessage("COIN AD UNAVAILABLE");
    }

    public void WatchAnAdForDoubleXp()
    {
        ShowRewardedVideoForDoubleXp();
    }

    /// <summary>
    /// Requests a rewarded video for double XP; the lock stops a second request until the result
    /// arrives.
    /// </summary>
    private void ShowRewardedVideoForDoubleXp()
    {
        if (!adCheatPreventerIsOn)
        {
            adCheatPreventerIsOn = true;

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultDoubleXp;

            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// A finished video adds 300 s, stacking on any time left, saves it and shows the timer; a skip
    /// or failure only releases the lock.
    /// </summary>
    private void HandleShowResultDoubleXp(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");

            //5 minutes of doubled experience
            doubleXpTimer += 300f;
            SaveDoubleXpTimer();
            StartDoubleXpTimer();

            adCheatPreventerIsOn = false;
            CloseShowAd();
            ShowPopUpMessage("ADDED 5 MINUTES OF DOUBLE XP!");

            DataManager.instance.WatchedAnAdFromSource("DoubleXp");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            adCheatPreventerIsOn = false;

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            adCheatPreventerIsOn = false;
        }
    }

    public void ClickShowAdToTripleReward()
    {
        ShowRewardedVideoForTripledReward();
    }

    /// <summary>
    /// Tripling needs no pending request, a ready video and a chest not yet tripled.
    /// </summary>
    private void ShowRewardedVideoForTripledReward()
    {
        if (!adCheatPreventerIsOn && Advertisement.IsReady("rewardedVideo"))
        {
            if(chestTripleHasntTripledYet.activeSelf)
            {
                adCheatPreventerIsOn = true;

                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResultTripledReward;

                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    /// <summary>
    /// A finished video adds the collected amounts twice more, so the total becomes three times; 40
    /// coins collected adds 80 and shows 120.
    /// </summary>
    private void HandleShowResultTripledReward(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            ResetTripleUiElements("Tripled");

            int coinsToAdd = chestCollectedCoinsAmount * 2;
            int xpToAdd = chestCollectecXpAmount * 2;
            // The labels show the tripled totals, while the calls below add only the extra two
            // shares.
            chestOpeningCollectedCoinsText.text = (chestCollectedCoinsAmount * 3) + string.Empty;
            chestOpeningCollectedXpText.text = (chestCollectecXpAmount * 3) + string.Empty;
            ModifyCurrency(coinsToAdd);
            ModifyExperience(xpToAdd);

            adCheatPreventerIsOn = false;

            DataManager.instance.WatchedAnAdFromSource("Tripled");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            adCheatPreventerIsOn = false;
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            adCheatPreventerIsOn = false;
        }
    }

    /// <summary>
    /// Requests a rewarded video for the chest under the same lock.
    /// </summary>
    private void ShowRewardedVideoForChest()
    {
        if (!adCheatPreventerIsOn)
        {
            adCheatPreventerIsOn = true;

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultChest;

            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// A finished video opens the chest without restarting the timer; a skip or failure only
    /// releases the lock.
    /// </summary>
    private void HandleShowResultChest(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            OpenChest();

            adCheatPreventerIsOn = false;
            DataManager.instance.WatchedAnAdFromSource("Chest");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            adCheatPreventerIsOn = false;

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            adCheatPreventerIsOn = false;
        }
    }


    /// <summary>
    /// Saves both timers, then quits after the frame ends.
    /// </summary>
    public void QuitApp()
    {
        SaveChestTimer();
        SaveDoubleXpTimer();
        StartCoroutine(QuitAfterFrame());
    }

    IEnumerator QuitAfterFrame()
    {
        yield return new WaitForEndOfFrame();
        Application.Quit();
    }

    public void OpenWannaQuitScreen()
    {
        wannaQuitScreen.SetActive(true);
    }

    public void CloseWannaQuitScreen()
    {
        wannaQuitScreen.SetActive(false);
    }

    /// <summary>
    /// Escape handler. It finds the topmost open screen by checking in order, later checks
    /// overriding earlier ones, so the quit prompt wins over the rating prompt, beta info, welcome
    /// back and so on. It closes that screen; with nothing open outside a run it asks to quit;
    /// during a chest opening it does nothing. The click sound plays in every case.
    /// </summary>
    public void HitReturnKey()
    {
        AudioManager.instance.ButtonClickSound();

        string modeString = string.Empty;

        if (rewardScreen.activeInHierarchy)
        {
            modeString = "RewardScreen";
        }
        if (openGiftScreen.activeInHierarchy)
        {
            modeString = "GiftScreen";
        }
        if (purchaseScreen.activeInHierarchy)
        {
            modeString = "PurchaseScreen";
        }
        if (openChestScreen.activeInHierarchy)
        {
            modeString = "ChestScreen";
        }
        if (showAdScreen.activeInHierarchy)
        {
            modeString = "ShowAdScreen";
        }
        if (hintScreen.activeInHierarchy)
        {
            modeString = "HintScreen";
        }
        if (CollectionManager.instance.itemSelectorScreen.activeInHierarchy)
        {
            modeString = "ItemSelector";
        }
        if (vellemexScreen.activeInHierarchy)
        {
            modeString = "VellemexScreen";
        }
        if (creditsScreen.activeInHierarchy)
        {
            modeString = "CreditsScreen";
        }
        if (welcomeBackScreen.activeInHierarchy)
        {
            modeString = "WelcomeBackScreen";
        }
        if (betaInfoScreen.activeInHierarchy)
        {
            modeString = "BetaInfoScreen";
        }
        if (askRateScreen.activeInHierarchy)
        {
            modeString = "AskRate";
        }

        if (wannaQuitScreen.activeInHierarchy)
        {
            modeString = "WannaQuitScreen";
        }
        // Outside a run with no screen open, Escape asks to quit; during a run it does nothing.
        if (modeString == string.Empty && !gameOn)
        {
            modeString = "Quit";
        }

        // A chest opening blocks every Escape action.
        if(chestOpeningInProgress)
        {
            modeString = string.Empty;
        }

        if (modeString == "RewardScreen")
        {
            ShowNextReward();
        }
        if (modeString == "GiftScreen")
        {
            CloseGiftScreen();
        }
        if (modeString == "ChestScreen")
        {
            CloseChestScreen();
        }
        if (modeString == "PurchaseScreen")
        {
            ClosePurchaseScreen();
        }
        if (modeString == "ShowAdScreen")
        {
            CloseShowAd();
        }
        if (modeString == "HintScreen")
        {
            CloseHintScreen();
        }
        if (modeString == "ItemSelector")
        {
            CollectionManager.instance.CloseItemSelectorScreen();
        }
        if (modeString == "VellemexScreen")
        {
            CloseVellemexScreen();
        }
        if (modeString == "CreditsScreen")
        {
            CloseCredits();
        }
        if (modeString == "WelcomeBackScreen")
        {
            CloseWelcomeBackScreen();
        }
        if (modeString == "BetaInfoScreen")
        {
            CloseBetaInfoScreen();
        }
        if (modeString == "AskRate")
        {
            CloseAskRateScreen();
        }
        if (modeString == "WannaQuitScreen")
        {
            CloseWannaQuitScreen();
        }
        if (modeString == "Quit")
        {
            OpenWannaQuitScreen();
        }
    }

    /// <summary>
    /// Opens the welcome-back screen with the what's-new box on the first launch of a newer build,
    /// else the plain welcome box.
    /// </summary>
    public void OpenWelcomeBackScreen()
    {
        welcomeBackScreen.SetActive(true);
        if (firstTimeToThisVersion)
        {
            welcomeBackWhatsNewBox.SetActive(true);
            welcomeBackWelcomeBackBox.SetActive(false);
            string whatsNewString = "More tubers added! Can you collect them all?";
            // Language 2 gets its own what's-new text.
            if(Translator.languageNumber == 2)
            {
                whatsNewString = "Viisi tubettajaa lisätty! Löydätkö ne kaikki?";
            }
            whatsNewText.text = whatsNewString;
        }
        else
        {
            welcomeBackWhatsNewBox.SetActive(false);
            welcomeBackWelcomeBackBox.SetActive(true);
        }
    }

    public void CloseWelcomeBackScreen()
    {
        welcomeBackScreen.SetActive(false);
    }

    /// <summary>
    /// Shows each guide at most once, saving a key when shown; unknown types are ignored. Saves are
    /// wiped on each launch until the tutorial is done, so guides can return until then.
    /// </summary>
    public void ActivateExtraGuide(string type)
    {
        if (type == "Endscreen" && !PlayerPrefs.HasKey("ExtraGuideES"))
        {
            extraGuideEndScreenToMenu.SetActive(true);
            PlayerPrefs.SetInt("ExtraGuideES", 1);
        }
        if (type == "MenuPlay" && !PlayerPrefs.HasKey("ExtraGuidePlay"))
        {
            extraGuideMenuToPlay.SetActive(true);
            PlayerPrefs.SetInt("ExtraGuidePlay", 1);
        }
        if (type == "MenuNewItemSlot" && !PlayerPrefs.HasKey("ExtraGuideItemSlot"))
        {
            extraGuideMenuNewItemSlot.SetActive(true);
            extraGuideItemsScreenNewItemSlot2.SetActive(true);
            PlayerPrefs.SetInt("ExtraGuideItemSlot", 1);
        }
        if (type == "MenuGift" && !PlayerPrefs.HasKey("ExtraGuideOpenGift"))
        {
            extraGuideMenuOpenGift.SetActive(true);
            PlayerPrefs.SetInt("ExtraGuideOpenGift", 1);
        }
        if (type == "UseItem" && !PlayerPrefs.HasKey("ExtraGuideItem"))
        {
            extraGuideUseItem.SetActive(true);
            PlayerPrefs.SetInt("ExtraGuideItem", 1);
        }
    }

    /// <summary>
    /// Picks language 2 on the welcome screen, saves it, refreshes texts and shows the play button.
    /// </summary>
    public void SelectFinnishOnWelcomeScreen()
    {
        Translator.languageNumber = 2;
        welcomeScreenEnglishBallAnimator.GetComponent<Animator>().SetInteger("State", 0);
        welcomeScreenFinnishBallAnimator.GetComponent<Animator>().SetInteger("State", 1);
        PlayerPrefs.SetInt("LanguageNumber", Translator.languageNumber);
        UpdateExperienceBarsAndLevels();
        Translator.instance.UpdateStaticTexts();

        welcomeScreenPlayButton.SetActive(true);

        AudioManager.instance.LanguageBallSound();
    }

    /// <summary>
    /// Same as the Finnish choice, for language 1.
    /// </summary>
    public void SelectEnglishOnWelcomeScreen()
    {
        Translator.languageNumber = 1;
        welcomeScreenEnglishBallAnimator.GetComponent<Animator>().SetInteger("State", 1);
        welcomeScreenFinnishBallAnimator.GetComponent<Animator>().SetInteger("State", 0);
        PlayerPrefs.SetInt("LanguageNumber", Translator.languageNumber);
        UpdateExperienceBarsAndLevels();
        Translator.instance.UpdateStaticTexts();

        welcomeScreenPlayButton.SetActive(true);

        AudioManager.instance.LanguageBallSound();
    }

    /// <summary>
    /// Starts the tutorial before StartGame, which reads TutorialManager.tutorialInProgress for its
    /// tutorial setup; the welcome screen fades out over 0.5 s.
    /// </summary>
    public void PressPlayFromWelcomeScreen()
    {
        StartCoroutine(DeActivateWelcomeScreenWithDelay());
        TutorialManager.instance.StartTutorial();
        StartGame();
    }

    /// <summary>
    /// Plays the welcome screen's exit state, then hides it after 0.5 s.
    /// </summary>
    IEnumerator DeActivateWelcomeScreenWithDelay()
    {
        welcomeScreen.GetComponent<Animator>().SetInteger("State", 1);

        yield return new WaitForSeconds(0.5f);
        welcomeScreen.SetActive(false);
    }

    public void ShowBetaInfoScreen()
    {
        betaInfoScreen.SetActive(true);
    }

    public void CloseBetaInfoScreen()
    {
        betaInfoScreen.SetActive(false);
    }

    /// <summary>
    /// Opens the hint screen; the tuber's guide hint also saves "HSviewTF" and hides the end-screen
    /// button for it.
    /// </summary>
    public void OpenHintScreen(string type)
    {
        hintScreen.SetActive(true);
        hintScreenTubersGuideHolder.SetActive(false);

        if(type == "TubersGuide")
        {
            PlayerPrefs.SetInt("HSviewTF", 1);
            endScreenAdvertLearnMoreButton.SetActive(false);

            hintScreenTubersGuideHolder.SetActive(true);
            if (Translator.languageNumber == 1)
            {
                hintScreenTubersGuideTitle.text = CollectionManager.instance.skinNames[CollectionManager.tubersGuideSkinIndex] + Translator.instance.HasTubersGuide();
            }
            if (Translator.languageNumber == 2)
            {
                hintScreenTubersGuideTitle.text = CollectionManager.instance.skinHasFinnishTexts[CollectionManager.tubersGuideSkinIndex] + Translator.instance.HasTubersGuide();
            }
            if (Translator.languageNumber == 1)
            {
                hintScreenTubersGuideDescription.text = Translator.instance.PlayLowercase() + CollectionManager.instance.skinNames[CollectionManager.tubersGuideSkinIndex] + Translator.instance.ToEarnDoubleXp();
            }
            if (Translator.languageNumber == 2)
            {
                hintScreenTubersGuideDescription.text = Translator.instance.PlayLowercase() + CollectionManager.instance.skinHasFinnishTexts[CollectionManager.tubersGuideSkinIndex] + Translator.instance.ToEarnDoubleXp();
            }

        }
    }

    public void CloseHintScreen()
    {
        hintScreen.SetActive(false);
    }

    /// <summary>
    /// Asks for a rating only once, saving "AskedRate" before opening the screen.
    /// </summary>
    public void TryToShowAskRate()
    {
        if(!PlayerPrefs.HasKey("AskedRate"))
        {
            PlayerPrefs.SetInt("AskedRate", 1);
            OpenAskRateScreen();
        }
    }

    public void OpenAskRateScreen()
    {
        askRateScreen.SetActive(true);
        askRateTitleText.text = Translator.instance.RateOnPlayStore();
        askRateDescriptionText.text = Translator.instance.ItHelpsLot();
        askRateButtonText.text = Translator.instance.Rate();
    }

    public void CloseAskRateScreen()
    {
        askRateScreen.SetActive(false);
    }

    /// <summary>
    /// Opens the store page, thanks the player and closes the screen.
    /// </summary>
    public void RateGame()
    {
        Application.OpenURL("market://details?id=com.example.tuberrunner");
        ShowPopUpMessage(Translator.instance.ThankYou());
        CloseAskRateScreen();
    }

    /// <summary>
    /// Hides every object in iOSOnlyObjects; androidOnlyObjects is left as it is.
    /// </summary>
    public void HandleAndroidAndIosDifferences()
    {
        foreach (GameObject iOSObject in iOSOnlyObjects)
        {
            iOSObject.SetActive(false);
        }
    }
}
