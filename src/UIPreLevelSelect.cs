/*
 * Runs the screen shown before a level starts. It loads the chosen level's record and star count,
 * has the power-up controller fill the power-up block, and decides which of the free, video-ad and
 * spend-coins buttons are visible. The nested UIPower block reaches back through
 * UIRoot.root.preLevelSelect to toggle those buttons and the objective panel, so this screen must
 * be registered there. A power-up can come from a free tutorial grant, a finished rewarded video
 * or 500 coins; each path records the level in lvlswithPowerUps and calls PowerUpLoaded. Pressing
 * play checks supplies, then after delayed Invoke calls either starts a tutorial or switches the
 * game to InGame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPreLevelSelect : UIBaseProperty
{
    public GameObject powerUpObject;
    public GameObject levelObjective;

    public GameObject playButtonObject;
    public GameObject videoAdsButton;
    public GameObject freeButtonObj;
    public GameObject spendCoinsButton;
    public GameObject backButtonObject;
    public GameObject shopButtonObject;
    public GameObject tutRefObject;

    public Text levelNumber;
    public Text headerName;
    public UIPower powerBlock;

    public UIAnimate navigations;
    public Spine.Unity.SkeletonGraphic supplyIcon;

    public UnityEngine.UI.Button playButton;

    public int coinCost;

    /// <summary>
    /// Filled by SetLevelStartScreenData; OnPrelevelSelectPlayButton reads and increments its play
    /// count, so the screen data must be loaded before play is pressed (ShowScreen does this).
    /// </summary>
    private PlayerData.Level lvlData;
    /// <summary>
    /// Star count of the loaded level, handed to the power-up controller when it builds the
    /// power-up block.
    /// </summary>
    int iNumberofCurrentStars;
    /// <summary>
    /// True when the last play press led into a tutorial instead of a direct level start.
    /// </summary>
    private bool isTutorialLevel;
    /// <summary>
    /// Set by ShowLevelFailfromPauseQuit and cleared again on every Show and ShowRoot.
    /// </summary>
    public bool isGameQuitFromMiddle;

    [System.Serializable]
    public class UIPower
    {
        public GameObject root;
        public Image icon;
        public Text txname;
        public Text txDescription;
        public GameObject objSelected;

        /// <summary>
        /// Marks the power-up as active, shows the selected marker and hides both paid ways of
        /// getting it, so the player only receives one per level.
        /// </summary>
        public void PowerUpLoaded()
        {
			UnityEngine.Debug.Log ("powerup loaded");
            mePowerUpController.getInstance.isPowerUpActivated = true;
            objSelected.SetActive(true);
            UIRoot.root.preLevelSelect.videoAdsButton.SetActive(false);
            UIRoot.root.preLevelSelect.spendCoinsButton.SetActive(false);
        }

        /// <summary>
        /// Clears the active flag, hides the block and shows the level objective instead.
        /// </summary>
        public void deActivate()
        {
            mePowerUpController.getInstance.isPowerUpActivated = false;
            root.SetActive(false);
            UIRoot.root.preLevelSelect.EnableObjective(false);
        }

        /// <summary>
        /// Always resets the active flag first. A null power-up shows the objective and hides the
        /// block; otherwise the block is filled from the data, the selected marker is cleared and
        /// the video-ad button is shown and enabled.
        /// </summary>
        public void SetPowerUp(PowerUpsData pup)
        {
            mePowerUpController.getInstance.isPowerUpActivated = false;
            UIRoot.root.preLevelSelect.EnableObjective(pup != null);
            if (pup == null)
            {
                deActivate();
                return;
            }

            root.SetActive(true);
            icon.sprite = pup.showIcon;
            txname.text = pup.name;
            txDescription.text = pup.details;

            bool isInternetAvailable = meGameController.controller.pluginManager.checkInternetAvailability();
            objSelected.SetActive(false);
            UIRoot.root.preLevelSelect.videoAdsButton.SetActive(true);
            UIRoot.root.preLevelSelect.videoAdsButton.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Incremented on each play press here and reset to 0 when the rate-us popup hides.
    /// </summary>
    public int LevelsPlayedInCurrentSession
    {
        get { return levelsPlayedInCurrentSession; }
        set { levelsPlayedInCurrentSession = value; }
    }

    public bool IsTutorialLevel { get { return isTutorialLevel; } }

    private int levelsPlayedInCurrentSession = 0;

    /// <summary>
    /// CancelInvoke drops every pending Invoke on this component, including the delayed Indicate
    /// animation and any pending play steps.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        UIRoot.root.hand.Disablehand();
        CancelInvoke();
    }

    public override void HideRoot()
    {
        base.HideRoot();
        UIRoot.root.hand.Disablehand();
        CancelInvoke();
    }

    /// <summary>
    /// Order matters: the tutorial check may force the free button on, and the later checks read
    /// that state. In one case both paid buttons are hidden: the Northen cuisine, level 3, highest
    /// level played 2. Otherwise the video button shows when an ad is ready and the coin button
    /// shows when it isn't. A visible free button hides both.
    /// </summary>
    public override void Show()
    {
        ButtonState();
        base.Show();
        navigations.PopButton();
        CheckForPowerupTutorial();

        isGameQuitFromMiddle = false;
        playButton.interactable = true;

        supplyIcon.Initialize(true);

        if (meGameController.CurrentCusine == EnumCusine.Northen && meGameController.CuisineInfo.currentLevel == 3 && meGameController.controller.iMaxLevelPlayed() == 2)
        {
            videoAdsButton.SetActive(false);
            spendCoinsButton.SetActive(false);
        }
        else if (meGameController.controller.pluginManager.videoAd.IsAdAvailable())
        {
            videoAdsButton.SetActive(true);
            spendCoinsButton.SetActive(false);
        }
        else {
            videoAdsButton.SetActive(false);
            spendCoinsButton.SetActive(true);
        }
        // The free tutorial grant replaces both paid options while it is on screen.
        if (freeButtonObj.activeSelf)
        {
            videoAdsButton.SetActive(false);
            spendCoinsButton.SetActive(false);
        }
        // The Indicate animation is delayed by one second; hiding the screen before then cancels
        // it.
        Invoke("InvokeAnimation", 1);
    }
    /// <summary>
    /// Plays the attention animation only on paid buttons still visible, and does nothing while the
    /// free button is up.
    /// </summary>
    void InvokeAnimation() {
        if (!(freeButtonObj.activeSelf))
        {
            if (videoAdsButton.activeSelf)
            {
                videoAdsButton.GetComponent<Animator>().SetTrigger("Indicate");
            }
            if (spendCoinsButton.activeSelf)
            {
                spendCoinsButton.GetComponent<Animator>().SetTrigger("Indicate");
            }
        }
        
    }
    /// <summary>
    /// Same button choice as Show, but an already active power-up hides both paid buttons, and the
    /// Indicate triggers fire at once instead of after a delay.
    /// </summary>
    public override void ShowRoot()
    {
        ButtonState();
        base.ShowRoot();
        navigations.PopButton();
        CheckForPowerupTutorial();
        isGameQuitFromMiddle = false;
        playButton.interactable = true;

        supplyIcon.Initialize(true);

        if (meGameController.CurrentCusine == EnumCusine.Northen && meGameController.CuisineInfo.currentLevel == 3 && meGameController.controller.iMaxLevelPlayed() == 2)
        {
            videoAdsButton.SetActive(false);
            spendCoinsButton.SetActive(false);
        }
        else if (meGameController.controller.pluginManager.videoAd.IsAdAvailable())
        {
            videoAdsButton.SetActive(true);
            spendCoinsButton.SetActive(false);
        }
        else {
            videoAdsButton.SetActive(false);
            spendCoinsButton.SetActive(true);
        }
		if (mePowerUpController.getInstance.isPowerUpActivated) {
			videoAdsButton.SetActive (false);
			spendCoinsButton.SetActive (false);
		}
        if (videoAdsButton.activeSelf)
        {
            videoAdsButton.GetComponent<Animator>().SetTrigger("Indicate");
        }
        if (spendCoinsButton.activeSelf)
        {
            spendCoinsButton.GetComponent<Animator>().SetTrigger("Indicate");
        }
    }

    /// <summary>
    /// The free-power-up tutorial runs on level 3 of the Northen cuisine until its tutorial ID is
    /// stored. The free button starts non-interactable and SetInterractable enables it later. In
    /// every other case the tutorial marker and free button are hidden. The Indicate triggers here
    /// use whatever button visibility exists when this runs.
    /// </summary>
    private void CheckForPowerupTutorial()
    {
        if (meGameController.CurrentCusine == EnumCusine.Northen && meGameController.CuisineInfo.currentLevel == 3 && !meGameController.CuisineInfo.listUiTutorialID.Contains(DataConst.powerUpTutorialID))
        {
            tutRefObject.SetActive(true);
            videoAdsButton.SetActive(false);
            freeButtonObj.SetActive(true);
            spendCoinsButton.SetActive(false);
            freeButtonObj.GetComponent<Button>().interactable = false;
            TutorialController.Instance.StartUITutorial(DataConst.powerUpTutorialID);
        }
        else
        {
            tutRefObject.SetActive(false);
            freeButtonObj.SetActive(false);
        }

        if (videoAdsButton.activeSelf)
        {
            videoAdsButton.GetComponent<Animator>().SetTrigger("Indicate");
        }
        if (spendCoinsButton.activeSelf)
        {
            spendCoinsButton.GetComponent<Animator>().SetTrigger("Indicate");
        }
    }

    public void SetInterractable()
    {
        freeButtonObj.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Storing the tutorial ID keeps CheckForPowerupTutorial from offering the free grant again.
    /// The tutorial handler is then told the step is complete, and the pointer may move to the play
    /// button.
    /// </summary>
    public void GiveFreePowerup()
    {
        meGameController.CuisineInfo.lvlswithPowerUps.Add(LevelConfigure.getInstance.currentLevel.levelNumber);
        powerBlock.PowerUpLoaded ();
        meGameController.CuisineInfo.listUiTutorialID.Add(DataConst.powerUpTutorialID);
		meTutorialHandler.onProcessComplete.Invoke ();
        freeButtonObj.SetActive(false);
        SetArrowOnLevel3();
    }

    /// <summary>
    /// Back and shop stay hidden while the tutorial is disabling start buttons.
    /// </summary>
    private void ButtonState()
    {

        bool isStart = UIRoot.root.tutorial.isDisableStartButtons();
        backButtonObject.SetActive(!isStart);
        shopButtonObject.SetActive(!isStart);

    }

    public void OnBackButton()
    {
        meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiButtonTap, false);
        // Hide is delayed half a second so the "Out" animation can play before the root is turned
        // off.
        animatorRoot.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.5f);
        UIRoot.root.backGround.SetActive(true);
    }

    /// <summary>
    /// Main entry point: shows the screen, loads the level data and resets the run's coin counter.
    /// A finished game (End) is moved back to Menu.
    /// </summary>
    public void ShowScreen()
    {
        Show();
        ButtonState();
        SetLevelStartScreenData();
        if (meGameController.controller.gameState == meGameController.GameState.End)
            meGameController.controller.gameState = meGameController.GameState.Menu;

        animatorRoot.GetComponent<Animator>().SetTrigger("In");
        meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Level_Stat_Screen);
        MeCoinCounter.resetCoins();
    }

    /// <summary>
    /// Writes the loaded level number into CuisineInfo.currentLevel, which the cuisine and level
    /// checks elsewhere read.
    /// </summary>
    public void SetLevelStartScreenData()
    {
        lvlData = new PlayerData.Level();

        lvlData = meGameController.controller.GetLevelData(LevelConfigure.getInstance.currentLevel.levelNumber);

        iNumberofCurrentStars = lvlData.levelStars;

        meGameController.CuisineInfo.currentLevel = lvlData.levelNumber;

        headerName.text = meGameController.controller.GetCuisineName();
        // For example, level 3 displays as "LEVEL 3".
        levelNumber.text = "LEVEL " + (lvlData.levelNumber);
        UpdatePowerBlock();
    }

    void UpdatePowerBlock()
    {
        mePowerUpController.getInstance.SetPowerUpDetails(false,iNumberofCurrentStars);
    }

    /// <summary>
    /// Points the hand at the play button only on Northen level 3 when the highest successfully
    /// played level is 2.
    /// </summary>
    public void SetArrowOnLevel3()
    {
        if (meGameController.CurrentCusine == EnumCusine.Northen && LevelConfigure.getInstance.currentLevel.levelNumber == 3 && meGameController.controller.iMaxLevelSuccessPlayed() == 2)
        {
            UIRoot.root.hand.SetHandObject(playButtonObject);
        }
    }
    private void DisplayWarningMessage()
    {
        UIRoot.root.popups.VidAdAi.ShowSupplyOffer();
    }
    private void DisplayWarningMessageForCoins()
    {
        // The popup's button calls OnCoinButton on the HUD object to open the shop.
        UIRoot.root.popups.infopopup.ShowGeneralInfo("Insufficient!", "You do not have enough coins", "GO TO SHOP", UIRoot.root.hud.gameObject,
                                                      "OnCoinButton", null, null).Show();
    }

    /// <summary>
    /// With 3 supplies, a cost of 5 and no unlimited pack, the supply offer is shown and nothing is
    /// spent. Otherwise the button is disabled against repeat taps, the supply animation plays, and
    /// the real start runs half a second later.
    /// </summary>
    public void OnPlayButton(Button btnObj)
    {
        if (!UIRoot.root.hud.CanClickPlay())
        {
            Debug.Log("***** Returning as canclickplay is false");
            return;
        }

        //also check if player has not purchased unlimited life pack
        if (!meGameController.playerDaya.isUnlimitedLifePurchased && meGameController.playerDaya._supplies < meGameController.playerDaya._PerGameSupplyCost)
        {
            DisplayWarningMessage();
            return;
        }
        btnObj.interactable = false;
        PlaySUpllyEffect();

        Invoke("OnPrelevelSelectPlayButton", 0.5f);
    }

    void PlaySUpllyEffect()
    {
        supplyIcon.gameObject.SetActive(true);
        // Plays the non-looping "PlayAnim" on track 0 of the Spine skeleton.
        supplyIcon.AnimationState.SetAnimation(0, "PlayAnim", false);
    }

    /// <summary>
    /// Runs half a second after a valid play press. It re-enables the button, takes the per-game
    /// supply cost unless the unlimited pack is owned, switches to in-game audio, hides the screen
    /// and then picks a tutorial start or a normal start.
    /// </summary>
    public void OnPrelevelSelectPlayButton()
    {
        levelsPlayedInCurrentSession++;
        playButton.interactable = true;

        if (!meGameController.playerDaya.isUnlimitedLifePurchased)
        {
            meGameController.UpdateCurrencyAndUI(0, 0, -(meGameController.playerDaya._PerGameSupplyCost), 0);
        }
        meGameController.UpdateUI();

        meSectionGeomatry.geomatry.kitchenController.UpdateProcessIdsActive();

        UIRoot.root.StopMenuMusic();
		UIRoot.root.PlayOneShot (meAudioController.Instance.inGameBackgroundMusicStart);
		meAudioController.Instance.TrackInGameSlow ();
        meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiButtonTapAlt, false);

        // HideRoot cancels all pending Invokes, so it must run before the StartTutorialProcess and
        // ChangeStateToInGame invokes below are scheduled.
        HideRoot();
        UIRoot.root.popups.gameInfo.SetStartInfo();
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        
        // Each tutorial branch returns early, so that path skips daily tasks, analytics and the
        // play-count increment. Starting the level is left to StartTutorialProcess.
        if (IsNewItemTutorialAhead())
        {
            Invoke("StartTutorialProcess", 0.1f);

            isTutorialLevel = true;
            return;
        }

        if(meGameController.CurrentCusine == EnumCusine.Northen)
        {
            if(meGameController.CuisineInfo.currentLevel == meLevelController.instance.tapAndHoldTutorialLevel && meGameController.playerDaya.isTapAndHoldTuorialfinished == false)
            {
                Invoke("StartTutorialProcess", 0.1f);

                isTutorialLevel = true;
                return;
            }
            AssignTask.instance.checkDailyTask(DailyTaskName.playNorthan, 1);
        }
        if(meGameController.CurrentCusine == EnumCusine.Southern)
        {
            AssignTask.instance.checkDailyTask(DailyTaskName.playSouthern, 1);
        }
        if(meGameController.CurrentCusine == EnumCusine.Coastal)
        {
            // Coastal levels 8 and 9 start the salad and rice tutorials until their finished flags
            // are set.
            if (meGameController.CuisineInfo.currentLevel == 8 && meGameController.CuisineInfo.isSaladTutorialFinished == false)
            {
                Invoke("StartTutorialProcess", 0.1f);

                isTutorialLevel = true;
                return;
            }
            if (meGameController.CuisineInfo.currentLevel == 9 && meGameController.CuisineInfo.isRiceTutorialFinished == false)
            {
                Invoke("StartTutorialProcess", 0.1f);

                isTutorialLevel = true;
                return;
            }
            AssignTask.instance.checkDailyTask(DailyTaskName.playCoastal, 1);
        }

        isTutorialLevel = false;
        StartLevelAfterTutorial();
       
        meGameController.controller.pluginManager.analytics.setLevelStart(((int)meGameController.CurrentCusine).ToString(), LevelConfigure.getInstance.currentLevel.levelNumber.ToString(), string.Empty, mePowerUpController.getInstance.isPowerUpActivated ? "Yes" : "No");
        meGameController.controller.pluginManager.analytics.setmarketUpgradeRemaining(((int)meGameController.CurrentCusine).ToString(), LevelConfigure.getInstance.currentLevel.levelNumber.ToString());
        // A replay event is sent only when the level was played before; the count is increased
        // afterwards, so the event reports plays before this one.
        if (lvlData.timesLevelPlayed != 0)
        {
            meGameController.controller.pluginManager.analytics.setLevelReplay(((int)meGameController.CurrentCusine).ToString(), lvlData.levelNumber + string.Empty,
                lvlData.levelStars + string.Empty, lvlData.timesLevelPlayed + string.Empty);
        }
		meGameController.controller.pluginManager.analytics.setScreenEvent (Screens.Gameplay_Screen);
       
        lvlData.timesLevelPlayed++;


    }

    /// <summary>
    /// Handles quitting from pause. It restores normal time scale, sets the End state and rebuilds
    /// navigation as world map then level select. It also clears the run's power-up and coins,
    /// raises the force-quit event if it has listeners, and reports how far the level got.
    /// </summary>
    public void ShowLevelFailfromPauseQuit()
    {
        isGameQuitFromMiddle = true;
        TutorialController.Instance.ReactivateTrashObjects();
        Time.timeScale = 1.0f;
        meGameController.ChangeState(meGameController.GameState.End);
        UIRoot.root.backGround.SetActive(true);
        UIRoot.root.AddNavigations(UIRoot.root.worldMap.gameObject);
        UIRoot.root.AddNavigations(UIRoot.root.levelSelect.gameObject);
        UIRoot.root.levelSelect.Show();
        mePowerUpController.getInstance.ResetPowerupOnGameQuit();
        MeCoinCounter.resetCoins();

        if (Events.onGameForceQuit != null)
        {
            Events.onGameForceQuit();
        }

        string customersServed = meCustomerGenerator.CGenerator.getTotalNumberOfCustomerServed().ToString();
        string customersCouldBeTaken = meCustomerGenerator.CGenerator.getTotalNumberOfCustomerApperd().ToString();
        string burnedCount = meGameController.controller.pluginManager.analytics.getItemBurenCount().ToString();
        string progress = meGameController.controller.pluginManager.analytics.getLevelDuration();
        meGameController.controller.pluginManager.analytics.setLevelQuit(((int)meGameController.CurrentCusine).ToString(), LevelConfigure.getInstance.currentLevel.levelNumber.ToString(), customersCouldBeTaken, customersServed, burnedCount, progress);


        meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Game_Quit_Screen);
    }



    public void StartTutorialProcess()
    {
        meGameController.controller.StartTutorialSetup();
    }

    /// <summary>
    /// True when the controller reports an item unlock and this level's number is not yet in the
    /// finished-tutorial list.
    /// </summary>
    public bool IsNewItemTutorialAhead()
    {
        return (meGameController.controller.isItemUnlocking() &&
            !meGameController.CuisineInfo.listLevelTutorialsFinished.Contains(LevelConfigure.getInstance.currentLevel.levelNumber));
    }

    /// <summary>
    /// Adds the level to the finished-tutorial list without duplicates, so IsNewItemTutorialAhead
    /// is false next time, then enters InGame after 0.1 s.
    /// </summary>
    public void StartLevelAfterTutorial()
    {
        if (!meGameController.CuisineInfo.listLevelTutorialsFinished.Contains(LevelConfigure.getInstance.currentLevel.levelNumber))
        {
            meGameController.CuisineInfo.listLevelTutorialsFinished.Add(LevelConfigure.getInstance.currentLevel.levelNumber);
        }

        Invoke("ChangeStateToInGame", 0.1f);
    }

    public void ChangeStateToInGame()
    {
        meGameController.ChangeState(meGameController.GameState.InGame);
    }

    /// <summary>
    /// The button stays disabled while the ad runs; the result comes back by name to
    /// VideoAdCallBack on this screen's object.
    /// </summary>
    public void OnVideoAdRequested()
    {
        videoAdsButton.GetComponent<Button>().interactable = false;
        meGameController.controller.pluginManager.videoAd.ShowRewardedAd(UIRoot.root.preLevelSelect.gameObject, "VideoAdCallBack", UIVideoRewardType.POWERUP);
    }

    //Coins powerup purchasing method 
    const int coinsRequired = 500;
    /// <summary>
    /// With 499 coins the shop warning appears. With 500 coins the 500 are spent, the level is
    /// recorded, the coin button is hidden and the power-up loads.
    /// </summary>
    public void OnPurchasePowerup()
    {
        if (hasEnoughCurrencyToUpgrade())
        {
            meGameController.UseCurrency(coinsRequired, 0, 0, 0);
            meGameController.CuisineInfo.lvlswithPowerUps.Add(LevelConfigure.getInstance.currentLevel.levelNumber);
            spendCoinsButton.SetActive(false);
            powerBlock.PowerUpLoaded();
        }
        else
        {
            DisplayWarningMessageForCoins();
        }
    }

    bool hasEnoughCurrencyToUpgrade()
    {
        return (meGameController.playerDaya._coins >= coinsRequired);
    }


    
    /// <summary>
    /// Any status other than ADD_FINISHED re-enables the video button if it is still shown, so the
    /// player can try again.
    /// </summary>
    public void VideoAdCallBack(meVideoAdcontroller.videoAdStatus status)
    {
        if (status == meVideoAdcontroller.videoAdStatus.ADD_FINISHED)
        {
            SuccessVideoAdPlay();
        }
        else
        {
            if (videoAdsButton.activeSelf)
            {
                videoAdsButton.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Counts the watched ad, records the level and loads the power-up, then reports the power-up's
    /// displayed name to analytics.
    /// </summary>
    public void SuccessVideoAdPlay()
    {
        meGameController.CuisineInfo.adsWatchedForPowerups++;
        meGameController.CuisineInfo.lvlswithPowerUps.Add(LevelConfigure.getInstance.currentLevel.levelNumber);
        powerBlock.PowerUpLoaded();
        meGameController.controller.pluginManager.analytics.setPowerupAdWatched(powerBlock.txname.text, ((int)meGameController.CurrentCusine).ToString(), LevelConfigure.getInstance.currentLevel.levelNumber.ToString());

    }
    #region UI Wrappers
    /// <summary>
    /// Exactly one of the power-up panel and the objective panel is visible at a time.
    /// </summary>
    public void EnableObjective(bool isPowerup)
    {
        powerUpObject.SetActive(isPowerup);
        levelObjective.SetActive(!isPowerup);
    }
    #endregion
}
