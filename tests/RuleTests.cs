// The rules, branches and error paths the jobs rest on, related cases grouped.
using System.Collections.Generic;
using CompleteProject;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Each test begins with Play.Start, which puts every static field back to the value recorded
/// before the first test and points PlayerPrefs at a fresh temporary file. Lives, selected items or
/// gameOn from one test therefore never carry into the next, and tests run one at a time because
/// they share those statics.
/// </summary>
public class RuleTests
{
    [Fact]
    public void LevelTableRisesInFivesAndLevelUpsUnlockSlotsHeartsAndItems()
    {
        GameManager game = Play.Start(Play.Save("HasPurchasedHeart2", 1));
        // Only the first three thresholds are pinned exactly. The loop below checks just that each
        // later one is strictly larger and a multiple of five, so the table can grow without
        // breaking this test.
        Assert.Equal(new[] { 0, 50, 115 }, game.levelRequirements.GetRange(0, 3));
        for (int i = 1; i < game.levelRequirements.Count; i++)
        {
            Assert.True(game.levelRequirements[i] > game.levelRequirements[i - 1]);
            Assert.Equal(0, game.levelRequirements[i] % 5);
        }
        // The tenth threshold is added as experience, so the player reaches at least that level.
        // Heart2 is still absent at that point even though the save sets HasPurchasedHeart2 to 1.
        game.ModifyExperience(game.levelRequirements[9]);
        Assert.DoesNotContain("Heart2", game.unlockedRewardsList);
        // Subtracting the current experience brings the total to exactly levelRequirements[19].
        // Reading index 26 assumes the earlier unlocks fill positions 0 to 25 in order.
        game.ModifyExperience(game.levelRequirements[19] - game.experience);
        Assert.Equal(new[] { "Level18", "Level19", "Accessory9", "ItemSlot2" }, game.unlockedRewardsList.GetRange(26, 4));
        Assert.True(game.extraGuideMenuNewItemSlot.activeSelf);
        Assert.Equal(10, GameManager.newItemsToNotify);
    }

    [Fact]
    public void GesturesFollowDistanceAndTheWaveItemAsksForMoreWaves()
    {
        // With the default seed of 1 the random draws repeat from run to run, and the tutorial is
        // marked complete.
        GameManager game = Play.Start();
        HashSet<int> near = new HashSet<int>();
        HashSet<int> far = new HashSet<int>();
        int waves = 0;
        for (int i = 0; i < 600; i++)
        {
            // At distance 14 only gesture 1 appears. At 1000 two-digit values such as 12 and 34
            // also appear; Play.Satisfy reads them digit by digit, so 12 means an up swipe
            // followed by a right swipe.
            near.Add(game.RequestGestureForAudience(14));
            far.Add(game.RequestGestureForAudience(1000));
            // This is a separate call from the one above, so it takes its own draw. It counts
            // waves at far distance with no item selected, giving the baseline for the second
            // loop.
            waves += game.RequestGestureForAudience(1000) == 1 ? 1 : 0;
        }
        Assert.Equal(new HashSet<int> { 1 }, near);
        Assert.Equal(new HashSet<int> { 1, 2, 3, 4, 12, 34 }, far);

        // Writing the static directly places item 0 in slot 1 without going through the menu. The
        // assertion below needs more than 40 extra waves out of 600 draws, not just any increase.
        CollectionManager.selectedItem1index = 0;
        int wavesWithItem = 0;
        for (int i = 0; i < 600; i++)
        {
            wavesWithItem += game.RequestGestureForAudience(1000) == 1 ? 1 : 0;
        }
        Assert.True(wavesWithItem > waves + 40);
    }

