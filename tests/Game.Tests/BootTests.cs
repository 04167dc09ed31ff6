using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    static string SaveFile => Path.Combine(Harness.DataDir, "CookingData");
    static WorldMapHud Hud => UIRoot.root.hud.worldHud;

    // J01: the first launch writes a default save; the next launch reads it back.
    [Fact]
    public void FirstLaunchCreatesTheSaveAndTheNextLaunchLoadsIt()
    {
        Harness.Boot();
        Assert.True(new FileInfo(SaveFile).Length > 0);
        Assert.Equal(1000, meGameController.playerDaya._coins);
        Assert.Equal(127, meGameController.playerDaya._supplies);
        Assert.Equal(4, meGameController.playerDaya.CuisinData.Count);
        meGameController.playerDaya._coins = 4321;
        meGameController.controller.Save();
        Harness.Launch();
        Assert.Equal(4321, meGameController.playerDaya._coins);
    }

    // Offline, the start's connectivity check reports no connection once its request has failed.
    [Fact]
    public void OfflineStartReportsNoInternetConnection()
    {
        Harness.Boot();
        Harness.Wait(2);
        Assert.False(meGameController.controller.IsConnectedToInternet);
    }

    // J02: splash, then the loading bar, then (returning player) the world map with the HUD's coins and supplies.
    [Fact]
    public void SplashThenLoadingBarThenWorldMapWithHudCurrency()
    {
        Harness.Boot();
        meGameController.playerDaya.isStoryPlayed = true;
        meGameController.playerDaya._coins = 1234;
        meGameController.controller.Save();
        Harness.Launch();
        UISplash splash = UIRoot.root.splash;
        Harness.Wait(1);
        Assert.True(splash.root.activeSelf);
        Assert.False(splash.LoadiingScreen.activeSelf);
        Harness.Wait(2);
        Assert.False(splash.root.activeSelf);
        Assert.True(splash.LoadiingScreen.activeSelf);
        float bar = Harness.Find<UIProgressbar>().GetComponent<UnityEngine.UI.Slider>().value;
        Assert.InRange(bar, 0.1f, 0.9f);
        Assert.False(UIRoot.root.worldMap.root.activeSelf);
        Harness.Wait(7);
        Assert.False(splash.LoadiingScreen.activeSelf);
        Assert.True(UIRoot.root.worldMap.root.activeSelf);
        Assert.True(Hud.root.activeSelf);
        Assert.Equal("1234", Hud.txCoins.text);
        Assert.Equal("127", Hud.txSupplies.text);
    }

    // J03: a new player gets the story, skips it to the world map, and never sees it again.
    [Fact]
    public void NewPlayerSkipsTheStoryToTheWorldMapAndNeverSeesItAgain()
    {
        Harness.Boot();
        Harness.Wait(10);
        Assert.True(UIRoot.root.storyTextPanel.activeInHierarchy);
        Assert.NotNull(Harness.Active("skipButton"));
        Assert.False(UIRoot.root.worldMap.root.activeSelf);
        Harness.Click("skipButton");
        Harness.Wait(2);
        Assert.False(UIRoot.root.storyTextPanel.activeSelf);
        Assert.Null(Harness.Active("skipButton"));
        Assert.True(UIRoot.root.worldMap.root.activeSelf);
        Assert.Equal("1000", Hud.txCoins.text);
        Assert.True(meGameController.playerDaya.isStoryPlayed);

        EngineLoop.Send("OnApplicationQuit");
        Harness.Launch();
        Harness.Wait(7);
        Assert.False(UIRoot.root.storyTextPanel.activeSelf);
        Assert.DoesNotContain(EngineLoop.Objects, g => g.name.StartsWith("MainStory"));
        Harness.Wait(3);
        Assert.True(UIRoot.root.worldMap.root.activeSelf);
    }

    // J57: below the cap a supply comes every 180 s of play, and a launch catches up on the time away, up to the cap.
    [Fact]
    public void SuppliesRefillOverTimeAndCatchUpOfflineUpToTheCap()
    {
        Harness.BootToWorldMap();
        GameObject timer = Hud.txTimeSupplyReplnish.transform.parent.gameObject;
        Assert.False(timer.activeSelf);
        meGameController.UpdateCurrencyAndUI(0, 0, -90, 0);
        Assert.Equal("37", Hud.txSupplies.text);
        Assert.True(timer.activeSelf);
        Assert.Equal("03:00", Hud.txTimeSupplyReplnish.text);
        Harness.Wait(1);
        Assert.Equal("02:59", Hud.txTimeSupplyReplnish.text);
        Assert.Equal("Next supply in : 02:59", UIRoot.root.shop.SupplyTextTimer.GetComponent<UnityEngine.UI.Text>().text);
        Harness.Wait(179);
        Assert.Equal(38, meGameController.playerDaya._supplies);
        Assert.Equal("38", Hud.txSupplies.text);

        // 10 min away: 3 whole intervals and the one under way, then the launch's first timer tick adds one more.
        AwayFor(TimeSpan.FromMinutes(10));
        Assert.Equal(43, meGameController.playerDaya._supplies);
        Assert.Equal("43", Hud.txSupplies.text);
        AwayFor(TimeSpan.FromHours(1));
        Assert.Equal(50, meGameController.playerDaya._supplies);
    }

    static void AwayFor(TimeSpan away)
    {
        meGameController.playerDaya.supplysavingTime = DateTime.Now - away;
        meGameController.playerDaya.supplytimeLeft = TimeSpan.Zero;
        meGameController.controller.Save();
        Harness.Launch();
    }

    // J62: going to the background or quitting saves; the next launch loads what was saved.
    [Fact]
    public void PauseAndQuitSaveWhatTheNextLaunchLoads()
    {
        Harness.BootToWorldMap();
        string daily = Path.Combine(Harness.DataDir, "DailyData");
        Assert.False(File.Exists(daily));
        UIRoot.root.worldMap.OnSettingsButton();
        UIRoot.root.popups.settings.OnSFXClick();
        meGameController.playerDaya._coins = 700;
        EngineLoop.Send("OnApplicationPause", true);
        Harness.Launch();
        Assert.True(meGameController.playerDaya.isSFXDisabled);
        Assert.True(meGameController.playerDaya.isStoryPlayed);
        Assert.Equal(700, meGameController.playerDaya._coins);
        Assert.True(File.Exists(daily));

        meGameController.playerDaya._coins = 800;
        Harness.Launch();
        Assert.Equal(700, meGameController.playerDaya._coins);
        meGameController.playerDaya._coins = 900;
        EngineLoop.Send("OnApplicationQuit");
        Harness.Launch();
        Assert.Equal(900, meGameController.playerDaya._coins);
    }

    // An empty save file is read as no progress: the player starts as new and gets the story.
    [Fact]
    public void AnEmptySaveFileStartsANewPlayer()
    {
        Harness.NewDataDir();
        Directory.CreateDirectory(Harness.DataDir);
        File.WriteAllBytes(SaveFile, new byte[0]);
        Harness.Launch();
        Assert.Equal(1000, meGameController.playerDaya._coins);
        Harness.Wait(10);
        Assert.True(UIRoot.root.storyTextPanel.activeInHierarchy);
    }

    // With unlimited supplies the refill timer stays off and the HUD shows no count.
    [Fact]
    public void UnlimitedSuppliesStopTheRefillTimer()
    {
        Harness.BootToWorldMap();
        meGameController.playerDaya.isUnlimitedLifePurchased = true;
        meGameController.UpdateCurrencyAndUI(0, 0, -90, 0);
        Harness.Wait(181);
        Assert.Equal(37, meGameController.playerDaya._supplies);
        Assert.False(Hud.txTimeSupplyReplnish.transform.parent.gameObject.activeSelf);
        Assert.Equal("", Hud.txSupplies.text);
    }
}
