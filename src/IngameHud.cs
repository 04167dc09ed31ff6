/*
 * Drives the in-game HUD. A per-frame countdown formats the remaining level time as MM:SS, turns
 * on the red rush-hour look in the last 30 seconds and reports time over once. A separate
 * head-start countdown, the star icons and a star progress bar eased toward a target make up the
 * rest. The coroutines are started by the UIHUD reached through UIRoot.root.hud, which also holds
 * isRoutineStarted and itotalTimeforLvl; startCountDown clears isRoutineStarted when it exits, so
 * a later startTimer can launch it again. Both countdowns write the shared minutes and seconds
 * fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using meUI;

[System.Serializable]
public class IngameHud : UIProperty
{
    public GameObject[] customerReferencePoint;
    public GameObject coinIcon;
    public GameObject[] starsFill;

    public GameObject pauseButton;

    public GameObject rushHourEffect;

    public GameObject headStartPanel;
    public Text headSrartTimerText;
    public GameObject headStartGreenEffect;

    public Text timerText;
    public Text customerCount;
    public GameObject timerBase;
    public Slider starProgressBar;

    public GameObject timerRoot;

    public bool bpauseTimer;

    /// <summary>
    /// Remaining level time in seconds; UIHUD.startTimer sets it and startCountDown lowers it on
    /// each InGame frame.
    /// </summary>
    public float time;
    int minutes;
    int seconds;

    /// <summary>
    /// Copy of time taken in setProgressTimerLimit.
    /// </summary>
    float totaltime;

    /// <summary>
    /// Latches once time runs out, so ReportTimeOver is sent only once per countdown;
    /// setProgressTimerLimit resets it.
    /// </summary>
    bool timerOnce = false;
    public bool isTimerPaused;

    /// <summary>
    /// Set on the first frame with 30 seconds or less left, so UpdateRush starts the rush music
    /// once rather than on every frame.
    /// </summary>
    bool isTimerWentToRed;
    bool isTimerAfterFirst;

    public bool firstTrackOver = false;
    
    /// <summary>
    /// Remaining head-start seconds, seeded from the controller's PowerUpHeadStartTime;
    /// UIHUD.StopHeadStart sets it to zero.
    /// </summary>
    public float time_headStart;
    public float progressSpeed = 1.5f;
    /// <summary>
    /// Fires the Play trigger on tRoot only if tRoot has an Animator and the HUD root is active.
    /// </summary>
    public void PlayAnimation(GameObject tRoot)
    {
        if (tRoot.GetComponent<Animator>() && root.activeSelf)
        {
            tRoot.GetComponent<Animator>().SetTrigger("Play");
        }
    }

    /// <summary>
    /// Shows the first count star fills out of three; for example, count 2 enables indices 0 and 1
    /// and hides 2. starsFill must hold at least three entries.
    /// </summary>
    public void SetStarsObtained(int count)
    {
        for (int i = 0; i < 3; i++)
        {
            starsFill[i].SetActive(i < count ? true : false);
        }
    }


    /// <summary>
    /// Resets the time-over latch, switches the red timer look on and stores the current time as
    /// totaltime. The red look is switched back off on the first InGame frame unless 30 seconds or
    /// less remain, because startCountDown sets the colour every frame.
    /// </summary>
    public void setProgressTimerLimit()
    {
        timerOnce = false;
        setTimerColorRed(true);
        totaltime = time;
    }

    public void UpdateRush()
    {
        meAudioController.Instance.StartInGameRush();
    }
    /// <summary>
    /// Loops once per frame until the game ends or the tutorial starts. It only counts down while
    /// the state is InGame and the trash tutorial is not running, so Pause and other states freeze
    /// the time without stopping the coroutine.
    /// </summary>
    public IEnumerator startCountDown()
    {
        setProgressTimerLimit();
        isTimerWentToRed = false;

        while (true)
        {
            // In End or None it shows 00:00, drops the red look and exits, clearing
            // isRoutineStarted so that UIHUD will start a fresh countdown.
            if( meGameController.controller.gameState == meGameController.GameState.End 
                || meGameController.controller.gameState == meGameController.GameState.None)
            {
                timerText.text = "00:00";
                setTimerColorRed(false);
                UIRoot.root.hud.isRoutineStarted = false;
                yield break;
            }

            // The in-game tutorial also ends the routine, but the timer text is left as it was.
            if( meGameController.controller.gameState == meGameController.GameState.TutorialIngame)
            {                
                setTimerColorRed(false);
                UIRoot.root.hud.isRoutineStarted = false;
                yield break;
            }

            if (!UIRoot.root.tutorial.isTrashTutorial && meGameController.controller.gameState == meGameController.GameState.InGame)
            {
                // Counting goes on while at least 0.01 seconds remain, so the last frame can leave
                // time slightly below zero.
                if (time >= 0.01)
                {                    
                    time -= Time.deltaTime;

                    // The cast truncates first; for example, time 95.7 gives 95, so minutes 1 and
                    // seconds 35. The timer turns red at 30.99 seconds, which shows as 00:30.
                    minutes = (int)time / 60;
                    seconds = (int)time % 60;

                    setTimerColorRed(minutes == 0 && seconds <= 30);
                    if( minutes == 0 
                        && seconds <= 30
                        && !isTimerWentToRed)
                    {
                        UpdateRush();
                        isTimerWentToRed = true;
                    }                    
                    timerText.text = minutes.ToString("D2") + ":" + seconds.ToString("D2");
                }
                else
                {
                    // Once time is up, the text is forced to 00:00 and the controller is told
                    // once. Later frames do nothing until setProgressTimerLimit resets timerOnce.
                    if (!timerOnce)
                    {
                        timerText.text = "00:00";
                        setTimerColorRed(false);
                        meGameController.controller.ReportTimeOver();
                        timerOnce = true;
                        isTimerWentToRed = false;
                    }
                }
            }
            yield return null;
        }
    }    

    /// <summary>
    /// Starts the middle music track once, when time plus SlowTrackSeconds falls below the level
    /// total. For example, with a total of 180 and SlowTrackSeconds of 60, a time of 119 triggers
    /// it. The parameter hides the time field, and UIHUD.startTimer(float) resets firstTrackOver.
    /// </summary>
    public void isFirstTrackOver( float time)
    {
        if( !firstTrackOver
            && time + meAudioController.Instance.SlowTrackSeconds < UIRoot.root.hud.itotalTimeforLvl)
        {
            firstTrackOver = true;
            meAudioController.Instance.StartInGameMiddle();
        }
            
    }

    public void SetCustomerCount(int count)
    {
        customerCount.text = "" + count;
    }

    /// <summary>
    /// Shows the customer count and a whole-second total as MM:SS before play; for example, 125
    /// gives 02:05.
    /// </summary>
    public void SetBeforeLevelStart( int customerC, int totalTime)
    {
        customerCount.text = "" + customerC;
        timerText.text = "" + (totalTime / 60).ToString("D2") + ":" + (totalTime % 60).ToString("D2");
    }

    float progressValue;
    /// <summary>
    /// Caps the target at 1 (values below 0 pass through unchanged), stores it and makes sure the
    /// easing coroutine is running.
    /// </summary>
    public void SetStarProgress( float value)
    {
        if (value > 1)
            value = 1;    
  
        progressValue = value;
        UIRoot.root.hud.StartSmoothProgress();
    }

    float refVel;

    /// <summary>
    /// Never ends on its own. Each frame it moves the slider by progressSpeed times deltaTime of
    /// the remaining gap, so it closes in on the target with no fixed duration. UIHUD stops it on
    /// game over.
    /// </summary>
    public IEnumerator SmoothProgress()
    {
        while (true) 
        {
            starProgressBar.value = Mathf.Lerp(starProgressBar.value, progressValue, progressSpeed * Time.deltaTime);         
            yield return null;
        }
    }
    
    /// <summary>
    /// Called every frame by the countdown, so the state checks keep triggers from queuing up. When
    /// on, it plays the animation only from its Default state and shows the timer base and rush
    /// effect. When off, it stops the animation only while TimerAnim is playing and hides both.
    /// </summary>
    public void setTimerColorRed(bool iscolored)
    {
        if (iscolored)
        {
            if (timerRoot.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Default"))
                timerRoot.GetComponent<Animator>().SetTrigger("Play");
            timerBase.SetActive( true);
            rushHourEffect.SetActive(true);
        }
        else
        {
            if (timerRoot.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TimerAnim"))
                timerRoot.GetComponent<Animator>().SetTrigger("Stop");
            timerBase.SetActive( false);
            rushHourEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Counts the head-start time down every frame, whatever the game state. The green effect's
    /// Animator starts disabled and is enabled once seconds reach 5 or less. When less than 0.01
    /// remains, it hides the effect and the panel and ends.
    /// </summary>
    public IEnumerator startCountDown_HeadStart()
    {
        time_headStart = meGameController.controller.PowerUpHeadStartTime;
        headStartGreenEffect.SetActive(true);
        headStartGreenEffect.GetComponent<Animator>().enabled = false;

        while (true)
        {
            if (time_headStart >= 0.01)
            {
                time_headStart -= Time.deltaTime;

                // These writes reuse the minutes and seconds fields of the level countdown; each
                // loop recomputes them before use.
                minutes = (int)time_headStart / 60;
                seconds = (int)time_headStart % 60;

                if (minutes == 0 && seconds <= 5)
                {
                    headStartGreenEffect.GetComponent<Animator>().enabled = true;
                }

                headSrartTimerText.text = minutes.ToString("D2") + ":" + seconds.ToString("D2");
            }
            else
            {                
                headStartGreenEffect.SetActive(false);
                headStartPanel.SetActive(false);
                break;
            }
            yield return null;
        }
    }
}
