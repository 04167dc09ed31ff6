/*
 * Drives the menu flow through the test harness. Each test boots or relaunches the game and
 * installs the menu content the scene lacks. It then sets player progress directly on the shared
 * player data, invokes button handlers, and advances simulated time with Harness.Wait before
 * asserting on UI state. The helpers chain: ToPreLevel calls ToLevelSelect, which calls ToMap,
 * WinLevels and AddKitchen before opening the first cuisine. AddMenuContent runs after every boot
 * because it replaces arrays on scene singletons. AddKitchen must run before a card opens a
 * cuisine, so each test that taps a card calls it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menus: world map, choosing a cuisine, level select, the pre-level screen, power-ups and the start of a level.
public class MenuTests
{
    /// <summary>
    /// Expression-bodied, so each access reads the current root and player data again and follows
    /// the instances a new boot or launch creates.
    /// </summary>
    static UIRoot UI => UIRoot.root;
    static PlayerData Data => meGameController.playerDaya;

    [Fact]
    public void WorldMapShowsStarsPerCardAndUnlocksTheCuisineTheStarsReach()
    {
        // The first cuisine gets 9 stars and the story is marked played, so ToMap does not skip
        // it. Save runs before the relaunch so the map is built from the saved profile.
        Harness.Boot();
        Data.iCurrentStars[0] = 9;
        Data.isStoryPlayed = true;
        meGameController.controller.Save();
        ToMap(relaunch: true);
        UIWorldmap map = UI.worldMap;
        // Each text is the cuisine's stars over its maximum from iCusineMaxStars in AddMenuContent
        // (180, 180, 288, 288).
        Assert.Equal(new[] { "9/180", "0/180", "0/288", "0/288" }, map.card.Select(c => c.txStars.text));
        // Cuisine three unlocks at 30 stars (iCusineUnlockLevels), so with 9 stars its banner
        // reads 9 out of 30.
        Assert.Equal("9 out of 30", map.moreLevels[2].txMsg.text);
        Assert.True(map.moreLevels[2].banner.activeSelf);
        // The fourth card's unlock level is -1, and it shows the coming-soon banner rather than a
        // star goal.
        Assert.True(map.moreLevels[3].bannerComing.activeSelf);
        // The unlock of the second cuisine is played out over time, so the checks below wait for
        // it.
        Harness.Wait(4);
        // 9 stars reach cuisine two's unlock level of 9, so its card opens, drops its lock, takes
        // the introduced sprite, plays the unlock sound and shows UI tutorial 12.
        Assert.True(map.card[0].btn.interactable);
        Assert.True(map.card[1].btn.interactable);
        Assert.False(map.card[1].lockObject.activeSelf);
        Assert.False(map.moreLevels[1].banner.activeSelf);
        Assert.Same(map.introducedSprite[1], map.card[1].btnImage.sprite);
        Assert.Contains(UI.uiAudio.uiCuisineUnlock, UI.UiAudioSource.oneShots);
        // The third card stays locked because 9 is below its unlock level of 30.
        Assert.False(map.card[2].btn.interactable);
        Assert.Equal("Southern Delight is open!", UI.tutorial.txDialog.text);
        Assert.True(map.settingsButton.activeSelf);

        // Feedback on a locked card's coming-soon object plays the locked animation and the tap
        // sound.
        map.moreLevels[2].Feedback();
        Assert.Contains("locked", map.moreLevels[2].lockObj.GetComponent<Animator>().triggers);
        Assert.Contains(UI.uiAudio.playButtonTap, UI.UiAudioSource.oneShots);
    }

    // The start's scene keeps each part under the panel that shows it.
    [Fact]
    public void ANewPlayersMapShowsNoPartOfAHiddenPanelAndOneSupplyIcon()
    {
        // Boots without AddMenuContent and reads the scene as text lines, one per shown part.
        Harness.BootToWorldMap();
        string[] screen = GameScene.Screen().Split('\n');
        // No line may belong to the pause menu or the daily challenge panel while those panels are
        // hidden.
        Assert.DoesNotContain(screen, l => l.Contains("pausemenu/") || l.Contains("dailyChallange/"));
        Assert.Single(screen, l => l.Contains("SupplyIcon"));
    }

    [Fact]
    public void ChoosingACuisineLoadsItsKitchenAndOpensItsLevelSelectAfterHalfASecond()
    {
        // Two won levels keep Northern from forcing its first levels, so the card opens the level
        // select instead of a level.
        ToMap();
        WinLevels(2);
        Assert.True(UI.worldMap.settingsButton.activeSelf);
        AddKitchen();
        UI.worldMap.card[0].btn.onClick.Invoke();
        // At 0.4 s the map has only been told to animate out. By 0.6 s the level select has
        // replaced it.
        Harness.Wait(0.4f);
        Assert.False(UI.levelSelect.root.activeSelf);
        Assert.Contains("Out", UI.worldMap.root.GetComponent<Animator>().triggers);
        Harness.Wait(0.2f);
        Assert.True(UI.levelSelect.root.activeSelf);
        Assert.False(UI.worldMap.root.activeSelf);
        Assert.Equal("NORTHERN DELIGHT", UI.levelSelect.cuisineLebelDisplay.text);
        Assert.Equal(EnumCusine.Northen, meGameController.CurrentCusine);
        // Opening the cuisine marks it introduced, and the settings button is hidden away from the
        // map.
        Assert.True(meGameController.CuisineInfo.isCuisineIntroduced);
        Assert.False(UI.worldMap.settingsButton.activeSelf);
    }

    [Fact]
    public void NorthernForcesItsFirstTwoLevelsAndTheMapPointsANewPlayerToItsCard()
    {
        ToMap();
        // A new player has no won levels, so tutorial 11 points at the first card.
        UItutorial tut = UI.tutorial;
        Assert.True(tut.root.activeSelf);
        Assert.Equal("Tap here to start cooking!", tut.txDialog.text);
        AddKitchen();
        // The tap closes the tutorial and, with no levels won, goes straight into level 1 as an
        // in-game tutorial without showing the level select.
        UI.worldMap.card[0].btn.onClick.Invoke();
        Assert.False(tut.root.activeSelf);
        Harness.Wait(1.2f);
        Assert.False(UI.levelSelect.root.activeSelf);
        Assert.Equal(1, LevelConfigure.getInstance.currentLevel.levelNumber);
        Assert.Equal(meGameController.GameState.TutorialIngame, meGameController.controller.gameState);
        Assert.False(UI.worldMap.root.activeSelf);

        // After a new boot with one level won, the forced level is 2. It opens on the pre-level
        // screen without a back button, so the player cannot leave.
        ToMap();
        WinLevels(1);
        AddKitchen();
        UI.worldMap.OnCardSelectPlay(1);
        Harness.Wait(2);
        Assert.Equal(2, LevelConfigure.getInstance.currentLevel.levelNumber);
        Assert.True(UI.preLevelSelect.root.activeSelf);
        Assert.False(UI.preLevelSelect.backButtonObject.activeSelf);
        Assert.False(UI.levelSelect.root.activeSelf);
    }

    [Fact]
    public void LevelSelectShowsItsDaysAndStarsAndOpensAPickedLevel()
    {
        // Fourteen won levels make 15 the next level. Level 15 is on the second day page, so only
        // dayObjs[1] is active.
        ToLevelSelect(14);
        UILevelSelect ls = UI.levelSelect;
        Assert.Equal(new[] { false, true, false, false, false }, ls.dayObjs.Select(d => d.activeSelf));
        // Level numbers show with two digits, and each won level shows the 2 stars WinLevels gives
        // it.
        Assert.Equal("01", Card(1).levelText.text);
        Assert.Equal(2, Card(1).stars.Count(s => s.activeSelf));
        // The next level (15) can be tapped and the one after it (16) cannot.
        Assert.True(Card(15).GetComponent<Button>().interactable);
        Assert.False(Card(16).GetComponent<Button>().interactable);
        Assert.True(ls.leftButton.interactable && ls.rightButton.interactable);

        Assert.Equal("DAY 2", ls.daysLebelDisplay.text);
        // Paging right and left moves one day each way, updating the label and the single active
        // day page after the 1 s transition.
        ls.rightButton.onClick.Invoke();
        Harness.Wait(1);
        Assert.Equal("DAY 3", ls.daysLebelDisplay.text);
        Assert.Equal(new[] { false, false, true, false, false }, ls.dayObjs.Select(d => d.activeSelf));
        ls.leftButton.onClick.Invoke();
        Harness.Wait(1);
        Assert.Equal("DAY 2", ls.daysLebelDisplay.text);
        Assert.Equal(new[] { false, true, false, false, false }, ls.dayObjs.Select(d => d.activeSelf));

        // Level 15 is on day 2 because (15 - 1) / 12 = 1 is the second page. The tap also disables
        // the market button until the pre-level screen is left.
        Card(15).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(15, LevelConfigure.getInstance.currentLevel.levelNumber);
        Assert.Equal(15, meGameController.CuisineInfo.currentLevel);
        Assert.Equal(2, meGameController.CuisineInfo.day);
        Assert.False(ls.market.interactable);
        Harness.Wait(0.6f);
        Assert.True(UI.preLevelSelect.root.activeSelf);
        Assert.False(ls.root.activeSelf);
        Assert.Equal("LEVEL 15", UI.preLevelSelect.levelNumber.text);

        // Going back from the pre-level screen reopens the level select and enables the market
        // again.
        UI.preLevelSelect.OnBackButton();
        Harness.Wait(0.6f);
        Assert.False(UI.preLevelSelect.root.activeSelf);
        Assert.True(ls.root.activeSelf);
        Assert.True(ls.market.interactable);
    }

    [Fact]
    public void LevelSelectBackReturnsToTheWorldMap()
    {
        // After the back button, a tap on a level card still in view opens no pre-level screen,
        // and the map returns.
        ToLevelSelect(2);
        UI.levelSelect.OnBackButton();
        Card(3).GetComponent<Button>().onClick.Invoke();
        Harness.Wait(0.6f);
        Assert.False(UI.levelSelect.root.activeSelf);
        Assert.False(UI.preLevelSelect.root.activeSelf);
        Assert.True(UI.worldMap.root.activeSelf);
    }

    /// <summary>
    /// Five supplies count as running low for the gift when the cuisine opens.
    /// </summary>
    [Fact]
    public void TheFiftySuppliesGiftComesOnceWhenSuppliesRunLow()
    {
        ToMap();
        WinLevels(2);
        Data._supplies = 5;
        AddKitchen();
        // With low supplies the gift popup comes before the level select.
        UI.worldMap.OnCardSelectPlay(1);
        Harness.Wait(1);
        UIPopupInfo info = UI.popups.infopopup;
        Assert.False(UI.levelSelect.root.activeSelf);
        Assert.True(info.AnimationPrefeb.activeSelf);
        Assert.Equal("TAP TO OPEN", info.suplyTextFeedback.GetComponent<Text>().text);

        // Opening the gift shows its message at once but pays only when the 6 s animation ends: 5
        // + 50 = 55, with the HUD updated and the level select shown.
        info.ShowSpecialRewardPopup();
        Harness.Wait(1);
        Assert.Equal("HERE IS A GIFT OF 50 SUPPLIES", info.suplyTextFeedback.GetComponent<Text>().text);
        Assert.Equal(5, Data._supplies);
        Harness.Wait(6);
        Assert.Equal(55, Data._supplies);
        Assert.Equal("55", UI.hud.worldHud.txSupplies.text);
        Assert.False(info.AnimationPrefeb.activeSelf);
        Assert.True(UI.levelSelect.root.activeSelf);

        // Supplies are set low again, but the gift was already given, so reopening the cuisine
        // shows the level select and pays nothing.
        Data._supplies = 5;
        UI.levelSelect.OnBackButton();
        Harness.Wait(1);
        UI.worldMap.OnCardSelectPlay(1);
        Harness.Wait(1);
        Assert.True(UI.levelSelect.root.activeSelf);
        Assert.False(info.AnimationPrefeb.activeSelf);
        Assert.Equal(5, Data._supplies);
    }

    [Fact]
    public void PreLevelScreenShowsTheLevelAndOffersItsPowerUp()
    {
        // Seven won levels make 8 the next level, which offers the first power-up from PowerData.
        // Its video button is shown and its coin button hidden.
        ToPreLevel(8);
        UIPreLevelSelect pl = UI.preLevelSelect;
        Assert.Equal("LEVEL 8", pl.levelNumber.text);
        Assert.Equal("NORTHERN DELIGHT", pl.headerName.text);
        Assert.True(pl.powerBlock.root.activeSelf);
        Assert.Equal("GUARANTEED TIP", pl.powerBlock.txname.text);
        Assert.Equal("Every customer leaves a tip", pl.powerBlock.txDescription.text);
        Assert.True(pl.powerUpObject.activeSelf);
        Assert.False(pl.levelObjective.activeSelf);
        Assert.False(pl.powerBlock.objSelected.activeSelf);
        Assert.True(pl.videoAdsButton.activeSelf);
        Assert.False(pl.spendCoinsButton.activeSelf);
        Assert.True(pl.backButtonObject.activeSelf);

        // Once level 8 is won, reopening it is a replay, which shows the level objective instead
        // of the power-up block.
        pl.OnBackButton();
        Harness.Wait(0.6f);
        WinLevels(8);
        Card(8).GetComponent<Button>().onClick.Invoke();
        Harness.Wait(0.6f);
        Assert.False(pl.powerBlock.root.activeSelf);
        Assert.True(pl.levelObjective.activeSelf);
    }

    [Fact]
    public void PowerUpByAFinishedVideo()
    {
        ToPreLevel(8);
        UIPreLevelSelect pl = UI.preLevelSelect;
        // Online sets both conditions the connectivity check needs. The finally block puts them
        // back so later tests run offline.
        Online(true);
        try
        {
            // The request finds no ad to show and says so, yet the button stays usable. The
            // listener call then reports a finished video.
            pl.OnVideoAdRequested();
            Assert.Equal("No Ads Available!", UI.popups.infopopup.txHeader.text);
            Assert.True(pl.videoAdsButton.GetComponent<Button>().interactable);
            Heyzap.HZIncentivizedAd.displayListener("incentivized_result_complete", "");
        }
        finally { Online(false); }
        // The finished video grants the power-up for level 8, counts one ad watched and takes no
        // coins from the 1000.
        Assert.Contains(8, meGameController.CuisineInfo.lvlswithPowerUps);
        Assert.True(mePowerUpController.getInstance.isPowerUpActivated);
        Assert.True(pl.powerBlock.objSelected.activeSelf);
        Assert.False(pl.videoAdsButton.activeSelf);
        Assert.Equal(1, meGameController.CuisineInfo.adsWatchedForPowerups);
        Assert.Equal(1000, Data._coins);
    }

    [Fact]
    public void PowerUpByCoinsTakesTheCoinsAndIsRefusedShortOfCoins()
    {
        ToPreLevel(8);
        UIPreLevelSelect pl = UI.preLevelSelect;
        // 1200 - 700 below shows the power-up costs 500, so 499 is one coin short: the refusal
        // changes nothing.
        Data._coins = 499;
        pl.OnPurchasePowerup();
        Assert.Equal("Insufficient!", UI.popups.infopopup.txHeader.text);
        Assert.Equal("You do not have enough coins", UI.popups.infopopup.txMessage.text);
        Assert.Equal(499, Data._coins);
        Assert.False(mePowerUpController.getInstance.isPowerUpActivated);
        Assert.DoesNotContain(8, meGameController.CuisineInfo.lvlswithPowerUps);

        Data._coins = 1200;
        pl.OnPurchasePowerup();
        Assert.Equal(700, Data._coins);
        Assert.Equal("700", UI.hud.worldHud.txCoins.text);
        Assert.Contains(8, meGameController.CuisineInfo.lvlswithPowerUps);
        Assert.True(mePowerUpController.getInstance.isPowerUpActivated);
        Assert.True(pl.powerBlock.objSelected.activeSelf);
        Assert.False(pl.spendCoinsButton.activeSelf);
    }

    [Fact]
    public void AButtonOfAFinishedUITutorialStepNoLongerMovesTheTutorial()
    {
        ToMap();
        UItutorial tut = UI.tutorial;
        // Two bare buttons each get a one-step UI tutorial of their own (ids 98 and 99).
        GameObject first = new GameObject("First"), second = new GameObject("Second");
        first.AddComponent<Button>();
        second.AddComponent<Button>();
        tut.StartUITutorial(Tutorial(98, first, "Tap the first button"));
        // Tapping the first step's button ends that tutorial and hides the panel.
        first.GetComponent<Button>().onClick.Invoke();
        Assert.False(tut.root.activeSelf);
        tut.StartUITutorial(Tutorial(99, second, "Tap the second button"));
        // While tutorial 99 waits on the second button, a tap on the first button changes nothing,
        // and the panel keeps the second dialog.
        first.GetComponent<Button>().onClick.Invoke();
        Assert.True(tut.root.activeSelf);
        Assert.Equal("Tap the second button", tut.txDialog.text);
    }

    [Fact]
    public void PowerUpIsFreeInThePowerUpTutorialLevel()
    {
        // Level 3 runs UI tutorial 13, which points at tutRefObject. The power-up is offered
        // through the free button, not for coins.
        ToPreLevel(3);
        UIPreLevelSelect pl = UI.preLevelSelect;
        Assert.True(pl.freeButtonObj.activeSelf);
        Assert.False(pl.spendCoinsButton.activeSelf);
        Assert.True(pl.powerBlock.root.activeSelf);
        Assert.True(UI.tutorial.root.activeSelf);

        // Tapping the tutorial's target makes the free button usable. GiveFreePowerup then selects
        // the power-up, records tutorial 13 as finished and takes no coins.
        pl.tutRefObject.GetComponent<Button>().onClick.Invoke();
        Assert.True(pl.freeButtonObj.GetComponent<Button>().interactable);
        pl.GiveFreePowerup();
        Assert.False(pl.freeButtonObj.activeSelf);
        Assert.True(pl.powerBlock.objSelected.activeSelf);
        Assert.Contains(3, meGameController.CuisineInfo.lvlswithPowerUps);
        Assert.Contains(13, meGameController.CuisineInfo.listUiTutorialID);
        Assert.Equal(1000, Data._coins);
        Assert.False(UI.tutorial.root.activeSelf);
    }

    [Fact]
    public void StartingALevelShowsItsFileValuesAndRunsIt()
    {
        ToPreLevel(8);
        UIPreLevelSelect pl = UI.preLevelSelect;
        // Zero supplies and the level still starts, and the supply count stays at 0.
        Data._supplies = 0;
        // The play button is disabled from the tap on. The game info popup comes after about half
        // a second.
        pl.OnPlayButton(pl.playButton);
        Assert.False(pl.playButton.interactable);
        Harness.Wait(0.55f);
        UIGameInfo info = UI.popups.gameInfo;
        // Time, customer count and coin goal come from level 8's file: 02:15 is 135 seconds.
        Assert.Equal("02:15", info.timeInfoText.text);
        Assert.Equal("10", info.customerInfoText.text);
        Assert.Equal("80", info.coinsInfoText.text);
        Assert.True(info.startObject.activeSelf);
        Assert.False(pl.root.activeSelf);
        Harness.Wait(0.2f);
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
        Assert.True(UI.hud.ingameHud.root.activeSelf);
        Assert.False(UI.hud.worldHud.root.activeSelf);
        Assert.Equal(0, Data._supplies);
        // Each started level adds one to the session count that the rate-us prompt reads.
        Assert.Equal(1, pl.LevelsPlayedInCurrentSession);
        // The three star goals are 80, 120 and 160 coins. A score of 125 passes the second goal
        // but not the third, which gives 2 stars and two filled HUD stars.
        Assert.Equal(new[] { 80f, 120f, 160f }, new[] { 0, 1, 2 }.Select(MeCoinCounter.GetGoalValue));
        MeCoinCounter.IncrementCoinScore(125);
        Assert.Equal(2, MeCoinCounter.GetStarsValue());
        Assert.Equal(new[] { true, true, false }, UI.hud.ingameHud.starsFill.Select(s => s.activeSelf));
    }

    [Fact]
    public void PlayIsRefusedWhenSuppliesAreShortOfTheLevelCost()
    {
        ToPreLevel(8);
        UIPreLevelSelect pl = UI.preLevelSelect;
        // Four supplies against a cost of 5 open the supply shop instead of the level, re-enable
        // the play button and take nothing.
        Data._PerGameSupplyCost = 5;
        Data._supplies = 4;
        pl.OnPlayButton(pl.playButton);
        Harness.Wait(1);
        Assert.True(UI.shop.root.activeSelf);
        Assert.True(UI.shop.supplyShop.activeSelf);
        Assert.True(pl.playButton.interactable);
        Assert.Equal(meGameController.GameState.Menu, meGameController.controller.gameState);
        Assert.Equal(4, Data._supplies);

        // With unlimited life bought, the same shortfall no longer blocks play, and the 4 supplies
        // are not spent.
        Data.isUnlimitedLifePurchased = true;
        pl.OnPlayButton(pl.playButton);
        Harness.Wait(1);
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
        Assert.Equal(4, Data._supplies);
    }

    [Fact]
    public void ALevelThatUnlocksADishStartsTheInGameTutorial()
    {
        // Level 5 unlocks a dish, so play starts it as an in-game tutorial.
        ToPreLevel(5);
        UIPreLevelSelect pl = UI.preLevelSelect;
        pl.OnPlayButton(pl.playButton);
        Harness.Wait(1);
        Assert.True(pl.IsTutorialLevel);
        Assert.Equal(meGameController.GameState.TutorialIngame, meGameController.controller.gameState);
        Assert.True(meGameController.controller.isInGameTutorial());
        // The tutorial's back panel comes after about 3.2 s. After another 3.2 s the food process
        // popup shows item 4's name.
        Harness.Wait(3.2f);
        Assert.True(UI.tutorial.tutorialBackPanel.activeSelf);
        Harness.Wait(3.2f);
        Assert.True(UI.popups.foodProcess.root.activeSelf);
        Assert.Equal(LevelConfigure.getItemByID(4).itemName, UI.popups.foodProcess.headerText.text);
        // The level tutorial is not yet recorded as finished at this point.
        Assert.DoesNotContain(5, meGameController.CuisineInfo.listLevelTutorialsFinished);
    }

    [Fact]
    public void TheCuisineStoryShowsOnceWhenACuisineStarts()
    {
        ToMap();
        UIProgressiveStoryController story = UIProgressiveStoryController.instance;
        // A single cuisine-start story element for Northern with id 7 replaces whatever the scene
        // held.
        story.StoryElements = new List<StoryElement> { new StoryElement { storyId = 7, cusine = EnumCusine.Northen, PrefebName = "North", Dialogue = "Priya opens her first kitchen.", pStoryType = PStoryType.CusineStart } };
        WinLevels(2);
        AddKitchen();
        UI.worldMap.OnCardSelectPlay(1);
        Harness.Wait(1);
        Assert.True(story.root.activeSelf);
        Assert.Equal("Priya opens her first kitchen.", story.StoryText.text);
        // A click before the story's 4.5 s has passed does not close it. A click after does,
        // within the 1.1 s that follows.
        story.StoryClicked();
        Assert.True(story.root.activeSelf);
        Harness.Wait(4.5f);
        story.StoryClicked();
        Harness.Wait(1.1f);
        Assert.False(story.root.activeSelf);
        // The shown story id is recorded once, so reopening the cuisine below does not show it
        // again.
        Assert.Equal(new[] { 7 }, Data.pStoryShown);

        UI.levelSelect.OnBackButton();
        Harness.Wait(1);
        UI.worldMap.OnCardSelectPlay(1);
        Harness.Wait(1);
        Assert.False(story.root.activeSelf);
    }

    // Boots (or relaunches) up to the world map, adding the menu content that no written scene holds.
    static void ToMap(bool relaunch = false)
    {
        // Launch reads the saved profile while Boot starts fresh, and ToMap's callers pick between
        // them with relaunch.
        if (relaunch) Harness.Launch(); else Harness.Boot();
        AddMenuContent();
        // Ten seconds let the load finish. A new player's intro story is skipped, and two more
        // seconds let the map settle.
        Harness.Wait(10);
        if (!Data.isStoryPlayed) meMainStory.Instance.SkipStory();
        Harness.Wait(2);
    }

    /// <summary>
    /// Opens Northern through OnCardSelectPlay(1), whose ids start at 1. With fewer than two won
    /// levels the cuisine forces a level instead, as the Northern test shows.
    /// </summary>
    static void ToLevelSelect(int won)
    {
        ToMap();
        WinLevels(won);
        AddKitchen();
        UI.worldMap.OnCardSelectPlay(1);
        Harness.Wait(1);
    }

    /// <summary>
    /// Wins every level before the given one, so it is the next playable level, then taps its card.
    /// </summary>
    static void ToPreLevel(int level)
    {
        ToLevelSelect(level - 1);
        Card(level).GetComponent<Button>().onClick.Invoke();
        Harness.Wait(1);
    }

    /// <summary>
    /// Replaces the first cuisine's level list with levels 1..n, each with 2 stars and not new. n =
    /// 0 gives an empty list.
    /// </summary>
    static void WinLevels(int n) => Data.CuisinData[0].levels = Enumerable.Range(1, n)
        .Select(i => new PlayerData.Level { levelNumber = i, levelStars = 2, isNewLevel = false }).ToList();

    /// <summary>
    /// Twelve cards per day page: level 15 gives page (15 - 1) / 12 = 1 and child (15 - 1) % 12 =
    /// 2. Levels past 60 fall outside the five pages.
    /// </summary>
    static UILevelCard Card(int level) =>
        UI.levelSelect.dayObjs[(level - 1) / 12].transform.GetChild((level - 1) % 12).GetComponent<UILevelCard>();

    /// <summary>
    /// The connectivity check needs both network reachability and the downloaded data flag, as the
    /// offline shop test in ServicesTests shows.
    /// </summary>
    static void Online(bool on)
    {
        Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        meGameController.controller.pluginManager.downloadedVypeData = on;
    }

    // World map cards, the cuisine unlock levels, daily tasks and their period, the supply effect, level pages with 12 cards a day, the HUD stars, power-ups and UI tutorials.
    static void AddMenuContent()
    {
        // Unlock star counts per cuisine: 0 for Northern, 9 and 30 for the next two, and -1 for
        // the fourth, which the map treats as coming soon.
        meLevelController.instance.iCusineUnlockLevels = new[] { 0, 9, 30, -1 };
        meLevelController.instance.iCusineMaxStars = new[] { 180, 180, 288, 288 };
        mePowerUpController.getInstance.PowerData = new[] {
            new PowerUpsData { id = 1, typePower = EnumPowerUps.Guranteed_Tip, name = "GUARANTEED TIP", details = "Every customer leaves a tip" },
            new PowerUpsData { id = 2, typePower = EnumPowerUps.Cooking_Boost, name = "COOKING BOOST", details = "Faster cooking" } };
        // Three daily tasks, one per rarity, take ids 0, 1 and 2 from their position.
        meDailyChallengeController.dailyData.avaliableList.AddRange(new[] { TaskType.Common, TaskType.Rare, TaskType.Epic }.Select((t, i) =>
            new meTask { id = i, name = "Serve", taskName = DailyTaskName.customerServed, description = "Serve 5 customers", taskType = t, taskQuantity = 5, cusineNumber = 1, levelNumber = 1, rewardCoinCount = 50 }));
        // 86400 seconds makes the daily task period one day.
        dcOperationManager.instance.waitTime = 86400;
        // The supply fly effect is a pooled prefab of 5. It is created inactive, so the pool's
        // copies start hidden.
        GameObject supply = new GameObject("supply");
        supply.SetActive(false);
        supply.AddComponent<UIFlyToPos>();
        meVFXController.vfxController.vfxObjectPrefabs = new[] { new meVFXController.VFXObject { vfxPrefab = supply, amountToPool = 5 } };
        UIWorldmap map = UI.worldMap;
        // Held is set before the arrays are replaced. Fill gives the new arrays their elements on
        // the map object, since the loop below reads them at once.
        EngineLoop.Held = true;
        map.card = new UIWorldmap.Cards[4];
        map.moreLevels = new UIComingSoon[4];
        map.introducedSprite = new Sprite[4];
        EngineLoop.Fill(map.gameObject);
        for (int i = 0; i < 4; i++)
        {
            // A copy of the index is taken per pass so each listener keeps its own 1-based card id
            // instead of the shared loop variable.
            int id = i + 1;
            map.moreLevels[i].ID = i;
            // Each coming-soon object keeps a 0-based ID and sits under its card's button.
            map.moreLevels[i].transform.SetParent(map.card[i].btn.transform, false);
            map.card[i].btn.onClick.AddListener(() => UI.worldMap.OnCardSelectPlay(id));
        }
        UILevelSelect ls = UI.levelSelect;
        EngineLoop.Held = true;
        ScrollRect scroll = ls.panel.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)new GameObject("content").transform;
        scroll.content.SetParent(ls.panel.transform, false);
        ls.cardImageSprite = new Sprite[4];
        ls.dayObjs = new GameObject[5];
        ls.rightButton.onClick.AddListener(ls.OnNextButton);
        ls.leftButton.onClick.AddListener(ls.OnPreviousButton);
        // Five day pages of twelve cards each, named Level1 to Level60 so Card can find them by
        // position.
        for (int d = 0; d < 5; d++)
        {
            ls.dayObjs[d] = new GameObject("Day" + (d + 1));
            ls.dayObjs[d].transform.SetParent(scroll.content, false);
            for (int j = 0; j < 12; j++)
            {
                GameObject c = new GameObject("Level" + (d * 12 + j + 1));
                c.transform.SetParent(ls.dayObjs[d].transform, false);
                c.AddComponent<Image>();
                UILevelCard card = c.AddComponent<UILevelCard>();
                // The listener captures this pass's card, so each button selects its own level.
                c.AddComponent<Button>().onClick.AddListener(() => UI.levelSelect.OnLevelSelect(card));
                card.stars = new GameObject[3];
                card.starsBase = new GameObject[3];
            }
        }
        EngineLoop.Fill(ls.gameObject);
        UI.hud.ingameHud.starsFill = Enumerable.Range(1, 3).Select(i => new GameObject("Star" + i)).ToArray();
        foreach (GameObject star in UI.hud.ingameHud.starsFill) star.transform.SetParent(UI.hud.transform, false);
        UIPreLevelSelect pl = UI.preLevelSelect;
        // tutRefObject gets a Button so tutorial 13 has a target to tap in the free power-up test.
        pl.tutRefObject.AddComponent<Button>();
        pl.tutRefObject.name = "TutRef";
        new GameObject("Pointer_Spine").transform.SetParent(UI.tutorial.rectangularFocus, false);
        // Ids 11, 12 and 13 are the tutorials the map card, the unlocked second card and the free
        // power-up tests expect.
        TutorialController.Instance.UItutorialData = new[] {
            Tutorial(11, map.card[0].btn.gameObject, "Tap here to start cooking!"),
            Tutorial(12, map.card[1].btn.gameObject, "Southern Delight is open!"),
            Tutorial(13, pl.tutRefObject, "Here is a free power-up!") };
    }

    /// <summary>
    /// Builds a tutorial with one unit pointing at the object, with the given dialog and no
    /// actions.
    /// </summary>
    static TutorialController.TutorialData Tutorial(int id, GameObject obj, string dialog) => new TutorialController.TutorialData {
        id = id, DataUnit = new[] { new TutorialController.TutorialUnit { obj = obj, dialog = dialog, actions = new TutorialController.TutorialAction[0] } } };

    // The Northern kitchen the cuisine card loads: its plates, decor and drink station.
    static void AddKitchen()
    {
        EngineLoop.Held = true;
        // The Northern kitchen object, with its geometry and kitchen controller, is what a cuisine
        // card loads.
        GameObject k = new GameObject("Section_Geomatry_Cusine1");
        meSectionGeomatry geo = k.AddComponent<meSectionGeomatry>();
        geo.kitchenController = k.AddComponent<meNorthernKitchenController>();
        // Each decor type gets two upgrade levels: a default one and one costing 500 coins.
        geo.kitchenController.decorUpgrades = Enum.GetValues(typeof(DataConst.enDecor)).Cast<DataConst.enDecor>().Select(t =>
            new UIDecorUpgrades { type = t, upgrades = new[] { new DecorUpgrade(), new DecorUpgrade { coinCost = 500 } } }).ToArray();
        GameObject drink = new GameObject("DrinkStation");
        drink.transform.SetParent(k.transform, false);
        drink.AddComponent<BoxCollider>();
        meDrinkStation drinks = drink.AddComponent<meDrinkStation>();
        // The drink station is active from level 4 on, uses process 6 and has a single upgrade
        // with 2 s processing and capacity 1.
        drinks.iActiveLvl = 4;
        drinks.processID = 6;
        drinks.upgrades = new[] { new Upgrades { processTime = 2, capacity = 1 } };
        new GameObject("Progress").AddComponent<UIKitchenItemProgress>().transform.SetParent(drink.transform, false);
        EngineLoop.Fill(k);
        // Raw item plates are added after Fill, which created the plate objects.
        foreach (GameObject p in geo.kitchenController.platesForRowItem) p.AddComponent<meRawItemPlate>();
        // The food item is added only when missing, so calling AddKitchen again does not stack a
        // second one on the shared prefab.
        if (meLevelController.instance.rowItemPrefab.GetComponent<meFoodItem>() == null) meLevelController.instance.rowItemPrefab.AddComponent<meFoodItem>();
    }
}
