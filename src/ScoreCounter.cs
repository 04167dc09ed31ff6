/*
 * Counts a Text label up as "X n" toward a target with SmoothDamp, ticking a sound while it runs.
 * When the value gets within 1 of the target, Counter tells the result screen to start its next
 * counter, and Update writes the final number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreCounter : MonoBehaviour {

	public float speed = 5f;
	Text thisText;
	GameObject obj;
	bool isUpdateCounter = false;
	bool finishedCounter = false;
	float min, refVelocity = 0;
	int score = 0;
	int startFrom = 0;

	void Start () {
		thisText = GetComponent<Text>();

	}

  public void Reset()
    {
        score = 0;
        startFrom = 0;
        min = 0;
    }
	void Update () {

		if (isUpdateCounter) {
		  if(!Counter()) {
				startFrom = score;
				isUpdateCounter = false;			
				min = 0f;
				thisText.text = "X "+startFrom;
			}
		}

	}
	public bool Counter()
	{
		bool isUpdating = true;
		// The smooth time is speed times the frame time, so it depends on the frame rate.
		min = Mathf.SmoothDamp (min, score, ref refVelocity, speed * Time.deltaTime);		
		if (score - min > 1.0f) {
			startFrom=(int)min;
			isUpdating = true;
			thisText.text = "X "+startFrom;
		} else {
			UIRoot.root.resultScreen.StartNextCounter();
			isUpdating = false;
		}
		return isUpdating;
	}

    public void StartCounter(float totalScore)
    {
        startFrom = 0;
        min = 0f;
        score= (int)totalScore;
        isUpdateCounter = true;
        StartCoroutine("startCounterAudio", (int) totalScore);
    }
    public void AddCounter(float count)
    {        
        // Continues from the shown value; for example, showing 50 and adding 30 counts from 50 to
        // 80.
        score= (int)count + startFrom;
        min = startFrom;
        isUpdateCounter = true;
        StartCoroutine("startCounterAudio", (int) count);
    }
    public void StopCounter()
    {
        StopCoroutine("startCounterAudio");
    }
    public int getScore()
    {
        // The shown value, which equals the target only after counting finishes.
        return startFrom;
    }
    System.Collections.IEnumerator startCounterAudio(int total)
    {
        // At most 10 ticks, 0.08 seconds apart; totals under 5 get one tick per point.
        if (total >= 5)
        {
            for (int i = 0; i < 10; i++)
            {
                meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiScoreCounter, false);
                yield return new WaitForSeconds(0.08f);
            }
        }
        else
        {
            for (int i = 0; i < total; i++)
            {
                meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiScoreCounter, false);
                yield return new WaitForSeconds(0.08f);
            }
        }
    }   


}