    [Fact]
    public void LivesComeFromLevelAndItemsInvincibilityForgivesAndTooEarlyEndsTheRun()
    {
        // The save sets DataManager.RSe to 2000 and fills both item slots, with items 3 and 18.
        // Together these give the three lives asserted below.
        GameManager game = Play.Start(Play.Save(DataManager.RSe, 2000, "SelectedItem1", 3, "SelectedItem2", 18));
        Play.Do("click GameManager.StartGame");
        Assert.Equal(3, GameManager.maxLives);
        Play.Do("wait until PlayerScript.IsPlayerOnAudience");
        // Play.Wrong sends down when the fan's first digit is 1 and up otherwise, so the swipe
        // never matches the first requested gesture. One life is lost and the fan shows its failed
        // mark.
        Play.Do("swipe " + Play.Wrong());
        Assert.Equal(2, GameManager.lives);
        Assert.True(game.currentAudienceGameObject.GetComponent<AudienceScript>().failedMark.activeSelf);
        Play.WalkOff();
        // This swipe happens with no fan underfoot while invincibilityTime is positive, and lives
        // stay at 2.
        Play.Do("swipe up");
        Assert.True(GameManager.invincibilityTime > 0);
        Assert.Equal(2, GameManager.lives);

        // A second Play.Start restores every static, so this run has default lives and no items.
        // The swipe comes right after a fan is satisfied and before the next one is reached, and
        // it ends the run with the too-early reason.
        game = Play.Start();
        Play.Do("click GameManager.StartGame");
        Play.Satisfy();
        Play.Do("swipe up");
        Assert.False(GameManager.gameOn);
        Assert.True(game.endScreenDeathReasonTooEarly.activeSelf);
    }

    [Fact]
    public void CoinsAndCrystalsAreWorthTheirKindTimesPiggyBankAndXpMultipliers()
    {
        // The save buys the piggy bank and puts item 9 in slot 1. With these, bronze 2 plus silver
        // 10 plus gold 20 makes the 32 coins, the three crystals give 1600 xp, and the top bar
        // reads 2x.
        GameManager game = Play.Start(Play.Save("HasPurchasedPiggyBank", 1, "SelectedItem1", 9));
        Play.Do("click GameManager.StartGame");
        // One collectible is reused for all six kinds. Its collectibleType field is rewritten by
        // reflection before each Collect call.
        CollectibleScript collectible = game.collectibleHolder.transform.GetChild(0).GetComponent<CollectibleScript>();
        foreach (string kind in new[] { "BronzeCoin", "SilverCoin", "GoldCoin", "XpCrystal", "XpCrystalPurple", "XpCrystalWhite" })
        {
            Play.Set(collectible, "collectibleType", kind);
            collectible.Collect();
        }
        Assert.Equal(2, GameManager.coinsBronzeThisGame);
        Assert.Equal(10, GameManager.coinsSilverThisGame);
        Assert.Equal(20, GameManager.coinsGoldThisGame);
        Assert.Equal(32, GameManager.coinsThisGame);
        Assert.Equal(1600, GameManager.xpGemsThisGame);
        Assert.Equal("2x", game.topBarXpMultiplierText.text);
    }

    [Fact]
    public void OnlyABeatenHiscoreIsSavedAndUnlocksTheThemesItPassed()
    {
        // DataManager.RSh starts at 40. Moving the star to x = 120 before EndGame gives 120, which
        // beats 40, so it is stored and the new-hiscore text is shown.
        GameManager game = Play.Start(Play.Save(DataManager.RSh, 40));
        Play.Do("click GameManager.StartGame");
        Play.Satisfy();
        game.playerHolder.transform.position = new Vector2(120, 0);
        game.EndGame(1, 1);
        Assert.Equal(120, PlayerPrefs.GetInt(DataManager.RSh));
        Assert.Equal(Translator.instance.NewHiscore(), game.endScreenScoreText.text);
        // Exactly Theme1 and Theme2 unlock from this score, and the theme holder's child at index
        // 2 shows its new marker.
        Assert.Equal(new[] { "Theme1", "Theme2" }, game.unlockedRewardsList.FindAll(r => r.StartsWith("Theme")));
        Assert.True(CollectionManager.instance.themeContentHolder.transform.GetChild(2).GetComponent<UiElementScript>().newObject.activeSelf);

        Play.Do("click GameManager.CloseEndScreen", "click GameManager.StartGame");
        Play.Satisfy();
        game.playerHolder.transform.position = new Vector2(60, 0);
        // This run ends at 60, below the stored 120. The saved value stays unchanged and the end
        // screen shows the plain score text.
        game.EndGame(-1, -1);
        Assert.Equal(120, PlayerPrefs.GetInt(DataManager.RSh));
        Assert.Equal(Translator.instance.Score(), game.endScreenScoreText.text);
    }

