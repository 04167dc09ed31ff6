/*
 * Owns the world-map and in-game HUD panels and runs the coroutines defined on IngameHud. It
 * starts the level countdown (guarded by isRoutineStarted, which startCountDown clears when it
 * exits), the head-start countdown and a single star-progress easer. On the onGameOver event it
 * resets the timer look, progress bar, head start and pause button. On the world map it blocks
 * Play for one second after a shop opens and plays feedback animations on the coin and supply
 * icons.
 */
using UnityEngine;

public class UIHUD : MonoBehaviour
{
    public WorldMapHud worldHud;
    public IngameHud ingameHud;

    public Coroutine progressCoroutine;
    Coroutine countDownCoroutine;

    public bool isRoutineStarted = false;

    public float itotalTimeforLvl;

    bool canClickPlay = true;


    void OnDisable()
    {
        Events.onGameOver -= OnGameOver;
    }

    /// <summary>
    /// Subscribes while enabled and unsubscribes on disable, so a disabled HUD does not react to
    /// game over.
    /// </summary>
    void OnEnable()
    {
        Events.onGameOver += OnGameOver;
    }

    void OnGameOver()
    {
        ingameHud.setTimerColorRed(false);
        ingameHud.starProgressBar.value = 0f;
        // Stopping and nulling progressCoroutine lets StartSmoothProgress start a fresh one next
        // level.
        if (progressCoroutine != null)
        {
            StopCoroutine(progressCoroutine);
        }
        progressCoroutine = null;
        StopHeadStart();
		UIRoot.root.hud.InteractPauseButton(true);
	}

    #region Ingame Hud
    public void onPauseButtonClicked()
    {
        // Returns only when the state is not InGame and more than 1 second remains. In InGame, or
        // with 1 second or less left in any state, the pause menu opens.
        if (meGameController.controller.gameState != meGameController.GameState.InGame && ingameHud.time > 1f)
            return;

        UIRoot.root.popups.pausemenu.Show();
        meGameController.ChangeState(meGameController.GameState.Pause);
    }

	public void InteractPauseButton(bool value)
	{
		ingameHud.pauseButton.GetComponent<UnityEngine.UI.Button>().interactable = value;
	}

    /// <summary>
    /// Sets the time and resets the limit but leaves itotalTimeforLvl and firstTrackOver untouched.
    /// If a countdown is already running, it just keeps counting from the new time.
    /// </summary>
    public void startTimer(int minutes, int seconds)
    {
        ingameHud.time = (minutes * 60) + seconds;
        ingameHud.setProgressTimerLimit();

        if (!isRoutineStarted)
        {
            countDownCoroutine = StartCoroutine(ingameHud.startCountDown());
            isRoutineStarted = true;
        }
    }

    /// <summary>
    /// Stops any countdown this HUD started and starts a new one, so exactly one is running
    /// afterwards. startCountDown resets totaltime and the time-over latch but keeps time.
    /// </summary>
    public void ResumeTimer()
    {
        if (countDownCoroutine != null)
            StopCoroutine(countDownCoroutine);
        countDownCoroutine = StartCoroutine(ingameHud.startCountDown());
        isRoutineStarted = true;
    }

    /// <summary>
    /// Only the first start records itotalTimeforLvl and resets firstTrackOver; a call while the
    /// routine is running just replaces the remaining time.
    /// </summary>
    public void startTimer(float totalTimeInSeconds)
    {

        ingameHud.setProgressTimerLimit();

        ingameHud.time = totalTimeInSeconds;
        if (!isRoutineStarted)
        {
            ingameHud.firstTrackOver = false;
            itotalTimeforLvl = totalTimeInSeconds;

            countDownCoroutine = StartCoroutine(ingameHud.startCountDown());
            isRoutineStarted = true;
        }
    }

    /// <summary>
    /// The head-start coroutine is not stored. It ends when its own time runs out, or when
    /// StopHeadStart sets time_headStart to zero, which sends the next frame down the finish
    /// branch.
    /// </summary>
    public void StartHeadStart()
    {
        ingameHud.headStartPanel.SetActive(true);
        StartCoroutine(ingameHud.startCountDown_HeadStart());
    }

    public void StopHeadStart()
    {
        mePowerUpController.getInstance.isHeadStart = false;
        ingameHud.headStartPanel.SetActive(false);
        ingameHud.headStartGreenEffect.SetActive(false);
        ingameHud.time_headStart = 0f;
        StopCoroutine(ingameHud.startCountDown_HeadStart());
    }

    /// <summary>
    /// Starts at most one easing coroutine; later calls only change the target through
    /// SetStarProgress.
    /// </summary>
    public void StartSmoothProgress()
    {
        if( progressCoroutine == null)
            progressCoroutine = StartCoroutine(ingameHud.SmoothProgress());
    }

    #endregion

    #region World Hud
    /// <summary>
    /// Blocks Play for 1 second while the coin shop opens; EnablePlayButton allows it again.
    /// </summary>
    public void OnCoinButton()
    {
        canClickPlay = false;
        Invoke("EnablePlayButton", 1);
        UIRoot.root.shop.CoinShop().ShowCoinShop();
    }

    public void OnSupplyClick()
    {
        canClickPlay = false;
        Invoke("EnablePlayButton", 1);
        UIRoot.root.shop.CoinShop().ShowSupplyShop();
    }

    void EnablePlayButton()
    {
        canClickPlay = true;
    }

    public bool CanClickPlay()
    {
        return canClickPlay;
    }

    /// <summary>
    /// Index 1 animates the coin icon and index 3 the supply icon; 2, 4 and any other value do
    /// nothing.
    /// </summary>
    public void PlayFeedback( int index)
    {
        switch (index)
        {
            case 1:  
                CoinFeedback();
                break;
            case 2: 
                break;
            case 3:
                SupplyFeedback();
                break;
            case 4:
                
                break;
        }
    }

    void CoinFeedback()
    {
        worldHud.PlayAnimation(worldHud.coinRoot);
    }

    void SupplyFeedback()
    {
        worldHud.PlayAnimation(worldHud.supplyRoot);
    }

    /// <summary>
    /// Delays the in-game coin icon animation by 0.2 s.
    /// </summary>
    public void PlayInGameFeedback()
    {
        Invoke("IngameCoinFeedback", 0.2f);
    }
    void IngameCoinFeedback( )
    {
        ingameHud.PlayAnimation(ingameHud.coinIcon);
    }
    #endregion
}
