/*
 * Plays levels in an empty Northern kitchen and checks what happens around the level rather than
 * inside it. Play sets up the level-select pages, the result screen's pieces and one market card,
 * skips the story, builds the kitchen, marks the level's tutorial done, loads the level and
 * presses play. The tests give level coins straight through MeCoinCounter, end the level with
 * TimeOut and assert on stars, saved coins, saved level data, navigation and popups. Log captures
 * Console output so that analytics and ad lines can be checked. The asserted totals start from
 * 1000 saved coins.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A level played in an empty Northern kitchen: pause, quit, time out and its result, double reward, next, replay.
public class LevelFlowTests
{
    /// <summary>
    /// Shortcuts: Coins is the saved total, while MeCoinCounter.getCurrentCoins() holds the coins
    /// of the level being played.
    /// </summary>
    static UIResultScreen Result => UIRoot.root.resultScreen;
    static UIPause Pause => UIRoot.root.popups.pausemenu;
    static IngameHud Hud => UIRoot.root.hud.ingameHud;
    static PlayerData.Level Level(int n) => meGameController.controller.GetLevelData(n);
    static int Coins => meGameController.playerDaya._coins;

    // Boots to the world map with the level pages, the result screen's stars and counters and one market card in place,
    // loads the Northern kitchen (no stations, no customers), loads the level as its card does (its new-item tutorial
    // already done) and presses play on the pre-level screen.
    static void Play(int level)
    {
        // Each group of hand-built UI below is made between setting EngineLoop.Held and calling
        // EngineLoop.Fill on that group's root.
        Harness.Boot();
        UILevelSelect ls = UIRoot.root.levelSelect;
        EngineLoop.Held = true;
        ScrollRect scroll = ls.panel.AddComponent<ScrollRect>();
        if (ls.panel.GetComponent<ScrollSnapRect>() == null) ls.panel.AddComponent<ScrollSnapRect>();
        scroll.content = (RectTransform)new GameObject("content").transform;
        scroll.content.SetParent(ls.panel.transform, false);
        // Builds five days of twelve cards, named Level1 to Level60. For example, d = 1 and j = 0
        // gives Level13.
        ls.cardImageSprite = new Sprite[4];
        ls.dayObjs = new GameObject[5];
        for (int d = 0; d < 5; d++)
        {
            (ls.dayObjs[d] = new GameObject("Day" + (d + 1))).transform.SetParent(scroll.content, false);
            for (int j = 0; j < 12; j++)
            {
                GameObject c = new GameObject("Level" + (d * 12 + j + 1));
                c.transform.SetParent(ls.dayObjs[d].transform, false);
                c.AddComponent<Image>();
                c.AddComponent<Button>();
                UILevelCard card = c.AddComponent<UILevelCard>();
                card.stars = new GameObject[3];
                card.starsBase = new GameObject[3];
            }
        }
        EngineLoop.Fill(ls.gameObject);
        UIResultScreen r = Result;
        EngineLoop.Held = true;
        r.stars = new GameObject[3];
        r.starEffects = new GameObject[3];
        EngineLoop.Fill(r.gameObject);
        // Each star effect gets a SkeletonGraphic, and each reward's quantity text gets a
        // ScoreCounter, on the objects the Fill above produced.
        foreach (GameObject e in r.starEffects) e.AddComponent<Spine.Unity.SkeletonGraphic>();
        foreach (UIRewards rw in new[] { r.Re_coins, r.Re_coins_Lose, r.Re_supply }) rw.txquantity.gameObject.AddComponent<ScoreCounter>();
        EngineLoop.Held = true;
        GameObject mc = new GameObject("MarketCard");
        mc.transform.SetParent(UIRoot.root.market.applianceMarket.transform, false);
        UIRoot.root.market.AppliancesCards = new[] { mc.AddComponent<UIUpgradeCard>() };
        // One Northern market card with id 1, active from level 1, with a single upgrade.
        UIRoot.root.market.ApplianceNorthern = new[] { new MarketCard { id = 1, iActiveLvl = 1, upgrades = new[] { new MarketUpgrade() } } };
        EngineLoop.Fill(mc);
        // Waits ten seconds, skips the story, then waits two more before the kitchen is built.
        Harness.Wait(10);
        meMainStory.Instance.SkipStory();
        Harness.Wait(2);
        Kitchen.Build();
        meGameController.CuisineInfo.listLevelTutorialsFinished.Add(level);
        UIRoot.root.levelSelect.LoadLevel(1, level);
        Harness.Wait(1f);
        PressPlay();
    }

    /// <summary>
    /// The four-second wait after play is long enough for the InGame state that the tests assert
    /// right after.
    /// </summary>
    static void PressPlay()
    {
        UIPreLevelSelect pre = UIRoot.root.preLevelSelect;
        pre.OnPlayButton(pre.playButton);
        Harness.Wait(4f);
    }

    // Runs the level's clock out and the result screen's counters to their end.
    static void TimeOut() => Harness.Wait(Hud.time + 16f);

    // The device online, the double reward's video watched to its end, then the given wait, still online.
    static void DoubleRewardVideo(Action wait)
    {
        // Reachability is saved first and restored in finally, so later tests see the original
        // value even if the wait throws.
        NetworkReachability was = Application.internetReachability;
        try
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            meGameController.controller.pluginManager.downloadedVypeData = true;
            Result.OnDoubleReward();
            Harness.Wait(0.5f);
            // Reporting "incentivized_result_complete" to the ad listener stands for a video
            // watched to its end.
            Heyzap.HZIncentivizedAd.displayListener("incentivized_result_complete", "");
            wait();
        }
        finally { Application.internetReachability = was; }
    }

    /// <summary>
    /// Redirects Console.Out while the action runs and restores it in finally, then returns
    /// everything written.
    /// </summary>
    static string Log(Action a)
    {
        StringWriter sw = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(sw);
        try { a(); }
        finally { Console.SetOut(old); }
        return sw.ToString();
    }

    static bool Shown(GameObject g) => g.activeInHierarchy;
    static int StarsShown() => Result.stars.Count(s => s.activeSelf);

    [Fact]
    public void PauseStopsTheClockAndResumeRunsIt()
    {
        // While paused, the HUD clock must not move over three seconds, and timeScale must be 0.
        // After resume, two seconds must take more than one second off the clock.
        Play(2);
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
        UIRoot.root.hud.onPauseButtonClicked();
        Harness.Wait(1f);
        float left = Hud.time;
        Harness.Wait(3f);
        Assert.True(Shown(Pause.menu.root));
        Assert.Equal("LEVEL 2", Pause.txHeader.text);
        Assert.Equal(meGameController.GameState.Pause, meGameController.controller.gameState);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(left, Hud.time);

        Pause.onResumeButtonClicked();
        Harness.Wait(2f);
        Assert.False(Shown(Pause.menu.root));
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Hud.time < left - 1f);

        left = Hud.time;
        // Calling ResumeTimer while the clock already runs must not change its rate: two seconds
        // must take 2 ± 0.1 s off.
        UIRoot.root.hud.ResumeTimer();
        Harness.Wait(2f);
        Assert.InRange(left - Hud.time, 1.9f, 2.1f);
    }

    [Fact]
    public void PauseRules_MinimizingPausesOnlyInGameAfterTheBanner_NoOnQuitWarningResumes()
    {
        Play(2);
        // Minimising in game opens the pause menu. Closing the menu brings up the LEVEL QUIT
        // warning, and closing that returns to InGame at normal speed.
        EngineLoop.Send("OnApplicationPause", true);
        Assert.True(Shown(Pause.menu.root));
        Assert.Equal(meGameController.GameState.Pause, meGameController.controller.gameState);

        Pause.onCloseButtonClicked();
        Harness.Wait(1f);
        UIPopupsWarning w = UIRoot.root.popups.warning;
        Assert.True(Shown(w.root));
        Assert.Equal("LEVEL QUIT", w.txHeader.text);
        w.OnCloseButton();
        Harness.Wait(1f);
        Assert.False(Shown(w.root));
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
        Assert.Equal(1f, Time.timeScale);

        // After the time-out the state is End, and minimising must not pause.
        TimeOut();
        EngineLoop.Send("OnApplicationPause", true);
        Assert.False(Shown(Pause.menu.root));
        Assert.Equal(meGameController.GameState.End, meGameController.controller.gameState);

        Result.onRestartButtonPressed();
        UIRoot.root.preLevelSelect.OnPlayButton(UIRoot.root.preLevelSelect.playButton);
        Harness.Wait(1.5f);
        // On a replay, minimising while the start banner is up must also leave the game running.
        Assert.True(Shown(UIRoot.root.popups.gameInfo.startObject));
        EngineLoop.Send("OnApplicationPause", true);
        Assert.False(Shown(Pause.menu.root));
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
    }

    [Fact]
    public void QuitFromPauseGoesToLevelSelectAndDiscardsTheLevelCoins()
    {
        Play(2);
        // With 70 level coins, quitting keeps the saved coins at 1000, zeroes the level coins,
        // leaves the level at 0 stars and logs Level_Quit. The 130-second wait checks that no
        // result screen turns up later.
        MeCoinCounter.IncrementCoinScore(70);
        UIRoot.root.hud.onPauseButtonClicked();
        Pause.onCloseButtonClicked();
        Harness.Wait(1f);
        UIPopupsWarning w = UIRoot.root.popups.warning;
        Assert.Equal("Do you really want to quit the level?", w.txMessagewithoutIcon.text);
        string log = Log(() => { w.OnYesButton(); Harness.Wait(2f); });

        Assert.Equal(meGameController.GameState.End, meGameController.controller.gameState);
        Assert.True(Shown(UIRoot.root.levelSelect.root));
        Assert.False(Shown(Result.root));
        Assert.Equal(1000, Coins);
        Assert.Equal(0, MeCoinCounter.getCurrentCoins());
        Assert.Equal(0, Level(2).levelStars);
        Assert.Contains("Level_Quit {Cuisine_Category=1, Level_Number=2", log);
        Harness.Wait(130f);
        Assert.False(Shown(Result.root));
        Assert.Equal(1000, Coins);
    }

    [Fact]
    public void MusicAndSoundTogglesMuteAndAreSaved()
    {
        // Both toggles mute the audio sources and set the saved flags. The flags and mutes must
        // survive a minimise and a fresh Launch, and the settings panel's toggles must undo them.
        Play(2);
        UIRoot.root.hud.onPauseButtonClicked();
        Pause.onMusicButtonClicked();
        Pause.onSoundButtonClicked();
        Assert.True(meGameController.playerDaya.isMusicDisabled);
        Assert.True(meGameController.playerDaya.isSFXDisabled);
        Assert.True(UIRoot.root.globalAudio.Source.mute);
        Assert.True(UIRoot.root.UiAudioSource.mute);
        Assert.True(Pause.toggleMusic.activeState.activeSelf);
        Assert.True(Pause.toggleSFX.activeState.activeSelf);

        EngineLoop.Send("OnApplicationPause", true);
        Harness.Launch();
        Harness.Wait(12f);
        Assert.True(meGameController.playerDaya.isMusicDisabled && meGameController.playerDaya.isSFXDisabled);
        Assert.True(UIRoot.root.globalAudio.Source.mute);
        Assert.True(UIRoot.root.UiAudioSource.mute);

        UISettingsPanel s = UIRoot.root.popups.settings;
        UIRoot.root.worldMap.OnSettingsButton();
        s.OnMusicClick();
        s.OnSFXClick();
        Assert.False(meGameController.playerDaya.isMusicDisabled || meGameController.playerDaya.isSFXDisabled);
        Assert.False(UIRoot.root.globalAudio.Source.mute);
        Assert.False(UIRoot.root.UiAudioSource.mute);
        Assert.True(s.toggleMusic.inactiveState.activeSelf && s.toggleSFX.inactiveState.activeSelf);
    }

    [Fact]
    public void TimeOutShowsStarsFromTheLevelCoinsAndPaysThem()
    {
        // 70 level coins give two stars and pay 1000 + 70 = 1070. The objective stays incomplete,
        // and the totals record 2 levels played and 70 coins.
        Play(2);
        MeCoinCounter.IncrementCoinScore(70);
        TimeOut();
        Assert.Equal(meGameController.GameState.End, meGameController.controller.gameState);
        Assert.True(Shown(Result.gameWinObject));
        Assert.Equal("LEVEL 2", Result.txLevelNumber.text);
        Assert.Equal(2, StarsShown());
        Assert.Equal("X 70", Result.Re_coins.txquantity.text);
        Assert.Equal(1070, Coins);
        Assert.Equal("1070", UIRoot.root.hud.worldHud.txCoins.text);
        Assert.Equal(2, Level(2).levelStars);
        Assert.False(Level(2).isLevelObjCompleted);
        Assert.Equal(2, meGameController.CuisineInfo.totalLevelPlayed);
        Assert.Equal(70, meGameController.CuisineInfo._totalCoinsCollected);
        Assert.True(Shown(Result.nextButtonObject) && Shown(Result.replayButtonObject));
    }

    [Fact]
    public void ResultRules_ChestOnFirstThreeStarsOnly_StarsKeptWhenWorse_NoStarsLosesButPays()
    {
        // 80 coins give three stars, and the first three-star result adds a 50-coin chest: 1000 +
        // 80 + 50 = 1130, shown as X 130. A replay at 85 pays only 1130 + 85 = 1215. A replay at
        // 50 shows one star but keeps the stored three. A replay at 30 loses yet still pays: 1265
        // + 30 = 1295.
        Play(2);
        MeCoinCounter.IncrementCoinScore(80);
        TimeOut();
        Assert.Equal(3, StarsShown());
        Assert.Equal(1000 + 80 + 50, Coins);
        Assert.Equal("X 130", Result.Re_coins.txquantity.text);
        Assert.True(Level(2).isLevelObjCompleted);
        Assert.Equal(3, meGameController.playerDaya.iCurrentStars[0]);

        Result.onRestartButtonPressed();
        PressPlay();
        MeCoinCounter.IncrementCoinScore(85);
        TimeOut();
        Assert.Equal(1130 + 85, Coins);
        Assert.Equal(3, Level(2).levelStars);

        Result.onRestartButtonPressed();
        PressPlay();
        MeCoinCounter.IncrementCoinScore(50);
        TimeOut();
        Assert.Equal(1, StarsShown());
        Assert.Equal(3, Level(2).levelStars);
        Assert.Equal(3, meGameController.playerDaya.iCurrentStars[0]);

        Result.onRestartButtonPressed();
        PressPlay();
        MeCoinCounter.IncrementCoinScore(30);
        string log = Log(TimeOut);
        Assert.True(Shown(Result.gameLoseObject));
        Assert.False(Shown(Result.gameWinObject));
        Assert.Equal("X 30", Result.Re_coins_Lose.txquantity.text);
        Assert.Equal(1265 + 30, Coins);
        Assert.Equal(3, Level(2).levelStars);
        Assert.Contains("Level_Lost", log);
    }

    [Fact]
    public void DoubleRewardAfterAFinishedVideoPaysTheCoinsAgain()
    {
        // The finished video pays the 70 again: 1070 becomes 1140 and the display shows X 140. The
        // count of watched ads becomes 1, and the double-reward button is disabled.
        Play(2);
        MeCoinCounter.IncrementCoinScore(70);
        TimeOut();
        Assert.Equal(1070, Coins);
        DoubleRewardVideo(() => Harness.Wait(5f));
        Assert.Equal(1140, Coins);
        Assert.Equal("X 140", Result.Re_coins.txquantity.text);
        Assert.Equal(1, meGameController.CuisineInfo.adsWatchedForTwoXRewards);
        Assert.False(Result.reward2XButton.interactable);
    }

    [Fact]
    public void NextRightAfterTheDoubleRewardIsPaidDoesNotPayItAgain()
    {
        Play(2);
        MeCoinCounter.IncrementCoinScore(70);
        TimeOut();
        // Polls in 0.1 s steps, up to 100 times, until the coins change. Next is pressed right
        // after, and it must not add a second 70.
        DoubleRewardVideo(() => { for (int i = 0; i < 100 && Coins == 1070; i++) Harness.Wait(0.1f); });
        Assert.Equal(1140, Coins);
        Result.OnNextButton();
        Harness.Wait(2f);
        Assert.Equal(1140, Coins);
    }

    [Fact]
    public void NextFromResultOpensTheMarketWithLevelSelectBehind()
    {
        Play(2);
        MeCoinCounter.IncrementCoinScore(70);
        TimeOut();
        // Next from level 2 opens the market on a navigation stack of world map, level select and
        // market, and shows no interstitial.
        string log = Log(() => { Result.OnNextButton(); Harness.Wait(1f); });
        Assert.False(Shown(Result.root));
        Assert.True(Shown(UIRoot.root.market.root));
        Assert.Equal(new[] { UIRoot.root.worldMap.gameObject, UIRoot.root.levelSelect.gameObject, UIRoot.root.market.gameObject }, UIRoot.root.navigations.rootObjs.ToArray());
        Assert.DoesNotContain("HZInterstitialAd.Show", log);
    }

    [Fact]
    public void NextAfterTheStarsThatUnlockTheThirdCuisineShowsItsUnlockAndDatesIt()
    {
        Play(2);
        // Marks the second cuisine introduced and sets the unlock levels and maximum stars.
        // World-map cards and a coming-soon component on card 2 are built the same held-then-fill
        // way.
        meGameController.playerDaya.CuisinData[1].isCuisineIntroduced = true;
        meLevelController.instance.iCusineUnlockLevels = new[] { 0, 1, 2, -1 };
        meLevelController.instance.iCusineMaxStars = new[] { 180, 180, 288, 288 };
        UIWorldmap map = UIRoot.root.worldMap;
        EngineLoop.Held = true;
        map.card = new UIWorldmap.Cards[4];
        map.introducedSprite = new Sprite[4];
        EngineLoop.Fill(map.gameObject);
        EngineLoop.Held = true;
        map.card[2].btn.gameObject.AddComponent<UIComingSoon>();
        EngineLoop.Fill(map.card[2].btn.gameObject);
        MeCoinCounter.IncrementCoinScore(70);
        TimeOut();
        // Eight seconds after Next, the world map is shown with card 2 unlocked. Only the third
        // cuisine's unlock time is set, and it must be within five minutes of now, while
        // Cuisine3_Unlocked is logged.
        string log = Log(() => { Result.OnNextButton(); Harness.Wait(8f); });
        Assert.True(Shown(map.root));
        Assert.True(map.card[2].btn.interactable && !map.card[2].lockObject.activeSelf);
        Assert.True((DateTime.UtcNow - meGameController.playerDaya.cuisineThreeUnlockedAtTime).TotalMinutes < 5);
        Assert.Equal(default(DateTime), meGameController.playerDaya.cuisineTwoUnlockedAtTime);
        Assert.Contains("Cuisine3_Unlocked", log);
    }

    [Fact]
    public void ReplayFromResultStartsTheLevelAgain()
    {
        // Replay returns to the pre-level screen for LEVEL 2 with the level coins reset to 0.
        // After play, the clock must be back above 115 s.
        Play(2);
        MeCoinCounter.IncrementCoinScore(70);
        TimeOut();
        Result.onRestartButtonPressed();
        Harness.Wait(1f);
        Assert.False(Shown(Result.root));
        Assert.True(Shown(UIRoot.root.preLevelSelect.root));
        Assert.Equal("LEVEL 2", UIRoot.root.preLevelSelect.levelNumber.text);
        Assert.Equal(0, MeCoinCounter.getCurrentCoins());
        PressPlay();
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
        Assert.True(Hud.time > 115f);
    }

    [Fact]
    public void InterstitialAfterAnEvenNorthernLevelFromSix()
    {
        // Next after level 10 with 100 coins logs an interstitial.
        Play(10);
        MeCoinCounter.IncrementCoinScore(100);
        TimeOut();
        string log = Log(() => { Result.OnNextButton(); Harness.Wait(1f); });
        Assert.Contains("HZInterstitialAd.Show", log);
    }

    [Fact]
    public void InterstitialRules_NotAfterARewardedVideo_NotWhenAdsRemoved()
    {
        // A rewarded video watched just before Next stops the interstitial, and the flag is
        // cleared by that Next.
        Play(10);
        MeCoinCounter.IncrementCoinScore(100);
        TimeOut();
        meGameController.controller.pluginManager.videoAd.isVideoAdWatched = true;
        string log = Log(() => { Result.OnNextButton(); Harness.Wait(1f); });
        Assert.DoesNotContain("HZInterstitialAd.Show", log);
        Assert.False(meGameController.controller.pluginManager.videoAd.isVideoAdWatched);

        // The same level is then replayed from the market with ads removed, and its Next must show
        // no interstitial either.
        UIRoot.root.market.OnClose();
        Harness.Wait(1f);
        meGameController.playerDaya.isRemoveAdsPurchased = true;
        UIRoot.root.levelSelect.LoadLevel(1, 10);
        Harness.Wait(1f);
        PressPlay();
        MeCoinCounter.IncrementCoinScore(100);
        TimeOut();
        log = Log(() => { Result.OnNextButton(); Harness.Wait(1f); });
        Assert.DoesNotContain("HZInterstitialAd.Show", log);
    }

    [Fact]
    public void AnalyticsEventsOfAPlayedLevel()
    {
        // Log wraps the whole Play, so it captures the start events as well as the win events that
        // 80 coins bring.
        string log = Log(() =>
        {
            Play(2);
            MeCoinCounter.IncrementCoinScore(80);
            TimeOut();
        });
        Assert.Contains("Level_Start {Cuisine_Category=1, Level_Number=2, PowerUp_Taken=No", log);
        Assert.Contains("Gameplay_Screen", log);
        Assert.Contains("Level_Win {Cuisine_Category=1, Level_Number=2, Stars=3", log);
        Assert.Contains("Level_First_Win {Cuisine_Category=1, Level_Number=2, Stars_Earned=3", log);
        Assert.Contains("Game_Win_Screen", log);
        Assert.Contains("Coins_Earned", log);
    }
}
