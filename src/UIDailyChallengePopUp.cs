/*
 * Runs the three-slot daily challenge popup. A call to CheckForDailyChallange passes the level and
 * first-time checks in IsValidLevelForDC before Show opens the popup. Show clears the shared
 * isDcPopUp flag, plays the "In" animator trigger and plays the popup sound. showQuest fills one
 * slot from meDailyChallengeController.dailyData.currentList and picks its look from the task's
 * completed and claimed flags. OnClose plays "Out", then calls Hide 0.4 s later, which stops the
 * coin particles and refreshes the notification icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using meUI;

public class UIDailyChallengePopUp : UIMonoProperty
{
    #region PUBIC_VARIABLES
    /// <summary>
    /// Every slot array holds three entries, and index 0–2 matches the same index in currentList.
    /// </summary>
    public Image[] chestSlot = new Image[3];
    public Text[] chestText=new Text[3];
    public Text chestTimmer;
    public GameObject[] claimPress=new GameObject[3];
    public Text[] taskCompleteStatus = new Text[3];
    public Image[] taskFillImage = new Image[3];
    public static UIDailyChallengePopUp instance;
    public Image[] cardImage = new Image[3];
    public GameObject[] taskBar =new GameObject[3];
    public Text[] coinCount = new Text[3];
    public GameObject[] slot =new GameObject[3];
    public GameObject[] slotRoot = new GameObject[3];
    public GameObject[] coinParticle = new GameObject[3];
    public Image levelSelectionNotifi;
    public Image worldMapNotifi;
    #endregion

    #region PRIVATE_VARIABLES
    #endregion

    #region MONO_BEHAVIOUR

	private void Awake ()
	{
      
        // Hide reads coinParticle through this static reference, so Awake must run before any
        // popup is closed.
        instance = this;
	}

    public void Start()
    {
        showBar();
    }
    #endregion
    public bool CanShowDailyChallangePopup()
    {
        // Show clears this flag, so it stays true only until the popup is next shown.
        return dcOperationManager.instance.isDcPopUp;
    }

    public void CheckForDailyChallange()
    {
        if (!IsValidLevelForDC())
        {
            return;
        }
        Show();
    }

    public override void Show()
    {
        dcOperationManager.instance.isDcPopUp = false;
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn);
        base.Show();
        root.GetComponent<Animator>().SetTrigger("In");
    }

    public void Hide()
    {
        base.Hide();
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut);

        // A delegate with no subscribers is null, so the check avoids a NullReferenceException.
        if (Events.onUpgradeDone != null)
        {
            Events.onUpgradeDone();
        }
        for (int i = 0; i < 3; i++)
        {
            instance.coinParticle[i].SetActive(false);
        }

        UIRoot.root.dailyChallange.RefreshNotificationIcon();

    }

    public void OnClose()
    {
        Debug.Log("OnClose");
        root.GetComponent<Animator>().SetTrigger("Out");
        // Invoke looks up the method by name, so renaming Hide makes the delayed close fail
        // without error. The 0.4 s delay gives the "Out" animation time to play.
        Invoke("Hide", 0.4f);
    }

    private bool IsValidLevelForDC()
    {
        // && short-circuits, so isFirstTimeUser runs, and sets its pref, only once the max level
        // is at least 6. This branch succeeds at most once per saved pref.
        if (meGameController.controller.iMaxLevelSuccessPlayed() >= 6 && isFirstTimeUser())
        {
            Debug.Log("---------------------- Show first time DCPopUp");
            return true; 
        }
        if (!dcOperationManager.instance.isDcPopUp)
            return false;

        
        // Northern cuisine blocks a max level of exactly 10 or below 6. For example, 5 and 10 give
        // false and 7 gives true. Other cuisines skip this test.
        if (meGameController.CurrentCusine == EnumCusine.Northen)
        {
            if (meGameController.controller.iMaxLevelSuccessPlayed() == 10 || meGameController.controller.iMaxLevelSuccessPlayed() < 6)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The loop waits one second each pass and never exits itself. It ends only when its GameObject
    /// is disabled or destroyed.
    /// </summary>
    IEnumerator checkDailyChallengeTimmer(int slotNum)
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
        }
    }

    private bool isFirstTimeUser()
    {
        Debug.Log("check prefab vlaue:--------------------- " + PlayerPrefs.GetInt("firstTime"));
        // GetInt returns 0 for a missing key, so a fresh install counts as first time.
        if (PlayerPrefs.GetInt("firstTime") == 0 && meGameController.controller.iMaxLevelSuccessPlayed() >= 6)
        {
            Debug.Log("isFirst time user");
            // Writing 1 here makes later calls return false.
            PlayerPrefs.SetInt("firstTime", 1);
            return true;
        }
        return false;
    }

    public UIDailyChallengePopUp dailyPopUp()
    {
        return this;
    }

    public void ShowDailyChallengePopUp()
    {
        Show();
        // canShowPop is cleared only after Show has run.
        dcOperationManager.instance.canShowPop = false;
    }

    public void ShowDailyChallegeTimeBased()
    {
        Show();
    }

    /// <summary>
    /// slotNum must be 0–2. Sprites load from Resources under "Task/" using the task's name and
    /// taskType.
    /// </summary>
    public void showQuest(int slotNum)
    {
        chestText[slotNum].text = meDailyChallengeController.dailyData.currentList[slotNum].description.ToString();
        slot[slotNum].SetActive(true);
        slotRoot[slotNum].GetComponent<Animator>().SetTrigger("In");
        chestSlot[slotNum].GetComponent<Image>().sprite = Resources.Load<Sprite>("Task/"+meDailyChallengeController.dailyData.currentList[slotNum].name);
        cardImage[slotNum].GetComponent<Image>().sprite = Resources.Load<Sprite>("Task/" + meDailyChallengeController.dailyData.currentList[slotNum].taskType);
        coinCount[slotNum].text = meDailyChallengeController.dailyData.currentList[slotNum].rewardCoinCount.ToString();

        // Completed and claimed hides the slot. Neither flag set shows the progress bar. Completed
        // but unclaimed shows the claim button. Claimed but incomplete matches no branch and keeps
        // the text set above.
        if (meDailyChallengeController.dailyData.currentList[slotNum].isTaskCompleted == true && meDailyChallengeController.dailyData.currentList[slotNum].isTaskClaimed == true)
        {

            chestText[slotNum].text = "WAIT FOR NEXT TASKS";
            slot[slotNum].SetActive(false);
            coinCount[slotNum].text = string.Empty;
            taskCompleteStatus[slotNum].text = string.Empty;
            claimPress[slotNum].SetActive(false);
            StartCoroutine(checkDailyChallengeTimmer(slotNum));
            taskBar[slotNum].SetActive(false);
        }
        else if (meDailyChallengeController.dailyData.currentList[slotNum].isTaskCompleted == false && meDailyChallengeController.dailyData.currentList[slotNum].isTaskClaimed == false)
        {
            // Progress is read from the pref key taskName_id. For example, 3 of a taskQuantity of
            // 10 gives a fill of 0.3, and a missing key gives 0.
            taskFillImage[slotNum].fillAmount = (float)PlayerPrefs.GetInt
                (meDailyChallengeController.dailyData.currentList[slotNum].taskName 
                + "_" 
                + meDailyChallengeController.dailyData.currentList[slotNum].id) 
                / (float)meDailyChallengeController.dailyData.currentList[slotNum].taskQuantity;
            claimPress[slotNum].SetActive(false);
            taskBar[slotNum].SetActive(true);
        }
        else if (meDailyChallengeController.dailyData.currentList[slotNum].isTaskCompleted == true && meDailyChallengeController.dailyData.currentList[slotNum].isTaskClaimed == false)
        {
            claimPress[slotNum].SetActive(true);
            taskBar[slotNum].SetActive(false);
        }

    }

    /// <summary>
    /// Only "worldMap" and "levelSelection" open the popup. Any other string does nothing.
    /// </summary>
    public void OnDailyChallengeClick(string uiName)
    {
        if (uiName == "worldMap")
        {
            UIRoot.root.popups.dailyPopUp.Show();
        }
        else if (uiName == "levelSelection")
        {
            UIRoot.root.popups.dailyPopUp.Show();
        }
    }

    public void showBar()
    {

    }
}