    [Fact]
    public void ChestForAnAdOpensOnlyWhenTheAdFinishesAndTheBackKeyWaitsForTheBubbles()
    {
        GameManager game = Play.Start();
        // Advertisement.result is static, so each ad shown afterwards returns it. With Skipped, no
        // chest opening starts.
        Advertisement.result = ShowResult.Skipped;
        Play.Do("click GameManager.ShowChestScreen", "click GameManager.OpenChestAdButton");
        Assert.False(GameManager.chestOpeningInProgress);
        Advertisement.result = ShowResult.Finished;
        // A back press comes straight after the finished ad, followed by 20 seconds of waiting.
        // The opening is still in progress and its screen is still open.
        Play.Do("click GameManager.OpenChestAdButton", "back", "wait 20");
        Assert.True(GameManager.chestOpeningInProgress);
        Assert.True(game.openChestScreen.activeSelf);
        // Between 4 and 13 bubbles remain, and the loop checks that exactly that many children of
        // the holder are active.
        Assert.InRange(GameManager.bubblesLeftToPop, 4, 13);
        int shown = 0;
        foreach (Transform bubble in game.bubbleContentHolder.transform)
        {
            shown += bubble.gameObject.activeSelf ? 1 : 0;
        }
        Assert.Equal(GameManager.bubblesLeftToPop, shown);
        // chestTimer is read through Play.Get, which looks up public and non-public instance
        // fields by name.
        Assert.True(Play.Get<float>(game, "chestTimer") > 200);
        // Play.Start redirected Console to Play.Output, so analytics lines and pop-ups are checked
        // as captured text.
        Assert.Contains("analytics: RewardedAdvert Chest=1", Play.Output.ToString());
    }

    [Fact]
    public void AGiftDrawnTwiceGivesXpInsteadOfATuber()
    {
        // The save gives DataManager.RSm the value 100 and SkinOwnage a string of thirty 'b'
        // characters. After the first second experience is still 0; after the second it is 100,
        // the duplicate-skin holder is shown and no new skin is counted.
        GameManager game = Play.Start(Play.Save(DataManager.RSm, 100, "SkinOwnage", new string('b', 30)));
        Play.Do("click GameManager.OpenGift", "wait 1");
        Assert.Equal(0, game.experience);
        Play.Do("wait 1");
        Assert.Equal(100, game.experience);
        Assert.True(game.giftOpeningDuplicateSkinHolder.activeSelf);
        Assert.Equal(0, GameManager.newSkinsToNotify);
    }

    [Fact]
    public void SlotSelectorPutsTheItemInTheChosenSlotAndSwapsWithTheOldOne()
    {
        GameManager game = Play.Start(Play.Save(DataManager.RSe, 20000, "SelectedItem1", 0));
        // These two checks pin the level reached from an RSe of 20000 between the slot 2 and slot
        // 3 requirements. The slot visibility asserts below depend on that.
        Assert.True(GameManager.playerLevel + 1 >= GameManager.itemSlot2levelRequirement);
        Assert.True(GameManager.playerLevel + 1 < GameManager.itemSlot3levelRequirement);
        // Item element 1 is pressed twice, and the selector screen ends up open.
        Play.Do("click GameManager.OpenItemSelection", "click CollectionManager.ItemElementPressed 1", "click CollectionManager.ItemElementPressed 1");
        Assert.True(CollectionManager.instance.itemSelectorScreen.activeSelf);
        Assert.True(CollectionManager.instance.itemSelectorItemSlot2.activeSelf);
        Assert.False(CollectionManager.instance.itemSelectorItemSlot3.activeSelf);
        Play.Do("click CollectionManager.ClickSlot2onItemSelector", "wait 1");
        Assert.Equal(1, CollectionManager.selectedItem2index);
        Assert.False(CollectionManager.instance.itemSelectorScreen.activeSelf);

        // Item 1 sits in slot 2 and item 0 in slot 1. SetItem1 swaps them, so item 1 moves to slot
        // 1 and item 0 to slot 2.
        Play.Do("click CollectionManager.SetItem1");
        Assert.Equal(1, CollectionManager.selectedItem1index);
        Assert.Equal(0, CollectionManager.selectedItem2index);
        // Slot 3 is locked at this level, so SetItem3 opens the purchase screen for slot 3.
        Play.Do("click CollectionManager.SetItem3");
        Assert.True(game.purchaseScreenItemSlot3.activeSelf);
    }

