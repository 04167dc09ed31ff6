/*
 * Exercises the service-side screens after a boot: daily challenges, settings and its sub-screens,
 * rate-us, quit and the escape key, sign-in with the cloud save comparison, local notifications on
 * pause, connectivity, and screens built on bare objects. Returning saves a profile, can write a
 * raw daily data file, relaunches, and swaps in a six-task master list. It then rebuilds the daily
 * data from that list and shortens the rotation period to an hour. Output captures what the game
 * writes to the console, such as opened URLs, sign-in results and analytics, so tests assert on
 * that text. Tests that raise network reachability reset it in finally so later tests run offline.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

// Daily challenges, settings and its sub-screens, rate us, exit and the back button, sign-in and the cloud save,
// local notifications, the connectivity check, and the screens no code opens.
public class ServicesTests
{
    // Customer id n is served by the task Served[n] (AssignTask.CustomerServed).
    static readonly DailyTaskName[] Served = { DailyTaskName.serveDadi, DailyTaskName.serverFYC, DailyTaskName.serveAunty,
        DailyTaskName.serveRahul, DailyTaskName.serveSardar, DailyTaskName.serveAnna };

    /// <summary>
    /// Reads the live current task list, so it follows every rotation and reload.
    /// </summary>
    static List<meTask> Current => meDailyChallengeController.dailyData.currentList;

    // Game output written while the action runs.
    internal static string Output(Action action)
    {
        // Console.Out is restored in finally, so an exception or failed assertion inside the
        // action does not leave the capture writer in place.
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try { action(); }
        finally { Console.SetOut(old); }
        return sw.ToString();
    }

    // A returning player with the given Northern levels won (and the daily data file given, if any), launched up to the
    // world map. The scene's daily task list (inspector data) holds six serve-a-customer tasks, and the task rotation
    // period is an hour.
    static void Returning(int wins, byte[] dailyData = null)
    {
        // The profile is built and saved before the daily data file is written and the game
        // launched, so the launch reads both.
        Harness.Boot();
        PlayerData d = meGameController.playerDaya;
        d.isStoryPlayed = true;
        d.CuisinData[0].isCuisineIntroduced = true;
        // One item upgrade entry for Northern, and levels 1..wins each with 3 stars.
        d.CuisinData[0].itemsUpgrade = new[] { new PlayerData.ItemUpgrades() };
        d.CuisinData[0].levels = Enumerable.Range(1, wins).Select(n => new PlayerData.Level { levelNumber = n, levelStars = 3 }).ToList();
        meGameController.controller.Save();
        if (dailyData != null) File.WriteAllBytes(Path.Combine(Harness.DataDir, "DailyData"), dailyData);
        Harness.Launch();
        // The master list is replaced after launch, and LoadData rebuilds the daily tasks from it.
        // Each task needs 2 serves, and rewards run 100, 200 ... 600 by position.
        meDailyChallengeController.instace.taskMasterList.Clear();
        meDailyChallengeController.instace.taskMasterList.AddRange(Served.Select((name, i) => new meTask
        {
            id = i, name = "task" + i, taskName = name, description = "Serve customer " + i, taskType = TaskType.Common,
            taskQuantity = 2, cusineNumber = 1, levelNumber = 1, rewardCoinCount = 100 * (i + 1),
        }));
        meDailyChallengeController.instace.LoadData();
        // 3600 seconds sets the rotation period to an hour before the 10 s wait lets the map
        // finish loading.
        dcOperationManager.instance.waitTime = 3600;
        Harness.Wait(10);
    }

    static void Back()
    {
        // One frame after the key press lets the back handler read it.
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Frame();
    }

    // J44
    [Fact]
    public void DailyChallengeOpensAndAClaimPaysTheTaskReward()
    {
        Returning(6);
        UIDailyChallengePopUp popup = UIRoot.root.dailyChallenges;
        Assert.True(UIRoot.root.dailyChallange.dailyChallangePanel.activeSelf);
        // The worldMap source opens the popup, which shows each slot's description, reward and
        // progress out of the task's quantity of 2.
        popup.OnDailyChallengeClick("worldMap");
        Assert.True(popup.root.activeSelf);
        meTask task = Current[0];
        Assert.Equal(task.description, popup.chestText[0].text);
        Assert.Equal(task.rewardCoinCount.ToString(), popup.coinCount[0].text);
        Assert.Equal("0/2", popup.taskCompleteStatus[0].text);
        Assert.False(popup.claimPress[0].activeSelf);

        // Reporting 2 for the task's name completes it, which shows the claim button.
        AssignTask.instance.checkDailyTask(task.taskName, 2);
        Assert.True(popup.claimPress[0].activeSelf);
        int coins = meGameController.playerDaya._coins;
        // The second claim on the same slot pays nothing more: coins rise once by the reward after
        // the 0.6 s update.
        dcOperationManager.instance.ClaimTask(0);
        dcOperationManager.instance.ClaimTask(0);
        Harness.Wait(0.6f);
        Assert.Equal(coins + task.rewardCoinCount, meGameController.playerDaya._coins);
        Assert.Equal("" + (coins + task.rewardCoinCount), UIRoot.root.hud.worldHud.txCoins.text);
        Assert.True(task.isTaskClaimed);
        // A claimed slot shows the wait message and no claim button until the next rotation.
        Assert.Equal("WAIT FOR NEXT TASKS", popup.chestText[0].text);
        Assert.False(popup.claimPress[0].activeSelf);

        popup.OnClose();
        Harness.Wait(0.5f);
        Assert.False(popup.root.activeSelf);
    }

    // J45
    [Fact]
    public void ServingTheTasksCustomerCountsProgressUntilTheTaskIsComplete()
    {
        Returning(6);
        UIDailyChallengePopUp popup = UIRoot.root.dailyChallenges;
        meTask task = Current[1];
        // The task's position in Served is the customer id that counts for it.
        int customer = Array.IndexOf(Served, task.taskName);
        // Both notification icons are turned off first, so their being on at the end shows the
        // completion turned them on.
        popup.worldMapNotifi.enabled = popup.levelSelectionNotifi.enabled = false;

        // One serve stores 1 under the key name_id and fills the bar to 1/2 = 0.5, without
        // completing the task.
        AssignTask.instance.CustomerServed(customer);
        Assert.Equal(1, PlayerPrefs.GetInt(task.taskName + "_" + task.id));
        Assert.Equal("1/2", popup.taskCompleteStatus[1].text);
        Assert.Equal(0.5f, popup.taskFillImage[1].fillAmount);
        Assert.False(task.isTaskCompleted);
        Assert.False(popup.worldMapNotifi.enabled);

        // The second serve reaches the quantity of 2: the bar is replaced by the claim button and
        // both notification icons light.
        AssignTask.instance.CustomerServed(customer);
        Assert.Equal("2/2", popup.taskCompleteStatus[1].text);
        Assert.True(task.isTaskCompleted);
        Assert.True(popup.claimPress[1].activeSelf);
        Assert.False(popup.taskBar[1].activeSelf);
        Assert.True(popup.worldMapNotifi.enabled && popup.levelSelectionNotifi.enabled);

        // A completed task counts no further; a customer id outside 0..6 counts for nothing.
        AssignTask.instance.CustomerServed(customer);
        AssignTask.instance.CustomerServed(7);
        // The stored count stays at 2, and the other two slots stay at 0/2.
        Assert.Equal(2, PlayerPrefs.GetInt(task.taskName + "_" + task.id));
        Assert.Equal(new[] { "0/2", "2/2", "0/2" }, popup.taskCompleteStatus.Select(t => t.text));
    }

    // J46
    [Fact]
    public void TheRotationTimerDrawsNewTasksAndKeepsACompletedUnclaimedOne()
    {
        Returning(6);
        // Three slots hold three different tasks drawn from the six.
        Assert.Equal(3, Current.Count);
        Assert.Equal(3, Current.Distinct().Count());
        // A minute-format button timer and an hour-format chest timer both count down the
        // hour-long period.
        Assert.Equal("00:59", UIRoot.root.dailyChallange.ButtonTimerText.text);
        Assert.StartsWith("00:59:", UIRoot.root.dailyChallenges.chestTimmer.text);

        // Slot 0 is completed and claimed, slot 1 completed but left unclaimed, and slot 2 left
        // open.
        meTask claimed = Current[0], kept = Current[1], open = Current[2];
        AssignTask.instance.checkDailyTask(claimed.taskName, 2);
        dcOperationManager.instance.ClaimTask(0);
        AssignTask.instance.checkDailyTask(kept.taskName, 2);
        Harness.Wait(1);
        Assert.Same(claimed, Current[0]);

        // The period (inspector data) runs out: tasks used before go back to the pool at once (taskToWait 0).
        dcOperationManager.instance.taskToWait = 0;
        dcOperationManager.instance.waitTime = 2;
        // The saved period start is moved 3 s back against a 2 s period, so the next frame runs
        // the rotation.
        PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-3).ToBinary().ToString());
        EngineLoop.Frame();
        // The unclaimed completed task keeps its slot. The claimed and open tasks are replaced and
        // moved to the unavailable list, and the new task in slot 0 starts fresh with its
        // description shown.
        Assert.Same(kept, Current[1]);
        Assert.NotSame(claimed, Current[0]);
        Assert.NotSame(open, Current[2]);
        Assert.Contains(claimed, meDailyChallengeController.dailyData.unavaliableList);
        Assert.Contains(open, meDailyChallengeController.dailyData.unavaliableList);
        Assert.False(Current[0].isTaskCompleted || Current[0].isTaskClaimed);
        Assert.Equal(Current[0].description, UIRoot.root.dailyChallenges.chestText[0].text);
    }

    // The period ends with the time saved in an earlier year, on a later month and day; on the next period the pool is
    // empty, as its tasks wait out taskToWait, and the slots keep their tasks.
    [Fact]
    public void TheRotationRunsAfterAMonthChangeAndWithAnEmptyPoolKeepsTheSlots()
    {
        Returning(6);
        List<meTask> first = Current.ToList();
        // A start time on 31 December of last year is always earlier than now, so the first frame
        // ends the period.
        string earlier = new DateTime(DateTime.Now.Year - 1, 12, 31).ToBinary().ToString();
        PlayerPrefs.SetString("sysString", earlier);
        EngineLoop.Frame();
        // All three slots get tasks outside the first draw, and the saved start time is rewritten.
        Assert.Empty(first.Intersect(Current));
        Assert.NotEqual(earlier, PlayerPrefs.GetString("sysString"));

        List<meTask> second = Current.ToList();
        PlayerPrefs.SetString("sysString", earlier);
        // Task.Wait returns false if the frame takes over 5 s. With the pool empty, the frame must
        // finish and leave the slots as they were.
        Assert.True(System.Threading.Tasks.Task.Run(EngineLoop.Frame).Wait(5000));
        Assert.Equal(second, Current);
    }

    // A daily data file left empty or cut short (an interrupted save) gives tasks from the master list, and the pause
    // saves over it.
    [Fact]
    public void AnEmptyOrTruncatedDailyDataFileGivesTasksAndIsSavedOver()
    {
        // An empty file and a short seven-byte file are each tried with a full Returning.
        foreach (byte[] saved in new[] { new byte[0], new byte[] { 0, 1, 0, 0, 0, 255, 255 } })
        {
            Returning(6, saved);
            // Either file still yields three current tasks, leaving the other three of the six in
            // the pool.
            Assert.Equal(3, Current.Count);
            Assert.Equal(3, meDailyChallengeController.dailyData.avaliableList.Count);
            GameScene.Command("pause");
            // The pause writes a non-empty daily data file over the bad one.
            Assert.True(new FileInfo(Path.Combine(Harness.DataDir, "DailyData")).Length > 0);
        }
    }

    [Fact]
    public void DailyChallengesWaitForSixNorthernWinsAndIgnoreOtherCalls()
    {
        // With 5 Northern wins there are no tasks and the panel stays hidden.
        Returning(5);
        Assert.Empty(Current);
        Assert.False(UIRoot.root.dailyChallange.dailyChallangePanel.activeSelf);

        Returning(6);
        UIDailyChallengePopUp popup = UIRoot.root.dailyChallenges;
        // The shop source does not open the popup.
        popup.OnDailyChallengeClick("shop");
        Assert.False(popup.root.activeSelf);
        int coins = meGameController.playerDaya._coins;
        // Slot 2 is not completed, so claiming it pays nothing and leaves it unclaimed.
        dcOperationManager.instance.ClaimTask(2);
        Harness.Wait(0.6f);
        Assert.Equal(coins, meGameController.playerDaya._coins);
        Assert.False(Current[2].isTaskClaimed);

        // Opening the market shows the popup by itself the first time the player has six wins, then not again.
        popup.CheckForDailyChallange();
        Assert.True(popup.root.activeSelf);
        // The first automatic showing stores firstTime as 1, which keeps the next check from
        // showing it.
        Assert.Equal(1, PlayerPrefs.GetInt("firstTime"));
        popup.OnClose();
        Harness.Wait(0.5f);
        popup.CheckForDailyChallange();
        Assert.False(popup.root.activeSelf);
    }

    // J47
    [Fact]
    public void SettingsShowTheUserIdAndClose()
    {
        Harness.BootToWorldMap();
        Assert.True(UIRoot.root.worldMap.settingsButton.activeSelf);
        UIRoot.root.worldMap.OnSettingsButton();
        UISettingsPanel settings = UIRoot.root.popups.settings;
        Assert.True(settings.root.activeSelf);
        // The label joins the User ID text with the stored device id, which a boot sets to a
        // non-empty value.
        Assert.Equal("User ID :" + PlayerPrefs.GetString("DeviceID"), settings.userID.text);
        Assert.True(PlayerPrefs.GetString("DeviceID").Length > 0);
        // Not signed in, so the sign-in toggle shows its inactive state.
        Assert.True(settings.toggleGPG.inactiveState.activeSelf);
        UIRoot.root.worldMap.OnHideSettings();
        Harness.Wait(0.5f);
        Assert.False(settings.root.activeSelf);
    }

    // J48
    [Fact]
    public void RateUsShowsAfterFiveLevelsWhenTheMarketClosesAndRateOpensTheStorePage()
    {
        Harness.BootToWorldMap();
        // Five levels in the session is the threshold for the prompt when the market closes.
        UIRoot.root.preLevelSelect.LevelsPlayedInCurrentSession = 5;
        UIRoot.root.market.OnClose();
        Harness.Wait(0.6f);
        Assert.True(UIRoot.root.rateUs.root.activeSelf);

        // Rate opens the store page, hides the prompt, stores noThanks as 1 and sets the session
        // count back to 0.
        string output = Output(() => UIRoot.root.rateUs.Rate());
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=", output);
        Assert.False(UIRoot.root.rateUs.root.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("noThanks"));
        Assert.Equal(0, UIRoot.root.preLevelSelect.LevelsPlayedInCurrentSession);
    }

    [Fact]
    public void RateUsStaysAwayBelowFiveLevelsAfterLaterAndAfterNoThanks()
    {
        Harness.BootToWorldMap();
        UIRateUs rateUs = UIRoot.root.rateUs;
        // Four levels is below the threshold, so closing the market shows nothing.
        UIRoot.root.preLevelSelect.LevelsPlayedInCurrentSession = 4;
        UIRoot.root.market.Hide();
        Assert.False(rateUs.root.activeSelf);

        UIRoot.root.preLevelSelect.LevelsPlayedInCurrentSession = 5;
        UIRoot.root.market.Hide();
        // Later hides the prompt without storing noThanks, and the next market close without new
        // levels does not bring it back.
        rateUs.Later();
        Assert.False(rateUs.root.activeSelf);
        Assert.False(PlayerPrefs.HasKey("noThanks"));
        UIRoot.root.market.Hide();
        Assert.False(rateUs.root.activeSelf);

        UIRoot.root.preLevelSelect.LevelsPlayedInCurrentSession = 5;
        UIRoot.root.market.Hide();
        // NoThanks opens no page but stores noThanks. After that even five levels no longer show
        // the prompt.
        string output = Output(() => rateUs.NoThanks());
        Assert.DoesNotContain("OpenURL", output);
        Assert.Equal(1, PlayerPrefs.GetInt("noThanks"));
        UIRoot.root.preLevelSelect.LevelsPlayedInCurrentSession = 5;
        UIRoot.root.market.Hide();
        Assert.False(rateUs.root.activeSelf);
    }

    // J49
    [Fact]
    public void CreditsScrollAndClose()
    {
        Harness.BootToWorldMap();
        UIRoot.root.worldMap.OnSettingsButton();
        UICredits credits = UIRoot.root.credit;
        // At 100 units a second the content starts at -150, and one second later is above -60,
        // having moved more than 90.
        credits.speed = 100;
        UIRoot.root.popups.settings.OnCreditsButton();
        Assert.True(credits.root.activeSelf);
        Assert.Equal(-150, credits.content.anchoredPosition.y);
        Harness.Wait(1);
        Assert.True(credits.content.anchoredPosition.y > -60);
        credits.OnClose();
        Assert.False(credits.root.activeSelf);
    }

    // J50
    [Fact]
    public void FeedbackOpensTheFeedbackForm()
    {
        Harness.BootToWorldMap();
        UIRoot.root.worldMap.OnSettingsButton();
        string output = Output(() =>
        {
            // The feedback form opens after a short delay, so the capture includes a 0.2 s wait.
            UIRoot.root.popups.settings.OnFeedBackButton();
            Harness.Wait(0.2f);
        });
        Assert.Contains("Application.OpenURL: https://feedback.example/forms/feedback", output);
    }

    // J51
    [Fact]
    public void MoreGamesOpensTheDeveloperPage()
    {
        Harness.BootToWorldMap();
        // The more-games button is shown on the map and opens the developer's store page.
        Assert.True(UIRoot.root.worldMap.moreFromEvlara.activeSelf);
        string output = Output(() => UIRoot.root.worldMap.MoreFromEvlara());
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/dev?id=", output);
    }

    // J52: the quit's Process.Kill is due 0.6 s after the tap; the test stops before that and reads the save.
    [Fact]
    public void ExitFromTheWorldMapSavesBeforeTheGameEnds()
    {
        Returning(2);
        UIGameQuit quit = UIRoot.root.gameQuitPanel;
        // On the map the back key opens the quit panel and hides the map. Closing it brings the
        // map back after its transition.
        Back();
        Assert.True(quit.root.activeSelf);
        Assert.False(UIRoot.root.worldMap.root.activeSelf);
        quit.OnClose();
        Harness.Wait(1);
        Assert.False(quit.root.activeSelf);
        Assert.True(UIRoot.root.worldMap.root.activeSelf);

        Back();
        // Coins are set just before quitting, so the relaunch reading 4242 shows OnQuitGame saved
        // the profile.
        meGameController.playerDaya._coins = 4242;
        quit.OnQuitGame();
        Assert.True(quit.IsInvoking("QuitGame"));
        // The delayed QuitGame is cancelled so the test process keeps running.
        quit.CancelInvoke("QuitGame");
        Assert.False(UIRoot.root.dailyChallange.dailyChallangePanel.activeSelf);
        Harness.Launch();
        Assert.Equal(4242, meGameController.playerDaya._coins);
    }

    // J53
    [Fact]
    public void TheBackButtonClosesWhatIsOpenAndOnTheWorldMapAsksToQuit()
    {
        Returning(2);
        UIRoot ui = UIRoot.root;
        ui.worldMap.OnSettingsButton();
        // Back closes the open settings popup and leaves the map shown.
        Back();
        Harness.Wait(1);
        Assert.False(ui.popups.settings.root.activeSelf);
        Assert.True(ui.worldMap.root.activeSelf);

        ui.credit.Show();
        Back();
        Harness.Wait(1);
        Assert.False(ui.credit.root.activeSelf);

        // Back on the bare map opens the quit panel. A second back at once leaves it open, but
        // after 1 s another back closes it.
        Back();
        Assert.True(ui.gameQuitPanel.root.activeSelf);
        Back();
        Assert.True(ui.gameQuitPanel.root.activeSelf);
        Harness.Wait(1);
        Back();
        Assert.False(ui.gameQuitPanel.root.activeSelf);
        Assert.True(ui.worldMap.root.activeSelf);

        Harness.Wait(1);
        // With rate-us open, back neither closes it nor opens the quit panel.
        ui.rateUs.Show();
        Back();
        Assert.True(ui.rateUs.root.activeSelf);
        Assert.False(ui.gameQuitPanel.root.activeSelf);
    }

    // J54
    [Fact]
    public void SignInIsRefusedAndOfflineTheSettingsButtonSaysSo()
    {
        Harness.BootToWorldMap();
        // A boot leaves GiveSignin at -1 and the player signed out.
        Assert.Equal(-1, PlayerPrefs.GetInt("GiveSignin"));
        Assert.False(meGameController.playerDaya.isLogedInGPS);

        UIRoot.root.worldMap.OnSettingsButton();
        // Offline, the sign-in button answers with the network error popup, which OK closes.
        UIRoot.root.popups.settings.OnGPGButton();
        UIPopupInfo info = UIRoot.root.popups.infopopup;
        Assert.True(info.root.activeSelf);
        Assert.Equal("Network Connection Error!", info.txHeader.text);
        Assert.Equal("There is no internet connection available.", info.txMessage.text);
        info.OnOkButton();
        Harness.Wait(0.5f);
        Assert.False(info.root.activeSelf);

        // Online with the key removed, the sign-in attempt is refused. GiveSignin goes back to -1,
        // and no popup shows.
        PlayerPrefs.DeleteKey("GiveSignin");
        try
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            meGameController.controller.pluginManager.downloadedVypeData = true;
            UIRoot.root.popups.settings.OnGPGButton();
        }
        finally { Application.internetReachability = NetworkReachability.NotReachable; }
        Assert.Equal(-1, PlayerPrefs.GetInt("GiveSignin"));
        Assert.False(meGameController.playerDaya.isLogedInGPS);
        Assert.False(info.root.activeSelf);
    }

    /// <summary>
    /// Builds a cloud profile with Northern at level 20 and Southern at level 7, serialized the
    /// same way the comparison reads it.
    /// </summary>
    static byte[] CloudSave(string userID, int fileID, int coins)
    {
        PlayerData cloud = new PlayerData { userID = userID, fileID = fileID, _coins = coins, CuisinData = new List<PlayerData.CuisineData>
        {
            new PlayerData.CuisineData { cusineType = EnumCusine.Northen, isCuisineIntroduced = true, currentLevel = 20 },
            new PlayerData.CuisineData { cusineType = EnumCusine.Southern, isCuisineIntroduced = true, currentLevel = 7 },
        } };
        return meGameController.controller.pluginManager.gpsController.GetByteArray(cloud);
    }

    // J55
    [Fact]
    public void NewerCloudDataAsksWhichToKeepAndCloudReplacesTheLocalSave()
    {
        Harness.BootToWorldMap();
        meGpsController gps = meGameController.controller.pluginManager.gpsController;
        CloudSyncWarningPopup popup = UIRoot.root.popups.cloudSyncPopup;
        // A local fileID of 5 against the cloud's 50 makes the cloud newer, so the choice popup
        // opens.
        meGameController.playerDaya.fileID = 5;
        gps.CompareLocalandCloudData(CloudSave("0", 50, 5555));
        Assert.True(popup.root.activeSelf);
        // Each side shows its last introduced cuisine and its coins. Cloud shows Southern at level
        // 7 with 5555 coins, local shows Northern with 1000, and names and coins carry a leading
        // space.
        Assert.Equal(" Southern Delight", popup.cloudDataContainer.cuisineName.text);
        Assert.Equal("7", popup.cloudDataContainer.cuisinLevel.text);
        Assert.Equal(" 5555", popup.cloudDataContainer.coinAmount.text);
        Assert.Equal(" Northern Delight", popup.localDataContainer.cuisineName.text);
        Assert.Equal(" 1000", popup.localDataContainer.coinAmount.text);

        // Choosing the cloud closes the popup. The data applies on the next frame, and the
        // relaunch keeps it, so it was saved.
        popup.onCloudDataButton();
        Assert.False(popup.root.activeSelf);
        EngineLoop.Frame();
        Assert.Equal(5555, meGameController.playerDaya._coins);
        Assert.Equal("0", meGameController.playerDaya.userID);
        Harness.Launch();
        Assert.Equal(5555, meGameController.playerDaya._coins);
    }

    [Fact]
    public void CloudComparisonKeepsLocalDataUnlessTheCloudIsNewerOrAnotherAccounts()
    {
        Harness.BootToWorldMap();
        meGpsController gps = meGameController.controller.pluginManager.gpsController;
        CloudSyncWarningPopup popup = UIRoot.root.popups.cloudSyncPopup;

        // A local fileID of 60 is above the cloud's 50, so the local data stays without a popup
        // and the sync counts as done.
        meGameController.playerDaya.fileID = 60;
        gps.CompareLocalandCloudData(CloudSave("0", 50, 5555));
        Assert.False(popup.root.activeSelf);
        Assert.True(gps.isSyncCompleted);

        gps.isSyncCompleted = false;
        // The cloud's 70 is above the local 60, so the popup opens. Keeping local data moves the
        // local fileID from 60 to 61 and leaves coins at 1000.
        gps.CompareLocalandCloudData(CloudSave("0", 70, 5555));
        Assert.True(popup.root.activeSelf);
        popup.onLocaDataButton();
        Assert.False(popup.root.activeSelf);
        Assert.True(gps.isSyncCompleted);
        Assert.Equal(61, meGameController.playerDaya.fileID);
        Assert.Equal(1000, meGameController.playerDaya._coins);

        // Signed in with another account than the save's: the cloud data replaces the local data at once.
        meGameController.playerDaya.userID = "someone else";
        gps.CompareLocalandCloudData(CloudSave("0", 1, 777));
        EngineLoop.Frame();
        Assert.Equal(777, meGameController.playerDaya._coins);
    }

    // J56
    [Fact]
    public void LeaderboardAndAchievementCallsAskForSignInWhichIsRefused()
    {
        Harness.BootToWorldMap();
        meGpsController gps = meGameController.controller.pluginManager.gpsController;
        // With the key removed, each of the four calls tries a sign-in that is refused. None of
        // them prints its platform call.
        PlayerPrefs.DeleteKey("GiveSignin");
        string output = Output(() =>
        {
            gps.PostToLeaderBoard(100, "board");
            gps.UnlockAchievement("achievement");
            gps.ShowLeaderBoard();
            gps.ShowAchievements();
        });
        Assert.DoesNotContain("ReportScore", output);
        Assert.DoesNotContain("ReportProgress", output);
        Assert.DoesNotContain("ShowLeaderboardUI", output);
        Assert.DoesNotContain("ShowAchievementsUI", output);
        Assert.Contains("sign-in refused", output);
        Assert.Equal(-1, PlayerPrefs.GetInt("GiveSignin"));
        // The refused sign-in forgets the call, so the next sign-in loads the cloud data.
        Assert.False(gps.callLeaderBoardMethod);
    }

    // J58: the start's pause and resume send what the engine sends, focus with them.
    [Fact]
    public void PausingSetsLocalNotificationsAndResumingCancelsThem()
    {
        Harness.BootToWorldMap();
        Assert.Empty(EtceteraAndroid.scheduledNotifications);
        // With 40 supplies, the full-supplies notice is set for 9 × 180 s plus the time left on
        // the current supply timer.
        meGameController.playerDaya._supplies = 40;
        GameScene.Command("pause");
        List<AndroidNotificationConfiguration> set = EtceteraAndroid.scheduledNotifications;
        // Inactivity notices come at 3, 5 and 7 days (259200 = 3 × 86400 and so on). With the
        // supplies notice that makes 4.
        Assert.Equal(new long[] { 259200, 432000, 604800 }, set.Where(n => n.subtitle == Msg.msg_daysinactivity.Value).Select(n => n.secondsFromNow));
        AndroidNotificationConfiguration full = Assert.Single(set, n => n.subtitle == Msg.msg_supplies_full.Value);
        Assert.Equal(9 * 180 + (int)meGameController.playerDaya.supplytimeLeft.TotalSeconds, full.secondsFromNow);
        Assert.Equal(4, set.Count);

        // Resume empties the same list instance held in set, and the next pause schedules the four
        // notices again.
        GameScene.Command("resume");
        Assert.Empty(set);
        GameScene.Command("pause");
        Assert.Equal(4, set.Count);
    }

    // A mistyped or failing tap prints what was wrong and the start reads on.
    [Fact]
    public void AMistypedOrFailingTapIsPrintedAndTheStartGoesOn()
    {
        Harness.BootToWorldMap();
        string output = Output(() =>
        {
            // Command returns true for both taps. The unknown method name and the out-of-range
            // slot 5 are printed instead of stopping the run.
            Assert.True(GameScene.Command("tap UIWorldmap.OnSettingButton"));
            Assert.True(GameScene.Command("tap dcOperationManager.ClaimTask 5"));
        });
        Assert.Contains("no public method UIWorldmap.OnSettingButton()", output);
        Assert.Contains("ArgumentOutOfRangeException", output);
    }

    // J64
    [Fact]
    public void OfflineTheConnectivityCheckFailsAndShopPricesReadNA()
    {
        Harness.BootToWorldMap();
        mePluginManager plugins = meGameController.controller.pluginManager;
        // A boot leaves the downloaded data flag off, so the check fails offline.
        Assert.False(plugins.downloadedVypeData);
        Assert.False(plugins.checkInternetAvailability());

        UIShop shop = UIRoot.root.shop;
        GameObject card = new GameObject("coinCard");
        shop.coinCards = new[] { card.AddComponent<UIShopCard>() };
        // One coin card is built by hand. Its price reads NA while the check fails.
        shop.coinData = new[] { new UIShop.ShopCardData { iPurchaseCost = 0.99f, iPurchaseQuantity = 500, productPrice = "$0.99", productID = products.goldcoins_1 } };
        EngineLoop.Fill(card);
        shop.CoinShop().ShowCoinShop();
        Assert.True(shop.root.activeSelf);
        Assert.Equal("NA", shop.coinCards[0].txCost.text);

        // A network without an answer from the ping still counts as offline; with both, prices show.
        try
        {
            // Carrier reachability alone still fails the check. With the data flag on as well it
            // passes, and a refresh shows the product price.
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            Assert.False(plugins.checkInternetAvailability());
            plugins.downloadedVypeData = true;
            Assert.True(plugins.checkInternetAvailability());
            shop.RefreshCoinShop();
            Assert.Equal("$0.99", shop.coinCards[0].txCost.text);
        }
        finally { Application.internetReachability = NetworkReachability.NotReachable; }
        // Ten seconds after reachability is off again, the data flag has gone back to false.
        Harness.Wait(10);
        Assert.False(plugins.downloadedVypeData);
    }

    // On a network whose ping fails, the check reads the failure once the request is done.
    [Fact]
    public void OnANetworkWhosePingFailsSignInSaysThereIsNoConnection()
    {
        Harness.BootToWorldMap();
        try
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // Twenty seconds let the ping request finish. Its failure makes the check fail, and
            // sign-in shows the network error.
            Harness.Wait(20);
            Assert.False(meGameController.controller.pluginManager.checkInternetAvailability());
            UIRoot.root.worldMap.OnSettingsButton();
            UIRoot.root.popups.settings.OnGPGButton();
            Assert.Equal("Network Connection Error!", UIRoot.root.popups.infopopup.txHeader.text);
        }
        finally { Application.internetReachability = NetworkReachability.NotReachable; }
    }

    // J43: a failed video is answered once; the fetch after it failing too shows nothing more.
    [Fact]
    public void AFailedVideoIsAnsweredOnceThoughTheNextFetchFails()
    {
        Harness.BootToWorldMap();
        try
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            meGameController.controller.pluginManager.downloadedVypeData = true;
            // The video request is made online, then the listener reports a failure, which the OK
            // button dismisses.
            UIRoot.root.popups.VidAdAi.WatchVideoForSupplies();
            Harness.Wait(1);
            Heyzap.HZIncentivizedAd.displayListener("failed", "");
            UIRoot.root.popups.infopopup.OnOkButton();
            Harness.Wait(1);
        }
        finally { Application.internetReachability = NetworkReachability.NotReachable; }
        // One failed ad is counted, and no popup is left open after the later fetch.
        Assert.Equal(1, meGameController.playerDaya.Total_Failed_Ads);
        Assert.False(UIRoot.root.popups.infopopup.root.activeSelf);
    }

    // J63
    [Fact]
    public void ACustomerLeavingIsLoggedWithTheCustomerNumber()
    {
        Harness.BootToWorldMap();
        // The fourth argument is logged as the customer number and the third as the ordered item.
        string output = Output(() => meAnalyticsManager.instance.setCustomerLeft("3", "1", "Lassi", "2"));
        Assert.Contains("Item_Ordered=Lassi, Customer_Number=2}", output);
    }

    static T Open<T>() where T : Component
    {
        // Held is set before the component is added. Fill then populates the new screen's object,
        // since each caller uses its fields right away.
        GameObject go = new GameObject(typeof(T).Name);
        EngineLoop.Held = true;
        T screen = go.AddComponent<T>();
        EngineLoop.Fill(go);
        return screen;
    }

    // J65: the result/level picker, trophies, power-up slot, reduce-time and info popups.
    [Fact]
    public void UnwiredPowerUpAndResultScreensDoWhatTheirHandlersSay()
    {
        Harness.BootToWorldMap();
        UIResult result = Open<UIResult>();
        result.show(UIResult.window.RESULTSCREEN);
        Assert.True(result.root.activeSelf && result.resultscreen.root.activeSelf);
        Assert.False(result.levelselection.root.activeSelf);
        // One minute and thirty seconds give 60 + 30 = 90 s. Play puts that time on the in-game
        // HUD and swaps the world HUD for it.
        result.MinTimer = 1;
        result.SecTimer = 30;
        result.onPlayButoonPressed();
        Assert.False(result.root.activeSelf);
        Assert.Equal(90, result.totalTimeInSec);
        Assert.Equal(90f, UIRoot.root.hud.ingameHud.time);
        Assert.True(UIRoot.root.hud.ingameHud.root.activeSelf);
        Assert.False(UIRoot.root.hud.worldHud.root.activeSelf);

        UITrophy trophy = Open<UITrophy>();
        // The trophy popup opens on its trophies block, and the daily bonus tab swaps the two
        // blocks.
        trophy.OpenTrophyPopup();
        Assert.True(trophy.root.activeSelf && trophy.TrophiesBlock.activeSelf && !trophy.dailyGoalBlock.activeSelf);
        trophy.OpenDailyBouns();
        Assert.True(trophy.dailyGoalBlock.activeSelf && !trophy.TrophiesBlock.activeSelf);

        UIPowerupSlot slot = Open<UIPowerupSlot>();
        slot.id = 3;
        // The slot goes from cooking to cooked on the gem purchase. Ready stores id 3 as the
        // preselected power-up, and deselecting clears it back to the card dialog.
        slot.OnEquipPowerUp();
        Assert.True(slot.isCooking && slot.Timer.activeSelf && !slot.selectCardDialog.activeSelf);
        slot.OnGemPurchase();
        Assert.True(slot.isCooked && !slot.isCooking && slot.readyButton.activeSelf && !slot.Timer.activeSelf);
        slot.OnReadyButton();
        Assert.Equal(3, meGameController.controller.PowerUpPreSelected);
        Assert.True(slot.SelectedText.activeSelf && !slot.readyButton.activeSelf);
        slot.OnDeselectPowerUp();
        Assert.True(slot.selectCardDialog.activeSelf && !slot.PowerUpImage.activeSelf && !slot.isCooked);

        UIPowerUpReduceTime reduce = Open<UIPowerUpReduceTime>();
        reduce.Show();
        Assert.True(reduce.root.activeSelf);
        reduce.OnClose();
        Harness.Wait(0.5f);
        Assert.False(reduce.root.activeSelf);

        UIPowerUpInfo info = Open<UIPowerUpInfo>();
        // The Info type gives an OK button that only closes the popup.
        info.SetPowerUpData(UIPowerUpInfo.popUpType.Info, "Speed", "Common", "Faster", null);
        info.Show();
        Assert.Equal("POWERUP INFO", info.txHeader.text);
        Assert.Equal("OK", info.ButnMsg.text);
        Assert.Equal("Speed", info.txPowerUpName.text);
        info.OnGoToPowerUp();
        Harness.Wait(0.5f);
        Assert.False(info.root.activeSelf);
        // The Unlocked type offers GET, which counts an ad request and, offline, shows the network
        // error before closing.
        info.SetPowerUpData(UIPowerUpInfo.popUpType.Unlocked, "Boost", "Rare", "Early", null);
        info.Show();
        Assert.Equal("TRY POWERUP", info.txHeader.text);
        Assert.Equal("GET", info.ButnMsg.text);
        int requested = meGameController.playerDaya.Total_Requested_Ads;
        info.OnGoToPowerUp();
        Assert.Equal(requested + 1, meGameController.playerDaya.Total_Requested_Ads);
        Assert.Equal("Network Connection Error!", UIRoot.root.popups.infopopup.txHeader.text);
        Harness.Wait(0.5f);
        Assert.False(info.root.activeSelf);
    }

    // J65: the daily bonus popups, the video ad countdown and the permission message.
    [Fact]
    public void UnwiredBonusVideoAndPermissionScreensDoWhatTheirHandlersSay()
    {
        Harness.BootToWorldMap();
        UIPopupInfo info = UIRoot.root.popups.infopopup;
        // Two bonus entries are filled, but only the first gets a type and count, and only the
        // first reward block shows.
        info.bonus = new UIPopupInfo.DailyBonusCount[2];
        info.UIbonus = new UIPopupInfo.UIDailyBonusReward[2];
        EngineLoop.Fill(info.gameObject);
        info.bonus[0].type = UIDailyBonusType.COINS;
        info.bonus[0].count = 100;
        info.GenerelHeader = "DAILY BONUS";
        info.ShowDailyBonusPossibility();
        Assert.True(info.root.activeSelf && info.rewardBlock.activeSelf && !info.videoAdBlock.activeSelf);
        Assert.Equal("DAILY BONUS", info.txHeader.text);
        Assert.True(info.UIbonus[0].root.activeSelf);
        Assert.False(info.UIbonus[1].root.activeSelf);
        Assert.Equal("X 100", info.UIbonus[0].txCount.text);
        Assert.Same(info.spCoins, info.UIbonus[0].icon.sprite);
        info.OnOkButton();
        Harness.Wait(0.5f);
        Assert.False(info.root.activeSelf);

        info.dailyBonusMessage = "Come back tomorrow";
        // A supplies reward of 5 shows X 5 with the supply sprite and the stored daily message.
        info.ShowDailyRewardPopUp(UIDailyBonusType.SUPPLIES, 5).Show();
        Assert.Equal("X 5", info.UIbonus[0].txCount.text);
        Assert.Same(info.spSupply, info.UIbonus[0].icon.sprite);
        Assert.Equal("Come back tomorrow", info.txMessage.text);
        Assert.Equal("OK", info.txokbtn.text);
        info.OnCloseButton();
        Harness.Wait(0.5f);
        Assert.False(info.root.activeSelf);

        UIPopupSupplyReward supply = Open<UIPopupSupplyReward>();
        // The supply reward popup opens with the shared back panel, and its message names 15
        // diamonds. OK closes both.
        supply.ShowInfo("OUT OF SUPPLIES", supply.rewardMessage);
        supply.Show();
        Assert.True(supply.root.activeSelf && UIRoot.root.popups.backPanel.activeSelf);
        Assert.Contains("15 DIAMONDS", supply.txMessage.text);
        supply.txokbtn.text = "OK";
        supply.OnOkButton();
        Harness.Wait(0.5f);
        Assert.False(supply.root.activeSelf || UIRoot.root.popups.backPanel.activeSelf);

        UIVideoAd video = Open<UIVideoAd>();
        video.Show();
        // The countdown starts at 10 and drops one per second: 7 after 3.1 s, and 0 after 11.1 s,
        // when the popup closes.
        Assert.Equal("10", video.txCount.text);
        Harness.Wait(3.1f);
        Assert.Equal("7", video.txCount.text);
        Harness.Wait(8);
        Assert.Equal("0", video.txCount.text);
        Assert.False(video.root.activeSelf);

        // The permission message is printed as an alert with its title, its text and an OK button.
        string output = Output(() => PermissionController.instance.DisplayPermissionMessage());
        Assert.Contains("Alert: Permission Required! | ", output);
        Assert.Contains("List of Permissions we need", output);
        Assert.Contains("[OK]", output);
    }
}
