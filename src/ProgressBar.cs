/*
 * Drives a filled Image as a timer: StartCooking runs a cook phase then a burn phase, and
 * StartProgress runs a single fill that hides the bar's parent when done. While the game is
 * paused, each loop pushes its deadline back by adding the frame time. Progress is started by name
 * so that Stop and StopProgress can end it. The single fills end when Stop deactivates the parent
 * object, which halts its coroutines.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {

    public float fillTime = 10f;
    public float burningtime = 5f;
    public Image spriteImage;
    bool cooked = false;

    public delegate void DrinkDone();
    public static event DrinkDone onDrinkDone;
    bool startDrinkProcessOnce = false;
    public bool noBurnTutorial = false;


    public bool isSoupStation = false;

    public void SetNoBurnTutorial()
    {
        noBurnTutorial = true;
    }

    public void StartCooking(float cTime, float bTime)
    {
        // Resets the tutorial flag, so SetNoBurnTutorial must be called after this to take effect.
        noBurnTutorial = false;
        this.fillTime = cTime;
        this.burningtime = bTime;
        this.cooked = false;
        StartCoroutine("Progress");
    }

	public void StartProgress(float cTime, bool isDrink){
             
		fillTime = cTime;
        if (isDrink)
        {

            StartCoroutine(OneProgress( (int callBack) => {
                if (callBack == 1)
                {
                    // Needs at least one onDrinkDone subscriber; with none the event is null and
                    // this throws.
                    onDrinkDone();
                }
            }));
        }
        else
        {
            StartCoroutine(OneProgress());
        }
	}
    
    public void Stop()
    {
        this.gameObject.transform.parent.gameObject.SetActive(false);
        StopCoroutine("Progress");
    }

    public void StopProgress()
    {
        spriteImage.color = Color.green;
        spriteImage.fillAmount = 1;
        StopCoroutine("Progress");
    }
    
    System.Collections.IEnumerator Progress()
    {
        spriteImage.color = Color.green;
        float curreentTime = Time.time;
        // The rate is fixed from the starting fillTime; for example 10 seconds gives 0.1 per
        // second, so the fill is 0.5 after 5 unpaused seconds.
        float rate = 1.0f / fillTime;
        float i = 0.0f;
        float burnRate = 1.0f / burningtime;
        float j = 0.0f;

        while (true)
        {
            // Once the cook deadline passes, this branch is taken every frame, so the pause branch
            // below it no longer runs.
            if ((curreentTime + fillTime) <= Time.time)
            {
                spriteImage.color = Color.red;
                cooked = true;
            }
            else if(meGameController.controller.gameState == meGameController.GameState.Pause)
            {
                fillTime = fillTime + Time.deltaTime;
            }
            else
            {
                i += Time.deltaTime * rate;
                spriteImage.fillAmount = i;
            }

            if (cooked)
            {
                // With the no-burn power-up the bar stops at full green instead of burning; soup
                // stations hide it instead.
                if(mePowerUpController.getInstance.isNoBurn)
                {
                    if(isSoupStation)
                    {
                        Stop();
                    }
                    else
                    {
						StopProgress();
                    }
                }

                else if ((curreentTime + fillTime + burningtime) <= Time.time && !noBurnTutorial)
                {
                    // Cook plus burn time has passed outside the tutorial; hiding the parent also
                    // ends this coroutine.
                    this.gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
					if(meGameController.controller.gameState==meGameController.GameState.Pause){
						burningtime = burningtime + Time.deltaTime;
						// Both durations grow, so each paused frame moves the final deadline by
						// twice the frame time.
						fillTime = fillTime + Time.deltaTime;
					}else{
						j += Time.deltaTime * burnRate;
						spriteImage.fillAmount = j;
					}
                    if(noBurnTutorial)
                    {
                        // In the tutorial the burn rate shrinks by 1/150 each frame and the fill
                        // is held at 0.8, and the deadline check above is skipped, so it never
                        // fully burns.
                        burnRate -= (burnRate / 150);
                        if (spriteImage.fillAmount > 0.8)
                        {
                            spriteImage.fillAmount = 0.8f;
                        }
                    }
                }
            }
            yield return null;
        }

    }

	System.Collections.IEnumerator OneProgress(){
		spriteImage.color = Color.green;
		float curreentTime = Time.time;
		float rate = 1.0f / fillTime;
		float i = 0.0f;
		
		while (true){
			if ((curreentTime + fillTime) <= Time.time)
			{
				Stop();
			}
            else if(meGameController.controller.gameState == meGameController.GameState.Pause)
            {
                fillTime = fillTime + Time.deltaTime;
            }
			else
			{
				i += Time.deltaTime * rate;
				spriteImage.fillAmount = i;
			}
			 yield return null;
		}
		
	}

    System.Collections.IEnumerator OneProgress(Action<int> callBack)
    {
        spriteImage.color = Color.green;
        float curreentTime = Time.time;
        float rate = 1.0f / fillTime;
        float i = 0.0f;

        while (true)
        {
            if ((curreentTime + fillTime) <= Time.time)
            {
                // Fires once, because Stop then deactivates the parent and the coroutine does not
                // resume.
                callBack(1);
                Stop();
            }
            else if (meGameController.controller.gameState == meGameController.GameState.Pause)
            {
                fillTime = fillTime + Time.deltaTime;
            }
            else
            {
                i += Time.deltaTime * rate;
                spriteImage.fillAmount = i;
            }
            yield return null;
        }

    }

}
