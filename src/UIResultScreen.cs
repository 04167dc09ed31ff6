/*
 * Runs the level-end result panel for both wins and losses. ShowWinScreen defers WinActions by 0.2
 * s, which opens the blurred panel and hands off to SetLevelEndScreenData. That method saves level
 * progress, sends analytics, and starts two coroutines: one reveals the stars and one counts and
 * credits the coins. When three stars are earned on a level whose objective was not yet complete,
 * a chest bonus is shown, opened and credited instead. A watched rewarded ad credits rCoins and
 * rSupply a second time, and the isGivingDoubleReward flags tell ResetOnForceNext whether that
 * second credit still has to be applied when Next is pressed early.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using UnityStandardAssets.ImageEffects;

public class UIResultScreen : UIBaseProperty
{
    /// <summary>
    /// Three star images; SetStars treats index 0 to 2 as stars 1 to 3, so this array needs at
    /// least three entries.
    /// </summary>
    public GameObject[] stars;
    /// <summary>
    /// Per-star burst effects, indexed by star position like stars.
    /// </summary>
    public GameObject[] starEffects;
    public GameObject supplyRewardObject;
    public GameObject coinsRewardObject;
    public GameObject gameWinObject, gameLoseObject;
    public GameObject chestBoxObject, chestBoxEff;
    public GameObject replayButtonObject, nextButtonObject;
    public SkeletonGraphic chestGraphics;
    public SkeletonAnimation[] confetti;
    public GameObject fireWorks;

    public UIRewards Re_coins, Re_coins_Lose, Re_supply;
    public Button reward2XButton;
    public Text txLevelNumber;
    public Text txLevelNumberLose;
    public Text reward2Xvalue;
    public UIAnimate loseNavigations;

    /// <summary>
    /// Coins and supply shown by this panel and credited to the player. StartRewardsCounter sets
    /// them, OpenReward adds the chest bonus, and the double reward credits them once more.
    /// </summary>
    private Coroutine rewardRoutine;
    /// <summary>
    /// The double-reward flags are reset whenever an ad attempt starts or fails.
    /// isGivingDoubleReward with isGivingDoubleRewardDone still false means a granted double has
    /// not been credited yet.
    /// </summary>
    private bool isDoubleRewardShowing, isinDoubleRewardProcess;
    private bool isGivingDoubleReward;
    private bool isGivingDoubleRewardDone;

    private PlayerData.Level lvlData;
    private int rCoins, rSupply;
    private int supplyRewarded, coinsRewarded;
    /// <summary>
    /// Count of stars already revealed; DisableEffects advances it each time it runs.
    /// </summary>
    private int starIndex;
    /// <summary>
    /// Gate polled by AddDoubleRewardScore. Only StartNextCounter sets it true.
    /// </summary>
    private bool Activate;
    /// <summary>
    /// Delay between consecutive stars in ResultStarsDisplay.
    /// </summary>
    public float starAppearanceTime = 0.4f;

    public void ShowRewardDoubles()
    {
        // Called from StartRewardsCounter once the base reward sequence reaches its 2x step.
        isGivingDoubleReward = false;
        isDoubleRewardShowing = true;
    }

    public void OnDoubleReward()
    {
        // Clears the flags and disables the 2x button before the ad opens, so repeated taps cannot
        // request a second ad. The string passed to ShowRewardedAd is this class's callback method
        // name and must stay in step with VideoAdCallBackDouble.
        isDoubleRewardShowing = false;
        isGivingDoubleReward = false;
        isGivingDoubleRewardDone = false;
        reward2XButton.interactable = false;
        meGameController.controller.pluginManager.videoAd.ShowRewardedAd(this.gameObject, "VideoAdCallBackDouble", UIVideoRewardType.DOUBLE_REWARD);
        // A separate screen event is sent only for level 1 of the Northen cuisine, and only while
        // iMaxLevelSuccessPlayed reports 1.
        if(meGameController.CurrentCusine == EnumCusine.Northen && meGameController.CuisineInfo.currentLevel == 1)
            if (meGameController.controller.iMaxLevelSuccessPlayed() == 1)
                meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Level1_2xReward);
    }

    void ChangeInteractable(bool value)
    {
        replayButtonObject.GetComponent<Button>().interactable = value;
        nextButtonObject.GetComponent<Button>().interactable = value;
    }

    /// <summary>
    /// Only ADD_FINISHED grants the double reward. Any other status resets the flags and makes the
    /// 2x, replay and next buttons usable again, so the player can retry or leave.
    /// </summary>
    public void VideoAdCallBackDouble(meVideoAdcontroller.videoAdStatus status)
    {
        if (status == meVideoAdcontroller.videoAdStatus.ADD_FINISHED)
        {
            AddDoubleReward();
        }
        else
        {
            isDoubleRewardShowing = false;
            isGivingDoubleReward = false;
            isGivingDoubleRewardDone = false;
            reward2XButton.interactable = true;
            ChangeInteractable(true);
        }
    }

    void AddDoubleReward()
    {
        // isGivingDoubleReward must be true before OnRewardWithDouble runs; otherwise that method
        // falls into its branch that only re-enables buttons.
        isGivingDoubleRewardDone = false;
        isGivingDoubleReward = true;
        OnRewardWithDouble();
        isDoubleRewardShowing = false;
    }

    public override void Show()
    {
        // Turns off the shared background and blurs the main camera behind the panel; Hide and
        // HideRoot undo both. This assumes the main camera carries a BlurOptimized component.
        UIRoot.root.backGround.SetActive(false);//disableing background
        base.Show();
        // adding blur
        Camera.main.GetComponent<BlurOptimized>().enabled = true;
        PlayNavigation();
        txLevelNumber.text = "LEVEL " + meGameController.CuisineInfo.currentLevel;
        txLevelNumberLose.text = "LEVEL " + meGameController.CuisineInfo.currentLevel;

        // The 2x button starts out enabled only if a video ad is ready now; StartRewardsCounter
        // checks again before offering it.
        isGivingDoubleRewardDone = false;
        if (!meGameController.controller.pluginManager.videoAd.IsAdAvailable())
        {
            reward2XButton.interactable = false;
        }
        else
            reward2XButton.interactable = true;
    }

    /// <summary>
    /// Pops the buttons of the first UIAnimate found on this object or its children, if one exists.
    /// </summary>
    void PlayNavigation()
    {
        var anim = GetComponentInChildren<UIAnimate>();
        if(anim != null)
            anim.PopButton();
    }

    public void ShowRoot()
    {
        UIRoot.root.backGround.SetActive(false);//disableing background
        base.ShowRoot();
        // adding blur
        Camera.main.GetComponent<BlurOptimized>().enabled = true;
        PlayNavigation();
    }

    /// <summary>
    /// Hides only the root and restores the background, leaving the camera blur and button states
    /// unchanged.
    /// </summary>
    public void TempHide()
    {
        root.SetActive(false);
        UIRoot.root.backGround.SetActive(true);
    }

    public void Hide()
    {
        base.Hide();
        Camera.main.GetComponent<BlurOptimized>().enabled = false;
        UIRoot.root.backGround.SetActive(true);
        // Replay and next may have been disabled by an ad or chest flow, so they are re-enabled
        // for the next time the panel opens.
        ChangeInteractable(true);
    }
    public void HideRoot()
    {
        base.HideRoot();
        Camera.main.GetComponent<BlurOptimized>().enabled = false;
        UIRoot.root.backGround.SetActive(true);
        ChangeInteractable(true);
    }

    public void ShowWinScreen()
    {
        // Does nothing unless the controller reports the in-game state. WinActions then switches
        // the state to End.
        if (!meGameController.controller.isGameStateInGame())
            return;

        Invoke("WinActions", 0.2f);
        // Locks the HUD coin, supply and daily-challenge buttons and hides the 2x, replay and next
        // buttons while the results play. StartRewardsCounter unlocks them again.
        LoseNavigation(false);
        reward2XButton.gameObject.SetActive(false);
        replayButtonObject.SetActive(false);
        nextButtonObject.SetActive(false);
    }

    /// <summary>
    /// Runs 0.2 s after ShowWinScreen. Zero stars counts as a loss and uses the lose object's own
    /// animator and navigation; one or more stars uses the root animator.
    /// </summary>
    void WinActions()
    {
        meGameController.ChangeState(meGameController.GameState.End);
        Show();
        
        if (UIRoot.root.tutorial.isTrashTutorial)
        {
            UIRoot.root.tutorial.ForceFinishTutorial();
            UIRoot.root.tutorial.isTrashTutorial = false;
        }

        // Read before SetLevelEndScreenData. MeCoinCounter is only reset at the end of the reward
        // sequences.
        int starCollected = MeCoinCounter.GetStarsValue();

        // Earned stars feed the earnStars task by their count; a three-star result also counts
        // once toward earn3Stars.
        if (starCollected >= 1)
            AssignTask.instance.checkDailyTask(DailyTaskName.earnStars, starCollected);
        if (starCollected == 3)
            AssignTask.instance.checkDailyTask(DailyTaskName.earn3Stars, 1);

        IsGameWin(starCollected > 0 ? true : false);
        if (starCollected == 0) {
            gameLoseObject.GetComponent<Animator>().SetTrigger("In");
            loseNavigations.PopButton();
        }
        else
            animatorRoot.GetComponent<Animator>().SetTrigger("In");


        // Called with zero stars, so NavigationButtonState returns at once and the buttons stay
        // hidden. StartRewardsCounter later calls it with the real star count.
        NavigationButtonState(false, 0);
        SetLevelEndScreenData();
    }

    void IsGameWin(bool isWin)
    {
        gameWinObject.SetActive(isWin);
        gameLoseObject.SetActive(!isWin);
        if(isWin)
            meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiGameEnd);
        else
            meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiGameLose);
    }

    /// <summary>
    /// With zero stars this leaves everything untouched. On a loss, the replay, next and 2x buttons
    /// therefore stay hidden, and the lose screen's own navigation is used instead.
    /// </summary>
    void NavigationButtonState(bool activate, int stars)
    {
        if (stars == 0)
            return;

        LoseNavigation(activate);
        reward2XButton.gameObject.SetActive(activate);
        StartCoroutine(ButtonSequence(activate));
    }

    /// <summary>
    /// The 2x button is nudged with "Indicate" when it can be used and only popped when it cannot.
    /// Replay and next then appear 0.3 s apart.
    /// </summary>
    IEnumerator ButtonSequence(bool active)
    {
        if (reward2XButton.interactable)
            reward2XButton.gameObject.GetComponent<Animator>().SetTrigger("Indicate");
        else
            reward2XButton.gameObject.GetComponent<Animator>().SetTrigger("Pop");

        // Shows double the base coins, for example 40 coins shows "80". It does not include a
        // chest bonus that OpenReward adds to rCoins later.
        reward2Xvalue.text = (rCoins*2).ToString();
        yield return new WaitForSeconds(0.3f);
        replayButtonObject.SetActive(active);
        replayButtonObject.GetComponent<Button>().interactable = true;
        replayButtonObject.GetComponent<Animator>().SetTrigger("Pop");
        yield return new WaitForSeconds(0.3f);
        nextButtonObject.SetActive(active);
        nextButtonObject.GetComponent<Button>().interactable = true;
        nextButtonObject.GetComponent<Animator>().SetTrigger("Pop");
    }

    /// <summary>
    /// Compares this run's stars with the saved record to decide the chest, the stored stars and
    /// the analytics, then starts the star and reward coroutines.
    /// </summary>
    public void SetLevelEndScreenData()
    {
        UIRoot.root.preLevelSelect.powerBlock.deActivate();
        bool firstLevelSuccess = false;
        lvlData = new PlayerData.Level();
        lvlData = meGameController.controller.GetLevelData(LevelConfigure.getInstance.currentLevel.levelNumber);
        // A stored star count of 0 means the level was never won before, so a win now is reported
        // as the first win.
        if (lvlData.levelStars == 0)
            firstLevelSuccess = true;
        int newlyWonStars = MeCoinCounter.GetStarsValue();
        // Only an improvement counts. Stored 1 and earned 3 gives 2; stored 3 and earned 2 gives
        // -1, which is clamped to 0.
        int chestToGive = (newlyWonStars - lvlData.levelStars);
        chestToGive = chestToGive < 0 ? 0 : chestToGive;
        bool levelCompleted = newlyWonStars > 0 ? true : false;

        StartCoroutine(ResultStarsDisplay(newlyWonStars));
        int CoinsEarnd = MeCoinCounter.getCurrentCoins();
        bool isStarsThree = newlyWonStars == 3;
        // The chest appears only for a three-star result on a level whose objective was not
        // completed earlier, so it is granted at most once per level. The completed flag stays set
        // once true.
        bool givereward = isStarsThree && !lvlData.isLevelObjCompleted;
        bool isLevelObjCompleted = (isStarsThree || lvlData.isLevelObjCompleted);
        
        ShowAndGiveReward(givereward, newlyWonStars, lvlData.levelStars, levelCompleted);

        PlayerData.Level lvl = new PlayerData.Level();
        lvl.levelNumber = lvlData.levelNumber;
        lvl.isLevelObjCompleted = isLevelObjCompleted;
        // Stars are saved only when improved. In the example above, stored 3 and earned 2 keeps 3,
        // while stored 1 and earned 3 saves 3.
        lvl.levelStars = chestToGive > 0 ? newlyWonStars : lvlData.levelStars;
        meGameController.controller.SaveLevelData(lvl);
        //Analytics  
        string pwrUpUsed = "NONE";

        string totalCustomerServeForAnalytics = meCustomerGenerator.CGenerator.getTotalNumberOfCustomerServed().ToString();
        string HighpationCustomerServeForAnalytics = meCustomerGenerator.CGenerator.getTotalNumberOfCustomerServedWithHighPations().ToString();
        string MedPationCustomerServeForAnalytics = meCustomerGenerator.CGenerator.getTotalNumberOfCustomerServedWithMedPations().ToString();
        string newAvgLevelTime = meGameController.controller.pluginManager.analytics.getLevelDuration();

        string AverageCusWithDrinks = meCustomerGenerator.CGenerator.GetAverageServeTimeWithdrinks().ToString();
        string AverageCusWithoutDrinks = meCustomerGenerator.CGenerator.GetAverageServeTimeWithoutdrinks().ToString();

        // Wins and losses send different analytics. On a win, the burnNoItem and trashNoItem daily
        // tasks count when the burn and trash counters are zero, and replayLevel counts when the
        // level has been played more than once.
        if (levelCompleted)
        {
            meGameController.controller.pluginManager.analytics.setLevelWin(
                ((int)meGameController.CurrentCusine).ToString(),
            lvlData.levelNumber.ToString(),
            newlyWonStars.ToString(),
            CoinsEarnd.ToString(),
            totalCustomerServeForAnalytics,
            newAvgLevelTime,
            HighpationCustomerServeForAnalytics,
            MedPationCustomerServeForAnalytics,
            AverageCusWithDrinks,
            AverageCusWithoutDrinks
            );

            meGameController.controller.pluginManager.analytics.setPowerUpUsed(
                ((int)meGameController.CurrentCusine).ToString(),
                lvlData.levelNumber.ToString(), pwrUpUsed);

            meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Game_Win_Screen);
            //if player win the level in first attempt
            if (firstLevelSuccess)
            {
                meGameController.controller.pluginManager.analytics.setLevelFirstWin(
                    ((int)meGameController.CurrentCusine).ToString(),
                    lvlData.levelNumber.ToString(), newlyWonStars.ToString(),
                    UIRoot.root.market.IsRecommedCardinMarket ? "Less" : "Enough",
                    mePowerUpController.getInstance.isPowerUpActivated ? "Yes" : "No");
            }

            if (meGameController.controller.pluginManager.analytics.ItemBurenCount == 0)
                AssignTask.instance.checkDailyTask(DailyTaskName.burnNoItem, 1);
            if(meGameController.controller.pluginManager.analytics.ItemTrashCount == 0)
                AssignTask.instance.checkDailyTask(DailyTaskName.trashNoItem, 1);

            if (lvlData.timesLevelPlayed > 1)
                AssignTask.instance.checkDailyTask(DailyTaskName.replayLevel, 1);

        }
        else
        {
            meGameController.controller.pluginManager.analytics.setLevelLoss(
                ((int)meGameController.CurrentCusine).ToString(),
                lvlData.levelNumber.ToString(),
                pwrUpUsed,
                CoinsEarnd.ToString(),
                meCustomerGenerator.CGenerator.getTotalNumberOfCustomerApperd().ToString(),
                totalCustomerServeForAnalytics,
                newAvgLevelTime,
                UIRoot.root.market.IsRecommedCardinMarket ? "Less" : "Enough");

            meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Game_Lose_Screen);
        }
    }

    /// <summary>
    /// While no more than level 1 has been played in the Northen cuisine, Next returns straight to
    /// the tutorial and skips the reset, the interstitial and the story check below.
    /// </summary>
    public void OnNextButton()
    {
        if ((meGameController.controller.iMaxLevelPlayed() <= 1) && meGameController.CurrentCusine == EnumCusine.Northen)
        {
            Hide();
            UIRoot.root.tutorial.LeveltoLoadNext();
            return;
        }

        // A nonzero result means finishing this level unlocks a cuisine. Value 1 stamps the second
        // cuisine's unlock time and value 2 the third's, and analytics receives the value plus
        // one, for example 1 becomes 2.
        int cuisineType = meLevelController.instance.isNewCuisineUnlocking();
        if (cuisineType != 0)
        {
            Hide();
            UIRoot.root.worldMap.TriggerNewCuisineUnlock(cuisineType);
            if (cuisineType == 1)
                meGameController.playerDaya.cuisineTwoUnlockedAtTime = DateTime.UtcNow;
            else if (cuisineType == 2)
                meGameController.playerDaya.cuisineThreeUnlockedAtTime = DateTime.UtcNow;
            meGameController.controller.reportAnalyticsForCuisineTwoUnlocked(cuisineType + 1);
        }
        else
        {
            // Otherwise the world map is pushed, this panel's navigation entry is replaced by
            // level select, and the market is shown.
            UIRoot.root.AddNavigations(UIRoot.root.worldMap.gameObject);
            UIRoot.root.ReplaceNavigationFromTo(this.gameObject, UIRoot.root.levelSelect.gameObject);
            UIRoot.root.market.Show();
            HideRoot();
        }

        // Must run before rCoins and rSupply are zeroed, because ResetOnForceNext may still credit
        // them.
        ResetOnForceNext();        
        rCoins = 0;
        rSupply = 0;
        ShowInterstitial();
        UIProgressiveStoryController.instance.CheckForPStory(PStoryType.LevlComplete);
    }

    /// <summary>
    /// Stops the running counter and every coroutine on this panel. If a watched ad's double reward
    /// had started but not finished, it is credited here so leaving early does not lose it.
    /// </summary>
    void ResetOnForceNext()
    {
        Re_coins.txquantity.GetComponent<ScoreCounter>().StopCounter();
        StopAllCoroutines();
        if (isGivingDoubleReward && !isGivingDoubleRewardDone)
            meGameController.UpdateCurrencyAndUI(rCoins, 0, rSupply, 0);
        meGameController.UpdateUI();
    }

    /// <summary>
    /// Fixes up the navigation list, resets the run's coins and reopens the pre-level screen with
    /// its configured items.
    /// </summary>
    public void onRestartButtonPressed()
    {
        SaveNullPositionFromPreselect();
        Hide();
        MeCoinCounter.resetCoins();
        UIRoot.root.preLevelSelect.ShowScreen();
        LevelConfigure.getInstance.SetConfiguredItem();
        rCoins = 0;
        rSupply = 0;
    }

    /// <summary>
    /// The interstitial is skipped when a rewarded video was watched. Otherwise it shows only on
    /// even levels, and in the Northen cuisine only from level 6. For example, Northen level 4 gets
    /// none, Northen level 6 gets one, and level 2 of another cuisine gets one. The watched flag is
    /// cleared afterwards in every case.
    /// </summary>
    void ShowInterstitial()
    {
        int levelNumber = meGameController.CuisineInfo.currentLevel;
        if (!meGameController.controller.pluginManager.videoAd.isVideoAdWatched)
        {
            if (levelNumber % 2 == 0)
            {
                if (meGameController.CurrentCusine == EnumCusine.Northen)
                {
                    if (levelNumber >= 6)
                        meGameController.controller.pluginManager.videoAd.showInterstitialAds();
                }
                else
                {
                    meGameController.controller.pluginManager.videoAd.showInterstitialAds();
                }
            }
        }
        meGameController.controller.pluginManager.videoAd.isVideoAdWatched = false;
    }

    /// <summary>
    /// Acts only when the navigation list holds at most one root. It removes the pre-level and
    /// result entries and rebuilds the chain as world map, level select, pre-level select.
    /// </summary>
    public void SaveNullPositionFromPreselect()
    {
        if (UIRoot.root.navigations.rootObjs.Count > 1)
            return;
        UIRoot.root.RemoveNavigation(UIRoot.root.preLevelSelect.gameObject);
        UIRoot.root.RemoveNavigation(UIRoot.root.resultScreen.gameObject);
        UIRoot.root.AddNavigations(UIRoot.root.worldMap.gameObject);
        UIRoot.root.AddNavigations(UIRoot.root.levelSelect.gameObject);
        UIRoot.root.AddNavigations(UIRoot.root.preLevelSelect.gameObject);
    }

    /// <summary>
    /// Supply is always 0 here, so any supply comes only from a chest bonus in OpenReward. The coin
    /// total is read before MeCoinCounter is reset and is also added to the lifetime coin count.
    /// </summary>
    public void ShowAndGiveReward(bool givereward,int starscurrnt,int starsprevious,bool isShowDoubleReward)
    {
        int Supply = 0;
        int Coins = MeCoinCounter.getCurrentCoins();        
        Re_supply.SetReward(Supply);      
        Re_coins.SetReward(Coins);     
        // The star count, not the coin count, decides whether this is treated as a level success.
        StartCoroutine(StartRewardsCounter(Coins, Supply, givereward, (starscurrnt > 0), isShowDoubleReward));
        meGameController.controller.UpdateTotalCoinCollected(Coins);
    }

    /// <summary>
    /// Shows no stars for 1 s, then fires one burst per earned star, starAppearanceTime apart. Each
    /// Invoke of DisableEffects fires 0.5 s later to hide the burst and reveal the next star, so
    /// for 2 stars the stars appear at about 1.5 s and 1.9 s. uiStarsWon needs an entry per earned
    /// star.
    /// </summary>
    IEnumerator ResultStarsDisplay(int starsEarned)
    {
        starIndex = 0;
        SetStars(0);
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < starsEarned; i++)
        {
            starEffects[i].SetActive(true);
            starEffects[i].GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, "animation", false);
            Invoke("DisableEffects", 0.5f);
            
            meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiStarsWon[i]);
            yield return new WaitForSeconds(starAppearanceTime);
        }
        // Confetti plays for any win; the fireworks object follows comboShop.isDiwaliUpdate.
        if(starsEarned > 0)
            ShowConfettiEffects();
    }

    void ShowConfettiEffects()
    {
        for(int i = 0; i < confetti.Length; i ++)
        {
            confetti[i].gameObject.SetActive(true);
            confetti[i].state.SetAnimation(0, "animation", false);
        }
        if (UIRoot.root.comboShop.isDiwaliUpdate)
            fireWorks.SetActive(true);
        else
            fireWorks.SetActive(false);
    }

    /// <summary>
    /// Relies on its Invokes firing in the same order as the bursts. Each call hides burst
    /// starIndex and shows starIndex + 1 stars.
    /// </summary>
    void DisableEffects()
    {
        starEffects[starIndex].SetActive(false);
        SetStars(starIndex + 1);
        starIndex++;
    }

    /// <summary>
    /// Purely visual: five coin effects fly to the HUD 0.15 s apart, each with a sound. Crediting
    /// is done separately by UpdateCurrencyAndUI.
    /// </summary>
    IEnumerator CoinToHUD()
    {
        int couinter = 5;
        while(couinter > 0)
        {
            GameObject cObj = meVFXController.PlayEffects("Coin_ToHUD", Re_coins.root.transform.position);
            cObj.GetComponent<UIFlyToPos>().FlyToPos(Re_coins.icon.position, UIRoot.root.hud.worldHud.coinRef, UIFlyToPos.FlyType.Coin);
            couinter --;
            meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiCoinReward);
            yield return new WaitForSeconds(0.15f);
        }
        
    }

    /// <summary>
    /// Same five-effect flight for supply, starting at the supply reward panel, with no sound.
    /// </summary>
    IEnumerator SupplyToHUD()
    {
        int couinter = 5;
        while (couinter > 0)
        {            
            GameObject cObj = meVFXController.PlayEffects("supply", Re_supply.root.transform.position);            
            cObj.GetComponent<UIFlyToPos>().FlyToPos(Re_supply.root.transform.position, UIRoot.root.hud.worldHud.supplyImage, UIFlyToPos.FlyType.Supply);            
            couinter--;
            yield return new WaitForSeconds(0.15f);
        }
       
    }

    /// <summary>
    /// Locks or unlocks the HUD coin and supply buttons and the daily challenge button while the
    /// result sequence plays.
    /// </summary>
    void LoseNavigation(bool isActive)
    {
        UIRoot.root.hud.worldHud.btnCoin.interactable = isActive;
        UIRoot.root.hud.worldHud.btnSupply.interactable = isActive;
        UIRoot.root.dailyChallange.DailyChallangebutton.interactable = isActive;
    }

    /// <summary>
    /// Stores the base reward in rCoins and rSupply, then waits for the stars to finish: 2.5 s on a
    /// win, 1 s on a loss. It counts the reward up, either shows the chest or credits the reward,
    /// offers the 2x reward on a win, and finally reveals navigation and resets MeCoinCounter.
    /// </summary>
    IEnumerator StartRewardsCounter(int coins, int supply, bool GiveReward, bool isLevelSucess, bool isShowDoubleReward)
    {        
        rCoins = coins;
        rSupply = supply;

        if (isLevelSucess)
            yield return new WaitForSeconds(2.5f);
        else
        {
            // The lose panel starts at "X 0" so it does not show stale text when the run earned no
            // coins.
            Re_coins_Lose.txquantity.text = "X 0";
            yield return new WaitForSeconds(1.0f);
        }

        if(coins > 0)
        {
            Re_coins.Activate();
            Re_coins.txquantity.GetComponent<ScoreCounter>().Reset();
            if (isLevelSucess)
                Re_coins.txquantity.GetComponent<ScoreCounter>().StartCounter(coins);
            else
            {
                // On a loss, coins count on both the main and the lose panel, and the HUD buttons
                // are unlocked here because the win-only navigation step that follows does nothing
                // for zero stars.
                Re_coins_Lose.Activate();
                Re_coins_Lose.txquantity.GetComponent<ScoreCounter>().StartCounter(coins);
                LoseNavigation(true);
            }  
        }
        else if(!isLevelSucess)
        {
            LoseNavigation(true);
        }

        if(supply > 0)
        {
            Re_supply.Activate();
            Re_supply.txquantity.GetComponent<ScoreCounter>().Reset();
            yield return new WaitForSeconds(0.4f);
            Re_supply.txquantity.GetComponent<ScoreCounter>().StartCounter(supply);
        }
        // GiveReward is for chest reward. Here True means chest will be shown 
        if (GiveReward)
        {
            yield return new WaitForSeconds(1.2f);
            ShowChestForReward();
            yield return new WaitForSeconds(2.0f);
        }

        // With a chest, crediting is left to OpenReward, which credits base plus bonus in one
        // call; crediting here as well would pay the base twice.
        if (!GiveReward)
        {
            if (coins > 0)            
                StartCoroutine(CoinToHUD());           
            meGameController.UpdateCurrencyAndUI(coins, 0, supply, 0);
        }

        // Reached only for a win, because isShowDoubleReward is the levelCompleted value from
        // SetLevelEndScreenData. Ad availability is checked again after the 2.8 s wait.
        if (isShowDoubleReward)
        {
            yield return new WaitForSeconds(2.8f);
            ShowRewardDoubles();
            if (meGameController.controller.pluginManager.videoAd.IsAdAvailable())
            {
                reward2XButton.gameObject.GetComponent<Animator>().SetTrigger("Indicate");
                reward2XButton.interactable = true;
            }
            else
            {
                reward2XButton.interactable = false;
            }
        }           
        
        yield return new WaitForSeconds(0.2f);
        // The star count is read again here; it must still be nonzero for the buttons to appear,
        // which is why resetCoins comes after this call.
        NavigationButtonState(true, MeCoinCounter.GetStarsValue());
        MeCoinCounter.resetCoins();
        meGameController.controller.reportAnalyticsForCuisineComplete();
    }

    /// <summary>
    /// The ad count goes up on every call. The reward is replayed only when AddDoubleReward has set
    /// isGivingDoubleReward; otherwise the buttons are just re-enabled.
    /// </summary>
    void OnRewardWithDouble()
    {
        meGameController.CuisineInfo.adsWatchedForTwoXRewards++;
        if (isGivingDoubleReward)
        {
            meGameController.controller.pluginManager.analytics.set_2x_RewardTaken(
                ((int)meGameController.CurrentCusine).ToString(),
                lvlData.levelNumber.ToString());
            reward2XButton.interactable = false;
            reward2XButton.gameObject.GetComponent<Animator>().Stop();
            StartCoroutine(AddDoubleRewardScore());
        }
        else
        {
            ChangeInteractable(true);
        }        
    }

    /// <summary>
    /// Adds rCoins and then rSupply to the on-screen counters. After each, it waits in 0.3 s steps
    /// until StartNextCounter sets Activate; if that is never called, this coroutine keeps waiting.
    /// It then credits rCoins and rSupply a second time, which doubles the reward, and marks the
    /// double as done.
    /// </summary>
    IEnumerator AddDoubleRewardScore()
    {

        if (isGivingDoubleReward)
        {
            reward2XButton.gameObject.GetComponent<Animator>().Stop();

            reward2XButton.interactable = false;
            if (rCoins > 0)
            {
                Re_coins.Activate();                
                Re_coins.txquantity.GetComponent<ScoreCounter>().AddCounter(rCoins);
                Activate = false;
                while (!Activate)
                    yield return new WaitForSeconds(0.3f);               
            }
            if (rSupply > 0)
            {
                yield return new WaitForSeconds(0.4f);
                Re_supply.Activate();               
                Re_supply.txquantity.GetComponent<ScoreCounter>().AddCounter(rSupply);
                Activate = false;
                
                while (!Activate)
                    yield return new WaitForSeconds(0.3f);               
            }
        }
           
        yield return new WaitForSeconds(0.5f);

        if (rCoins > 0)        
           StartCoroutine(CoinToHUD());        

        if (rSupply > 0)        
            StartCoroutine(SupplyToHUD());        
                
        meGameController.UpdateCurrencyAndUI(rCoins, 0, rSupply, 0);
        // Set only after crediting, so ResetOnForceNext can tell whether the double still has to
        // be paid.
        isGivingDoubleRewardDone = true;
        Debug.Log("Coins " + rCoins + " and Supply " + rSupply);
        yield return new WaitForSeconds(1.2f);
        MeCoinCounter.resetCoins();
    }

    /// <summary>
    /// Plays the bonus from the level's objective. A Money bonus adds to rCoins and a Supply bonus
    /// adds to rSupply, for example 50 coins plus a 100 bonus gives rCoins 150. Any other bonus
    /// type adds nothing. The full rCoins and rSupply are then credited once and the buttons
    /// re-enabled.
    /// </summary>
    IEnumerator OpenReward()
    {
        meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiObjectiveComplete);        

        yield return new WaitForSeconds(0.6f);        
        int reward = LevelConfigure.getInstance.currentLevel.levelBojectiveBonusAmount;

        if (LevelConfigure.getInstance.currentLevel.bonusType == LevelConfigure.BonusType.Money)
        {
            coinsRewarded = reward;
            CoinsRewardAnimation();
            rCoins += reward;
            yield return new WaitForSeconds(1.5f);
            chestBoxEff.SetActive(false);
            chestBoxObject.SetActive(false);
            
            yield return new WaitForSeconds(0.5f);            
            Re_coins.txquantity.GetComponent<ScoreCounter>().AddCounter(reward);

            meGameController.controller.pluginManager.analytics.setEarnedEvent(EventName.Coins_Earned,
                reward.ToString(),
                meGameController.playerDaya._coins.ToString(),
                "Level_Completion", LevelConfigure.getInstance.currentLevel.levelNumber.ToString(),
                ((int)meGameController.CurrentCusine).ToString()
                );
        }
        else if (LevelConfigure.getInstance.currentLevel.bonusType == LevelConfigure.BonusType.Supply)
        {
            supplyRewarded = reward;
            SupplyRewardAnimation();
            rSupply += reward;
            yield return new WaitForSeconds(0.5f);
            chestBoxObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            Re_supply.Activate();
            Re_supply.txquantity.GetComponent<ScoreCounter>().AddCounter(reward);

            meGameController.controller.pluginManager.analytics.setEarnedEvent(EventName.Supplies_Earned,
                reward.ToString(),
                meGameController.playerDaya._supplies.ToString(),
                "Level_Completion", LevelConfigure.getInstance.currentLevel.levelNumber.ToString(),
                ((int)meGameController.CurrentCusine).ToString()
                );
        }

        yield return new WaitForSeconds(0.5f);
        if (rCoins > 0)        
            StartCoroutine(CoinToHUD());

        if (rSupply > 0)       
            StartCoroutine(SupplyToHUD());
        
        yield return new WaitForSeconds(0.4f);
        meGameController.UpdateCurrencyAndUI(rCoins, 0, rSupply, 0);
        ChangeInteractable(true);
    }

    /// <summary>
    /// Reached 1 s after ShowChestForReward through Invoke. It plays the open animation and starts
    /// OpenReward.
    /// </summary>
    void TapToOpenReward()
    {
        chestBoxEff.SetActive(true);
        chestGraphics.AnimationState.SetAnimation(0, "OpenAnim", false);        
        StartCoroutine(OpenReward());
    }

    public void ShowChestForReward()
    {
        chestBoxObject.SetActive(true);
        chestGraphics.AnimationState.SetAnimation(0, "InAnim", false);        
        Invoke("TapToOpenReward", 1.0f);
    }

    /// <summary>
    /// Turns on the first earned stars and turns off the rest. For example, SetStars(2) shows
    /// stars[0] and stars[1] and hides stars[2]; SetStars(0) hides all three.
    /// </summary>
    public void SetStars(int earned)
    {
        for (int i = 1; i <= 3; i++)
        {
            if (i <= earned)            
                stars[i - 1].SetActive(true);            
            else
                stars[i - 1].SetActive(false);
        }
    }

    /// <summary>
    /// Shows the bonus amount in a floating label and hides it again 2 s later through Invoke.
    /// </summary>
    void CoinsRewardAnimation()
    {
        coinsRewardObject.SetActive(true);
        coinsRewardObject.GetComponentInChildren<Text>().text = "" + coinsRewarded;
        coinsRewardObject.GetComponent<Animator>().SetTrigger("Play");
        Invoke("ResetCoinsRewardAnimation", 2.0f);
    }

    void SupplyRewardAnimation()
    {
        supplyRewardObject.SetActive(true);
        supplyRewardObject.GetComponentInChildren<Text>().text = "" + supplyRewarded;
        supplyRewardObject.GetComponent<Animator>().SetTrigger("Play");
        Invoke("ResetSupplyRewardAnimation", 2.0f);
    }

    void ResetSupplyRewardAnimation()
    {
        supplyRewardObject.SetActive(false);
    }

    void ResetCoinsRewardAnimation()
    {
        coinsRewardObject.SetActive(false);
    }

    /// <summary>
    /// The only code in this class that releases the waits in AddDoubleRewardScore.
    /// </summary>
    public void StartNextCounter()
    {
        Activate = true;
    }

    /// <summary>
    /// Acts only while the 2x button is disabled, for example during an ad. It clears the
    /// double-reward flags and re-enables replay and next; while the 2x button is usable, back is
    /// ignored.
    /// </summary>
    public void OnBackButtonPressed()
    {
        if (reward2XButton.interactable == false)
        {
            isDoubleRewardShowing = false;
            isGivingDoubleReward = false;
            ChangeInteractable(true);
        }
        else
            return;
    }
}
