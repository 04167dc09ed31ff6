/*
 * Controls the daily challenge button and its notification badge. The badge turns on when any
 * current task is completed but not yet claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDailyChallange : MonoBehaviour {

    public GameObject dailyChallangePanel;
    public Text ButtonTimerText; // shows button timer
    public Image NotificationImage;
    public Button DailyChallangebutton;
    // Use this for initialization
	void Start () {
        
	}
	// Update is called once per frame
	void Update () {
	}
    public void Hide()
    {
		dailyChallangePanel.SetActive (false);
    }
    public void ShowDailyButton()
    {
        // The panel is shown only while a daily challenge is running. Otherwise the method stops
        // there and leaves the badge unchanged.
        if (dcOperationManager.instance.isDailyChallengeStart())
        {
            dailyChallangePanel.SetActive(true);
        }
        else
        {
            dailyChallangePanel.SetActive(false);
            return;
        }
        // This only ever turns the badge on. A badge that is already showing stays on even after
        // every reward has been claimed.
        if (NotificationImage.enabled == false)
        {
            for (int i = 0; i < meDailyChallengeController.dailyData.currentList.Count; i++)
            {
                if (meDailyChallengeController.dailyData.currentList[i].isTaskCompleted && !meDailyChallengeController.dailyData.currentList[i].isTaskClaimed)
                {
                    NotificationImage.enabled = true;
                    break;
                }
            }
        }
    }
    public void RefreshNotificationIcon()
    {
        // Unlike ShowDailyButton, this clears the badge first, so it also turns it off once
        // nothing is left to claim.
        NotificationImage.enabled = false;
        for (int i = 0; i < meDailyChallengeController.dailyData.currentList.Count; i++)
        {
            if (meDailyChallengeController.dailyData.currentList[i].isTaskCompleted && !meDailyChallengeController.dailyData.currentList[i].isTaskClaimed)
            {
                NotificationImage.enabled = true;
                break;
            }
        }
    }
    public void EnablenotificationIcon()
    {
        NotificationImage.enabled = true;
    }
}