    [Fact]
    public void PurchaseScreenFollowsWhatIsOwnedAndProcessedPurchasesGrantIt()
    {
        GameManager game = Play.Start();
        Purchases store = Commands.Find("Purchases").GetComponent<Purchases>();
        // The end-screen advert identifier is set by reflection, so ClickEndScreenAd opens the
        // slot 2 purchase screen, which shows the price as N/A.
        Play.Set(game, "currentEndScreenAdvertIdentifier", "ItemSlot2");
        Play.Do("click GameManager.ClickEndScreenAd");
        Assert.True(game.purchaseScreenItemSlot2.activeSelf);
        Assert.Equal("N/A", game.purchaseScreenPriceText.text);
        // After the slot 2 purchase is processed, the item-slot purchase screen offers slot 3, and
        // AdsOn reads 0.
        store.ProcessPurchase(new PurchaseEventArgs(new Product(Purchases.itemSlot2purchaseString)));
        Play.Do("click GameManager.OpenPurchaseScreen ItemSlot");
        Assert.True(game.purchaseScreenItemSlot3.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("AdsOn"));

        store.ProcessPurchase(new PurchaseEventArgs(new Product(Purchases.tubersGuidePurchaseString)));
        // The tubers guide purchase raises the experience bonus to 2. The skin 5 purchase both
        // grants skin 5 and selects it.
        Assert.Equal(2, game.GetCurrentExperienceBonus());
        store.ProcessPurchase(new PurchaseEventArgs(new Product(Purchases.skin5purchaseString)));
        Assert.True(CollectionManager.instance.OwnsRequestedSkin(5));
        Assert.Equal(5, CollectionManager.selectedSkinIndex);
        // An unknown product id is only logged as a failure.
        store.ProcessPurchase(new PurchaseEventArgs(new Product("somethingelse")));
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'somethingelse'", Play.Output.ToString());
    }

    [Fact]
    public void SkippedOrFailedAdsRewardNothingAndDoNotBlockTheNextAd()
    {
        GameManager game = Play.Start();
        Play.Do("click GameManager.OpenShowAd DoubleXp");
        // A skipped ad and a failed ad in turn both leave the bonus at 1 and the ad screen open. A
        // finished ad after them still pays out.
        Advertisement.result = ShowResult.Skipped;
        Play.Do("click GameManager.WatchAnAdForX");
        Advertisement.result = ShowResult.Failed;
        Play.Do("click GameManager.WatchAnAdForX");
        Assert.Equal(1, game.GetCurrentExperienceBonus());
        Assert.True(game.showAdScreen.activeSelf);
        Assert.Contains("warning: Video was skipped - Do NOT reward the player", Play.Output.ToString());
        Assert.Contains("error: Video failed to show", Play.Output.ToString());
        Advertisement.result = ShowResult.Finished;
        Play.Do("click GameManager.WatchAnAdForX");
        Assert.Equal(2, game.GetCurrentExperienceBonus());
    }

