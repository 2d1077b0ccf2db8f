// One test a job of DESIGN.md, through the scene the example builds, played with its commands.
using System.Globalization;
using CompleteProject;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class JobTests
{
    [Fact]
    public void FirstStartSetsDefaultsClonesContentAndWelcomesBackOnTheSecond()
    {
        string save = Play.NewSave();
        GameManager game = Play.Start(save, tutorialDone: false);
        Assert.Equal(17250, PlayerPrefs.GetInt(DataManager.FSexperience));
        Assert.Equal("b" + new string('a', 29), PlayerPrefs.GetString("SkinOwnage"));
        Assert.Equal(30, game.skinSelectionContentHolder.transform.childCount);
        Assert.Equal(20, CollectionManager.instance.itemContentHolder.transform.childCount);
        Assert.Equal(10, CollectionManager.instance.themeContentHolder.transform.childCount);
        Assert.Equal(10, game.audienceHolder.transform.childCount);
        Assert.Equal(7, game.skinSelectionContentHolder.transform.GetChild(7).GetComponent<UiElementScript>().siblingIndexi);
        Assert.Equal(100, game.levelRequirements.Count);
        Assert.True(game.welcomeScreen.activeSelf);
        Assert.False(game.welcomeBackScreen.activeSelf);

        PlayerPrefs.SetInt("TutorialCompleted", 1);
        game = Play.Start(save, tutorialDone: false);
        Assert.True(game.welcomeBackScreen.activeSelf);
        Assert.False(game.welcomeScreen.activeSelf);
    }

    [Fact]
    public void WelcomeScreenChoosesLanguageSoundAndMusicThenPlayStartsTheTutorial()
    {
        GameManager game = Play.Start(tutorialDone: false);
        Play.Do("click GameManager.SelectFinnishOnWelcomeScreen");
        Assert.Equal("PELAA", Translator.instance.welcomeScreenPlayText.text);
        Play.Do("click GameManager.SelectEnglishOnWelcomeScreen");
        Assert.Equal("PLAY", Translator.instance.welcomeScreenPlayText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("LanguageNumber"));
        Assert.True(game.welcomeScreenPlayButton.activeSelf);

        Play.Do("click AudioManager.WelcomeScreenAudioOnOff", "click AudioManager.WelcomeScreenMusicOnOff");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, AudioManager.instance.musicSource.volume);
        Assert.True(AudioManager.instance.welcomeScreenMusicMuted.activeSelf);

        Play.Do("click GameManager.PressPlayFromWelcomeScreen", "wait 1");
        Assert.True(TutorialManager.tutorialInProgress);
        Assert.True(GameManager.gameOn);
        Assert.False(game.welcomeScreen.activeSelf);
    }

    [Fact]
    public void TutorialTeachesWaveAndSelfieAndIsSavedWhenCompleted()
    {
        string save = Play.NewSave();
        GameManager game = Play.Start(save, tutorialDone: false);
        Play.Do("click GameManager.SelectEnglishOnWelcomeScreen", "click GameManager.PressPlayFromWelcomeScreen", "wait until PlayerScript.IsPlayerOnAudience");
        Assert.Equal(5, TutorialManager.currentTutorialPhaseInt);
        Assert.True(TutorialManager.instance.tutorialGuides[4].activeSelf);
        Play.Do("wait 3");
        Assert.True(PlayerScript.instance.IsPlayerOnAudience());
        Play.Do("swipe up");
        Assert.Equal(6, TutorialManager.currentTutorialPhaseInt);
        Play.WalkOff();
        Play.Satisfy();
        Assert.Equal(10, TutorialManager.currentTutorialPhaseInt);
        for (int i = 0; i < 8; i++)
        {
            Play.Satisfy();
        }
        Play.Do("wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialCompleted"));
        Assert.True(game.endScreen.activeSelf);
        Assert.Equal("Tutorial completed", game.endScreenHiscoreText.text);

        game = Play.Start(save, tutorialDone: false);
        Assert.False(game.welcomeScreen.activeSelf);
        Assert.True(game.menuHolder.activeSelf);
    }

    [Fact]
    public void RunRecyclesTilesPlacesFansByDistanceAndCrownsTheHiscore()
    {
        GameManager game = Play.Start(Play.Save(DataManager.RSh, 10));
        Play.Do("click GameManager.StartGame");
        Transform firstWall = game.backgroundWallPiecesHolder.transform.GetChild(0);
        Assert.True(game.hiscorePoleObject.activeSelf);
        foreach (Transform fan in game.audienceHolder.transform)
        {
            if (fan.position.x < 15)
            {
                Assert.Equal(1, fan.GetComponent<AudienceScript>().currentAudienceRequirementGesture);
            }
        }
        Play.RunTo(30);
        Assert.True(GameManager.gameOn);
        Assert.True(game.playersHiscoreCrown.activeSelf);
        Assert.Contains("sound: crownClip", Play.Output.ToString());
        Assert.True(firstWall.localPosition.x > 30);
        Assert.Same(EnvironmentManager.instance.themeWalls[0], firstWall.GetComponent<SpriteRenderer>().sprite);
        Assert.True(game.collectibleHolder.transform.GetChild(0).position.x > 20);
    }

    [Fact]
    public void RightSwipeSatisfiesTheFanAndAWrongOneCostsTheLastLife()
    {
        GameManager game = Play.Start();
        Play.Do("click GameManager.StartGame");
        Play.Satisfy();
        Assert.Equal(2, GameManager.xpMovesThisGame);
        Assert.Equal(2, game.experience);
        Assert.Contains("sound: satisfySoundClip", Play.Output.ToString());
        Assert.Contains("sound: waveSwooshClip", Play.Output.ToString());

        Play.Do("wait until PlayerScript.IsPlayerOnAudience");
        Play.Do("swipe " + Play.Wrong(), "wait 1");
        Assert.Equal(0, GameManager.lives);
        Assert.False(GameManager.gameOn);
        Assert.True(game.endScreenDeathReasonWrongMove.activeSelf);
    }

    [Fact]
    public void CollectingCoinsCountsThemAndAnimatesTheCounter()
    {
        GameManager game = Play.Start();
        Play.Do("click GameManager.StartGame");
        while (GameManager.coinsThisGame == 0 && GameManager.gameOn)
        {
            Play.Satisfy();
        }
        Assert.Equal(GameManager.coinsThisGame, GameManager.coinsBronzeThisGame);
        Play.Do("wait 1");
        Assert.Equal(PlayerPrefs.GetInt(DataManager.RSm) + "", game.currencyText.text);
        Assert.Contains("sound: coinCollectClip", Play.Output.ToString());
    }

    [Fact]
    public void EndScreenShowsNewHiscoreDeathReasonBreakdownAndOfferThenBackToMenu()
    {
        GameManager game = Play.Start();
        Play.Do("click GameManager.StartGame");
        Play.Satisfy();
        Play.Do("wait 8");
        Assert.True(game.endScreen.activeSelf);
        Assert.True(game.endScreenDeathReasonMissed.activeSelf);
        Assert.Equal(Translator.instance.NewHiscore(), game.endScreenScoreText.text);
        Assert.Equal(PlayerPrefs.GetInt(DataManager.RSh) + "", game.endScreenHiscoreText.text);
        Assert.Equal(GameManager.xpThisGame + "", game.endScreenXpThisGameText.text);
        Assert.Equal("2", game.endScreenXpMovesText.text);
        Assert.Equal("0", game.endScreenCoinsSilverText.text);
        Assert.Contains(Play.Get<string>(game, "currentEndScreenAdvertIdentifier"), Play.Get<System.Collections.Generic.List<string>>(game, "possibleEndScreenAdIdentifiers"));

        Play.Do("click GameManager.CloseEndScreen");
        Assert.False(game.endScreen.activeSelf);
        Assert.True(game.menuHolder.activeSelf);
        Assert.True(game.extraGuideMenuToPlay.activeSelf);
    }

    [Fact]
    public void LevelsGiveRewardScreensNotificationBallsAndTheRatePrompt()
    {
        GameManager game = Play.Start(Play.Save("StatGamesPlayed", 4));
        game.ModifyExperience(game.levelRequirements[9]);
        Assert.Equal(9, GameManager.playerLevel);
        Assert.Contains("Heart2", game.unlockedRewardsList);
        Assert.Equal(new[] { "Level1", "Accessory0", "Level2", "Level3", "Accessory1", "Level4", "Level5", "Accessory2", "Level6", "Level7", "Accessory3",
            "Level8", "Level9", "Accessory4", "Heart2" }, game.unlockedRewardsList);
        int coins = PlayerPrefs.GetInt(DataManager.RSm);

        Play.Do("click GameManager.CloseEndScreen");
        Assert.True(game.rewardScreen.activeSelf);
        Assert.True(game.itemsNewNotificationHolder.activeSelf);
        Assert.Equal("LEVEL 2", game.rewardScreenLevelUpLevelText.text);
        while (game.rewardScreen.activeSelf)
        {
            Play.Do("click GameManager.ShowNextReward");
        }
        Assert.Equal(coins + 270, PlayerPrefs.GetInt(DataManager.RSm));
        Assert.True(game.askRateScreen.activeSelf);
        Play.Do("click GameManager.RateGame");
        Assert.Contains("open: market://details?id=com.example.tuberrunner", Play.Output.ToString());
    }

    [Fact]
    public void ChestTimerIsKeptThenTheFreeChestGivesBubblesAndTheAdTriplesThem()
    {
        string save = Play.NewSave();
        Play.Start(save);
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Play.Do("wait 9.5", "click GameManager.ShowChestScreen", "click GameManager.CloseChestScreen");
        CultureInfo.CurrentCulture = culture;
        float left = PlayerPrefs.GetFloat("ChestTimer");
        Assert.InRange(left, 289, 291);

        PlayerPrefs.SetFloat("ChestTimer", 0.5f);
        GameManager game = Play.Start(save);
        Play.Do("wait 1", "click GameManager.ShowChestScreen", "click GameManager.OpenChestTimerButton", "wait 20");
        Assert.Contains("pop-up: FREE CHEST AVAILABLE!", Play.Output.ToString());
        Assert.True(GameManager.chestOpeningInProgress);
        Assert.InRange(Play.Get<float>(game, "chestTimer"), 870, 900);
        foreach (Transform bubble in game.bubbleContentHolder.transform)
        {
            if (bubble.gameObject.activeSelf)
            {
                Play.Do("click RewardBubbleScript.ClickRewardBubble on bubbleContentHolder/" + bubble.GetSiblingIndex());
            }
        }
        Assert.False(GameManager.chestOpeningInProgress);
        int coins = GameManager.chestCollectedCoinsAmount;
        Assert.True(coins >= 50);
        int before = PlayerPrefs.GetInt(DataManager.RSm);
        Advertisement.result = ShowResult.Skipped;
        Play.Do("click GameManager.ClickShowAdToTripleReward");
        Advertisement.result = ShowResult.Finished;
        Assert.True(game.chestTripleHasntTripledYet.activeSelf);
        Play.Do("click GameManager.ClickShowAdToTripleReward");
        Assert.Equal(before + 2 * coins, PlayerPrefs.GetInt(DataManager.RSm));
        Assert.Equal(3 * coins + "", game.chestOpeningCollectedCoinsText.text);
        Play.Do("wait 1", "click GameManager.FinishOpeningChest");
        Assert.True(game.exitChestScreenButton.activeSelf);
    }

    [Fact]
    public void GiftDrawsATuberForHundredCoinsAndTooFewOpenTheChestScreen()
    {
        GameManager game = Play.Start(Play.Save(DataManager.RSm, 150));
        Play.Do("click GameManager.OpenGiftScreen", "click GameManager.OpenGift", "wait 2");
        Assert.Equal(50, PlayerPrefs.GetInt(DataManager.RSm));
        bool duplicate = PlayerPrefs.GetString("SkinOwnage").Split('b').Length == 2;
        Assert.Equal(duplicate ? 100 : 0, game.experience);
        Assert.Equal(duplicate ? 0 : 1, GameManager.newSkinsToNotify);
        Play.Do("click GameManager.FinishOpeningGift", "click GameManager.OpenGift");
        Assert.True(game.openChestScreen.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt(DataManager.RSm));
    }

    [Fact]
    public void SkinsSelectOwnedRefuseLockedAndTheStoreDeclinesABuy()
    {
        GameManager game = Play.Start(Play.Save("SkinOwnage", "ba" + new string('a', 26) + "ab"));
        Play.Do("click CollectionManager.SelectSkin 29");
        Assert.Equal(29, CollectionManager.selectedSkinIndex);
        Assert.Equal(29, PlayerPrefs.GetInt("SelectedSkin"));
        Play.Do("click CollectionManager.SelectSkin 5");
        Assert.Equal(29, CollectionManager.selectedSkinIndex);
        Assert.Contains("sound: doesntOwnClip", Play.Output.ToString());
        Assert.Equal("N/A", Commands.Find("skinContentHolder/5/4/0/0").GetComponent<UnityEngine.UI.Text>().text);

        Play.Do("click Purchases.PurchaseSkin from skinContentHolder/5/4/0");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'tuberrunnerskinfive', PurchaseFailureReason: PaymentDeclined", Play.Output.ToString());
        Assert.False(CollectionManager.instance.OwnsRequestedSkin(5));
        // Only a buy that a button started sounds, not a declined one's later delivery nor a restored one
        Purchases store = Commands.Find("Purchases").GetComponent<Purchases>();
        store.ProcessPurchase(new PurchaseEventArgs(new Product(Purchases.skin5purchaseString)));
        Play.Set(store, "purchasingSkinFromButton", true);
        store.ProcessPurchase(new PurchaseEventArgs(new Product(Purchases.skin6purchaseString)));
        store.ProcessPurchase(new PurchaseEventArgs(new Product(Purchases.skin7purchaseString)));
        Assert.Equal(2, Play.Output.ToString().Split("sound: purchaseClip").Length);

        // A tuber numbered 30 (a build with more skins) is sold by the store too
        Object.Instantiate(game.skinSelectionContentHolder.transform.GetChild(5).gameObject, game.skinSelectionContentHolder.transform);
        Play.Do("click Purchases.PurchaseSkin from skinContentHolder/30/4/0");
        Assert.Contains("Product: 'tuberrunnerskinthirty', PurchaseFailureReason: PaymentDeclined", Play.Output.ToString());
    }

    [Fact]
    public void ItemsUnlockByLevelAndASecondPressEquipsTheHighlightedOne()
    {
        GameManager game = Play.Start();
        game.ModifyExperience(game.levelRequirements[4]);
        Play.Do("click GameManager.OpenItemSelection", "click CollectionManager.ItemElementPressed 1");
        Assert.Equal(-1, CollectionManager.selectedItem1index);
        Play.Do("click CollectionManager.ItemElementPressed 1");
        Assert.Equal(1, CollectionManager.selectedItem1index);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedItem1"));
        Assert.True(CollectionManager.instance.itemContentHolder.transform.GetChild(1).GetChild(4).gameObject.activeSelf);
        Play.Do("click CollectionManager.ItemElementPressed 5", "click CollectionManager.ItemElementPressed 5");
        Assert.Equal(1, CollectionManager.selectedItem1index);
        Assert.Contains("sound: doesntOwnClip", Play.Output.ToString());

        Play.Do("click CollectionManager.SetItem2");
        Assert.True(game.purchaseScreen.activeSelf);
        Assert.True(game.purchaseScreenItemSlot2.activeSelf);
    }

    [Fact]
    public void ThemesUnlockByHiscoreAndTheSelectedOneDressesTheRun()
    {
        GameManager game = Play.Start(Play.Save(DataManager.RSh, 120));
        Play.Do("click GameManager.OpenThemeSelection", "click EnvironmentManager.ChangeSelectedTheme 2");
        Assert.Equal(2, EnvironmentManager.selectedThemeInt);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedThemeInt"));
        Assert.True(CollectionManager.instance.themeContentHolder.transform.GetChild(2).GetChild(4).gameObject.activeSelf);
        Play.Do("click EnvironmentManager.ChangeSelectedTheme 5");
        Assert.Equal(2, EnvironmentManager.selectedThemeInt);
        Assert.Equal("3/10", game.themeButtonAmountText.text);

        Play.Do("click GameManager.StartGame");
        Assert.Same(EnvironmentManager.instance.themeWalls[2], game.backgroundWallPiecesHolder.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Assert.Same(EnvironmentManager.instance.themeWalls[2], EnvironmentManager.instance.spawnWalls[0].sprite);
    }

    [Fact]
    public void StoreShowsNoPriceDeclinesBuysAndAProcessedPurchaseGrants()
    {
        GameManager game = Play.Start();
        Play.Do("click GameManager.OpenIapStoreSelection", "wait 0.1");
        Assert.Equal("N/A", CollectionManager.instance.iapStorePriceTextPiggyBank.text);
        Play.Do("click GameManager.OpenPurchaseScreen HeartSlot", "click Purchases.PurchaseGlobal");
        Assert.True(game.purchaseScreenHeart2.activeSelf);
        Assert.Contains("Product: 'tuberrunnerhearttwo', PurchaseFailureReason: PaymentDeclined", Play.Output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("HasPurchasedHeart2"));

        Purchases store = Commands.Find("Purchases").GetComponent<Purchases>();
        store.ProcessPurchase(new PurchaseEventArgs(new Product(Purchases.heart2PurchaseString)));
        Assert.Equal(1, PlayerPrefs.GetInt("HasPurchasedHeart2"));
        Assert.False(game.purchaseScreen.activeSelf);
        Assert.True(game.menuHearts2.activeSelf);
        store.ProcessPurchase(new PurchaseEventArgs(new Product(Purchases.piggyBankPurchaseString)));
        Assert.Equal("2x", game.topBarCoinMultiplierText.text);
        Assert.True(CollectionManager.instance.piggyBankPurchaseButtonOwnderHolder.activeSelf);

        Play.Do("click Purchases.ClickRestoreFromSettings");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Play.Output.ToString());
    }

    [Fact]
    public void RewardedAdGivesFiveMinutesOfDoubleXpAndTheCoinAdIsUnavailable()
    {
        GameManager game = Play.Start();
        Play.Do("click GameManager.OpenShowAd DoubleXp", "click GameManager.WatchAnAdForX");
        Assert.Equal(2, game.GetCurrentExperienceBonus());
        Assert.True(game.doubleXpHolder.activeSelf);
        Assert.False(game.showAdScreen.activeSelf);
        Assert.Equal(300, PlayerPrefs.GetFloat("DoubleXpTimer"));
        Play.Do("click GameManager.StartGame", "wait 0.4");
        Assert.Equal("04:59", game.doubleXpTimerText.text);
        Play.Do("wait 1.6");
        Assert.Equal("04:58", game.doubleXpTimerText.text);

        Play.Do("wait 8", "click GameManager.CloseEndScreen", "click GameManager.OpenShowAd Coins", "click GameManager.WatchAnAdForX");
        Assert.Contains("pop-up: COIN AD UNAVAILABLE", Play.Output.ToString());
    }

    [Fact]
    public void SettingsSwitchLanguageSoundMusicSignInAndOpenCreditsAndLinks()
    {
        GameManager game = Play.Start();
        Play.Do("click GameManager.OpenSettings", "click GameManager.TurnEnglishOn");
        Assert.Equal(1, Translator.languageNumber);
        Assert.Equal(1, game.englishSwitch.GetComponent<Animator>().GetInteger("State"));
        Play.Do("click GameManager.SwithcAudioOnOff", "click GameManager.SwitchMusicOnoff");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
        Assert.Equal(0, AudioManager.instance.musicSource.volume);

        Play.Do("click GameManager.ClickGooglePlaySwitch");
        Assert.Equal(1, game.googlePlaySwitch.GetComponent<Animator>().GetInteger("State"));
        Play.Do("click GameManager.ClickGooglePlaySwitch");
        Assert.Contains("pop-up: ALREADY LOGGED IN", Play.Output.ToString());

        Play.Do("click GameManager.OpenCredits", "click GameManager.OpenVellemexScreen", "click GameManager.OpenVellemexInstagram");
        Assert.True(game.creditsScreen.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("OpenLinScr"));
        Assert.Contains("open: https://www.instagram.com/exampledeveloper/", Play.Output.ToString());
    }

    [Fact]
    public void BackKeyClosesTheTopScreenThenAsksToQuitAndQuitEndsTheGame()
    {
        GameManager game = Play.Start();
        Play.Do("click GameManager.OpenPurchaseScreen PiggyBank", "click GameManager.OpenCredits", "back");
        Assert.False(game.creditsScreen.activeSelf);
        Assert.True(game.purchaseScreen.activeSelf);
        Play.Do("back", "back");
        Assert.False(game.purchaseScreen.activeSelf);
        Assert.True(game.wannaQuitScreen.activeSelf);
        Play.Do("click GameManager.QuitApp");
        Assert.True(Host.quit);
    }

    [Fact]
    public void TubersGuideDoublesXpForSomeRunsThenChangesWithAHint()
    {
        string save = Play.NewSave();
        Play.Start(save);
        int guide = CollectionManager.tubersGuideSkinIndex;
        PlayerPrefs.SetString("SkinOwnage", new string('b', 30));
        PlayerPrefs.SetInt("SelectedSkin", guide);
        PlayerPrefs.SetInt("TubersGuideDays", 1);
        GameManager game = Play.Start(save);
        Assert.Equal(2, game.GetCurrentExperienceBonus());
        Play.Do("click GameManager.StartGame");
        Assert.True(CollectionManager.instance.tubersGuideIngame.activeSelf);
        Play.Satisfy();
        Assert.Equal(4, GameManager.xpMovesThisGame);
        Play.RunTo(26);
        Play.Do("wait 8");
        Assert.True(game.endScreenAdvertTubersGuideHolder.activeSelf);
        Assert.InRange(CollectionManager.tubersGuideDaysAmount, 3, 5);
        Play.Do("click GameManager.ClickEndScreenAd");
        Assert.True(game.hintScreen.activeSelf);
        Assert.StartsWith("Tuberilla " + CollectionManager.tubersGuideSkinIndex, game.hintScreenTubersGuideTitle.text);
    }

    [Fact]
    public void SignedInRunsAndGiftsReportLeaderboardsAndAchievements()
    {
        GameManager game = Play.Start(Play.Save(DataManager.RSm, 100));
        Play.Do("click GameManager.StartGame", "wait 5");
        Assert.DoesNotContain("Google Play", Play.Output.ToString());
        Play.Do("click GameManager.CloseEndScreen", "click GameManager.ClickGooglePlaySwitch", "click GameManager.StartGame", "wait 5");
        Assert.Contains("Google Play: leaderboard Hiscore " + game.endScreenHiscoreText.text, Play.Output.ToString());
        Assert.Contains("Google Play: leaderboard Level 1", Play.Output.ToString());
        Play.Do("click GameManager.CloseEndScreen", "click GameManager.OpenGift");
        Assert.Contains("Google Play: leaderboard Skins " + game.GetUnlockedAmount("Skin"), Play.Output.ToString());
        GooglePlayCrap.googlePlayInstance.HandleAchievements("Hiscore", 260);
        Assert.Contains("Google Play: achievement Hiscore250 100 %", Play.Output.ToString());
        Assert.DoesNotContain("Hiscore500", Play.Output.ToString());
    }

    [Fact]
    public void RunsAndAdsSendAnalyticsEventsAndCountStatistics()
    {
        // seed 1: the third end screen rolls its occasional ad
        Play.Start(seed: 1);
        Play.Do("click GameManager.StartGame", "wait 5", "click GameManager.CloseEndScreen", "click GameManager.StartGame", "wait 5");
        Assert.Equal(2, PlayerPrefs.GetInt("StatGamesPlayed"));
        Assert.Contains("analytics: Games Game=1", Play.Output.ToString());
        Assert.DoesNotContain("NormalAd", Play.Output.ToString());
        Play.Do("click GameManager.CloseEndScreen", "click GameManager.StartGame", "wait 5");
        Assert.Contains("ad: shown" + System.Environment.NewLine + "analytics: NormalAd Normal=1", Play.Output.ToString());
        Play.Do("click GameManager.CloseEndScreen", "click GameManager.OpenShowAd DoubleXp", "click GameManager.WatchAnAdForX");
        Assert.Contains("analytics: RewardedAdvert DoubleXp=1", Play.Output.ToString());
    }

    [Fact]
    public void SaveStringsGrowToTheHolderAndNeverLoseWhatIsOwned()
    {
        GameManager game = Play.Start(Play.Save("SkinOwnage", "ab"));
        Assert.Equal("bb" + new string('a', 28), PlayerPrefs.GetString("SkinOwnage"));
        game.WriteSaveString(false, "b", 3, "ThemeOwnage", CollectionManager.instance.themeContentHolder);
        Assert.Equal("baab" + new string('a', 6), PlayerPrefs.GetString("ThemeOwnage"));
        game.WriteSaveString(false, "a", 3, "ThemeOwnage", CollectionManager.instance.themeContentHolder);
        Assert.Equal("baab" + new string('a', 6), PlayerPrefs.GetString("ThemeOwnage"));
        for (int i = 0; i < 26; i++)
        {
            Assert.Equal(i, DataManager.instance.IntFromAlphabet(DataManager.instance.AlphabetFromNumbre(i)));
        }
        Assert.Equal("z", DataManager.instance.AlphabetFromNumbre(25));
    }
}