    [Fact]
    public void TutorialFailureStopsWalksBackRenewsTheFanAndHintsTheSecondTime()
    {
        // With tutorialDone false, TutorialCompleted is not written to the fresh save, and the
        // welcome screen leads into the tutorial.
        Play.Start(tutorialDone: false);
        Play.Do("click GameManager.SelectEnglishOnWelcomeScreen", "click GameManager.PressPlayFromWelcomeScreen");
        Play.Satisfy();
        Play.Satisfy();
        // The first two fans are satisfied and the third is failed on purpose.
        Play.Do("wait until PlayerScript.IsPlayerOnAudience");
        Play.Do("swipe " + Play.Wrong());
        AudienceScript fan = GameManager.instance.currentAudienceGameObject.GetComponent<AudienceScript>();
        Assert.True(TutorialManager.emergencyStopActive);
        Assert.Same(fan.gameObject, TutorialManager.instance.failedAudience);
        Assert.Contains("pop-up: Oops! Let's try that again!", Play.Output.ToString());
        // After 1.5 seconds the star walks in reverse. WaitForRetry then lets the stop clear, the
        // fan is renewed with failedThis false, and the star stands behind the fan again.
        Play.Do("wait 1.5");
        Assert.True(GameManager.reverseActive);
        WaitForRetry();
        Assert.False(fan.failedThis);
        Assert.True(GameManager.instance.playerHolder.transform.position.x < fan.transform.position.x);
        Play.Satisfy();
        Assert.True(fan.satisfied);

        // The fourth fan is satisfied. At the fifth, down is swiped twice with a retry in between;
        // afterwards the requirement is 1, the wave hint is printed and lives read 1.
        Play.Satisfy();
        Play.Do("wait until PlayerScript.IsPlayerOnAudience", "swipe down");
        WaitForRetry();
        Play.Do("wait until PlayerScript.IsPlayerOnAudience", "swipe down");
        Assert.Equal(1, GameManager.currentGestureRequirement);
        Assert.Contains("pop-up: Oops! Swipe up to wave!", Play.Output.ToString());
        Assert.Equal(1, GameManager.lives);
    }

    static void WaitForRetry()
    {
        // The loop is capped at 600 frames so a stop that never clears ends in a failed assert
        // rather than an endless loop.
        for (int i = 0; i < 600 && TutorialManager.emergencyStopActive; i++)
        {
            Commands.Frame();
        }
        Assert.False(TutorialManager.emergencyStopActive);
    }

    [Fact]
    public void BackKeyAdvancesRewardsClosesWelcomeBackAndDoesNothingMidRun()
    {
        // A SessionsAmount of 1 in the save makes the welcome-back screen show at start.
        string save = Play.Save("SessionsAmount", 1);
        GameManager game = Play.Start(save);
        Assert.True(game.welcomeBackScreen.activeSelf);
        // Two rewards are added directly. The first back press closes only the welcome-back
        // screen, the second removes one reward, and the third closes the reward screen.
        game.unlockedRewardsList.AddRange(new[] { "Heart2", "ItemSlot2" });
        Play.Do("click GameManager.ShowRewardScreen", "back");
        Assert.False(game.welcomeBackScreen.activeSelf);
        Assert.Equal(2, game.unlockedRewardsList.Count);
        Play.Do("back");
        Assert.Single(game.unlockedRewardsList);
        Play.Do("back");
        Assert.False(game.rewardScreen.activeSelf);
        // With nothing else open, back opens the quit prompt and a second press closes it.
        Play.Do("back");
        Assert.True(game.wannaQuitScreen.activeSelf);
        Play.Do("back");
        Assert.False(game.wannaQuitScreen.activeSelf);

        // During a run, back opens no prompt and the run continues.
        Play.Do("click GameManager.StartGame", "back");
        Assert.False(game.wannaQuitScreen.activeSelf);
        Assert.True(GameManager.gameOn);
    }

    [Fact]
    public void TamperedSaveIsWipedButAnHonestOneIsKept()
    {
        // An RSm of 5000 on its own is kept and the menu is shown.
        GameManager game = Play.Start(Play.Save(DataManager.RSm, 5000));
        Assert.Equal(5000, PlayerPrefs.GetInt(DataManager.RSm));
        Assert.True(game.menuHolder.activeSelf);

        // With DataManager.FSmoney set alongside RSm, the start shows the modification pop-up,
        // resets RSm to 0 and opens the welcome screen.
        game = Play.Start(Play.Save(DataManager.FSmoney, 999, DataManager.RSm, 5000));
        Assert.Contains("pop-up: Save modification detected!", Play.Output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt(DataManager.RSm));
        Assert.True(game.welcomeScreen.activeSelf);
    }
}
