/*
 * Runs the daily challenge: it keeps task slots in the shared static
 * meDailyChallengeController.dailyData, refreshes them on a timer, and records progress that
 * arrives through AssignTask's static event. Once the challenge is unlocked, Update polls
 * IsChestReady every frame; when the wait measured from the sysString stamp has passed,
 * GenerateRandom moves tasks between the available, unavailable and current lists and redraws the
 * popup. Progress counts live in PlayerPrefs under the task name and id. ResetTask clears them
 * when a task enters a slot, and ClaimTask pays a completed slot's coins once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class dcOperationManager : MonoBehaviour
{

    public static dcOperationManager instance;

    /// <summary>
    /// how much time sholud we have to wait to get new Task Revived in Slot
    /// </summary>
    /// 

    //seconds
    public float taskToWait = 72f;

    DateTime currentDate;
    DateTime oldDate;
    /// <summary>
    /// Keeps the last parsed stamp, so an unparsable stored string makes IsChestReady reuse the
    /// previous value.
    /// </summary>
    long savedChestTime;
    /// <summary>
    /// Seconds between slot refreshes, measured from the stamp saved under sysString; IsChestReady
    /// needs the elapsed time to exceed it strictly.
    /// </summary>
    public double waitTime;

    /// <summary>
    /// Count which Slot(1 or 2 or 3) To Be coming in One Day
    /// </summary>
    int count;
    /// <summary>
    /// How percentage Control is Common and Rare We need to Generate Task
    /// </summary>
    public int PercentForCommon;
    /// <summary>
    /// GetRandomType treats both percentages as cumulative bounds: with 60 and 90, rolls 1 to 60
    /// give Common, 61 to 90 give Rare and the rest give Epic, so Rare only gets rolls above
    /// PercentForCommon.
    /// </summary>
    public int PercentForRare;

    [HideInInspector]
    public bool taskClaimed;

    
    [HideInInspector]
    public bool canShowPop;


    [HideInInspector]
    public string r;
    [HideInInspector]
    public float secondsLeft;
    [HideInInspector]
    public bool taskClaimNotfication;

    [HideInInspector]
    public bool isDcPopUp;
    double minuteRemaining;

    [HideInInspector]
    public int dcPopCheck;
    // Use this for initialization
    public void Awake()
    {
        instance = this;
    }

    void OnDisable()
    {
        AssignTask.onTaskCompleteCheck -= onTaskCompleteCheck;
    }
    void OnEnable()
    {
        // The event is static and outlives this component; pairing this line with the removal in
        // OnDisable stops a disabled or destroyed manager from receiving progress.
        AssignTask.onTaskCompleteCheck += onTaskCompleteCheck;

    }


    void Start()
    {

        // Both lists being empty means no task has been placed yet; clearing the stamp and
        // generating here fills the slots and, once the challenge is unlocked, saves a fresh
        // stamp.
        if (meDailyChallengeController.dailyData.unavaliableList.Count == 0 && meDailyChallengeController.dailyData.currentList.Count == 0)
        {
            PlayerPrefs.SetString("sysString", null);
            GenerateRandom();
        }
        updateDailyChallaneUI();

    }
    void checkButtonState()
    {
        Debug.Log("DailyChallenge Pop uP start");
    }
    /// <summary>
    /// Redraws every slot; ClaimTask calls this method by name through Invoke, so renaming it
    /// breaks that delayed call.
    /// </summary>
    void setSprite()
    {
        for (int i = 0; i < meDailyChallengeController.dailyData.currentList.Count; i++)
        {
            UIDailyChallengePopUp.instance.showQuest(i);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isDailyChallengeStart())
        {
            if (IsChestReady())
            {
                Debug.Log("First time is chest ready");
                GenerateRandom();
                updateDailyChallaneUI();
            }
        }
    }

    public bool IsChestReady()
    {
        double newSavedTime = 0;
        // The stamp is stored as the string form of DateTime.ToBinary; parsing it as a double and
        // truncating recovers the long that FromBinary needs.
        if (double.TryParse(PlayerPrefs.GetString("sysString"), out newSavedTime))
        {
            savedChestTime = (long)System.Math.Truncate(newSavedTime);
        }
        DateTime oldDate = System.DateTime.FromBinary(savedChestTime);
        currentDate = System.DateTime.Now;
        int YearDifference = currentDate.Year - oldDate.Year;
        int MonthDifferce = YearDifference * 12 + currentDate.Month - oldDate.Month;
        // This compares calendar dates only, so one second past midnight already counts as a later
        // day.
        int DayDifference = (currentDate.Date - oldDate.Date).Days;

        TimeSpan difference = currentDate.Subtract(oldDate);
        double seconds = difference.TotalSeconds;

        double secondsremaining = waitTime - seconds;

        string time = null;

        r = null;
        // Both strings come from the remaining seconds: for 3725 the hours part is 01, 125 seconds
        // remain after removing 3600, which gives minutes 02 and seconds 05, so r reads 01:02:05
        // and the button shows 01:02.
        time += ((int)secondsremaining / 3600).ToString("00") + ":";
        r += ((int)secondsremaining / 3600).ToString("00") + ":";
        secondsremaining = secondsremaining - (int)(secondsremaining / 3600) * 3600;
        time += ((int)secondsremaining / 60).ToString("00");
        r += ((int)secondsremaining / 60).ToString("00") + ":";

        r += (secondsremaining % 60).ToString("00");
        UIDailyChallengePopUp.instance.chestTimmer.text = r.ToString();
        UIRoot.root.dailyChallange.ButtonTimerText.text = time.ToString();


        // A clock set earlier than the saved stamp makes one of these differences negative, and
        // the method then returns false without saving.
        if (YearDifference >= 0)
        {

            if (MonthDifferce >= 0)
            {

                if (DayDifference >= 0)
                {
                    // Only an elapsed time strictly above waitTime saves a new stamp and returns
                    // true, which restarts the countdown from now; an exact tie falls through to
                    // false.
                    if (seconds < waitTime)
                    {
                        return false;
                    }
                    else if (seconds > waitTime)
                    {
                        saveChestTime();
                        return true;
                    }
                }


            }
        }
        return false;
    }

    void saveChestTime()
    {
        Debug.Log("Save chest time");
        PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
    }
	/// <summary>
	/// Generates the random.
	/// </summary>
    public void GenerateRandom()
    {
        
        if (isDailyChallengeStart())
        {


            if (meDailyChallengeController.dailyData.unavaliableList.Count == 0 && meDailyChallengeController.dailyData.currentList.Count == 0)
            {
                Debug.Log("First TIme user if part");

                // On the first generation, slots 0 to 2 are filled and the stamp is saved, so the
                // countdown starts from now.
                count = 3;
                for (int i = 0; i < count; i++)
                {
                    GenerateRandomTaskAndDoOperations(i);
                    UIDailyChallengePopUp.instance.showQuest(i);
                }
                saveChestTime();
                PrintMessage();
            }
            else
            {
                Debug.Log("Second Time user else  part");
                List<meTask> tempFirstSlotList = new List<meTask>();
                for (int i = 0; i < meDailyChallengeController.dailyData.unavaliableList.Count; i++)
                {

                    // A task returns to the pool once taskToWait seconds, 72 by default, have
                    // passed since chestNextValidTime was stamped when the task left a slot.
                    if ((DateTime.Now - meDailyChallengeController.dailyData.unavaliableList[i].chestNextValidTime).TotalSeconds >= taskToWait)
                    {
                        tempFirstSlotList.Add(meDailyChallengeController.dailyData.unavaliableList[i]);
                    }
                }
                // Moving happens in a separate pass because removing from unavaliableList while
                // indexing through it would skip entries.
                for (int i = 0; i < tempFirstSlotList.Count; i++)
                {
                    meDailyChallengeController.dailyData.unavaliableList.Remove(tempFirstSlotList[i]);
                    meDailyChallengeController.dailyData.avaliableList.Add(tempFirstSlotList[i]);
                }
                tempFirstSlotList.Clear();

                for (int i = 0; i < meDailyChallengeController.dailyData.currentList.Count; i++)
                {
                    // Only replaceable slots rotate; the old task is stamped with the current time
                    // and parked in unavaliableList, so it cannot be drawn again for taskToWait
                    // seconds.
                    if (CanReplaceTask(meDailyChallengeController.dailyData.currentList[i]))
                    {
                        Debug.Log("Chest Valid TIme---------------------"+meDailyChallengeController.dailyData.currentList[i].chestNextValidTime);
                        meDailyChallengeController.dailyData.currentList[i].chestNextValidTime = DateTime.Now;

                        meDailyChallengeController.dailyData.unavaliableList.Add(meDailyChallengeController.dailyData.currentList[i]);
                        GenerateRandomTaskAndDoOperations(i);
                    }
                    UIDailyChallengePopUp.instance.showQuest(i);
                }
                PrintMessage();

            }
        }

        UIRoot.root.dailyChallange.EnablenotificationIcon();
    }

    void GenerateRandomTaskAndDoOperations(int slotIndex)
    {
        // When no task qualifies, the slot keeps whatever it already held.
        meTask task = GetValidTask();
        if (task == null)
        {
            return;
        }
        // Resetting clears the flags and the saved progress key, so a task that is reused later
        // starts from zero.
        ResetTask(task);
        meDailyChallengeController.dailyData.avaliableList.Remove(task);

        if (meDailyChallengeController.dailyData.currentList == null)
        {
            meDailyChallengeController.dailyData.currentList = new List<meTask>();
        }
        // Existing slots are overwritten in place so that slot indexes stay tied to the UI arrays;
        // an index past the end is appended.
        if (slotIndex < meDailyChallengeController.dailyData.currentList.Count) {
            meDailyChallengeController.dailyData.currentList[slotIndex]=task;
        } else {
            meDailyChallengeController.dailyData.currentList.Add (task);
        }


    }

    void PrintMessage()
    {
    }


    void completeTaskRandomley()
    {
    }
    public void onTaskCompleteCheck(meTask task, int index, int quantity)
    {

        // Progress is keyed by task name and id, for example serveDadi_4, so every copy of that
        // task shares one key until ResetTask deletes it.
        if (!PlayerPrefs.HasKey(task.taskName + "_" + task.id))
        {
            
            PlayerPrefs.SetInt(task.taskName + "_" + task.id, 0);
        }
        int value = PlayerPrefs.GetInt(task.taskName + "_" + task.id);
        value += quantity;
        PlayerPrefs.SetInt(task.taskName + "_" + task.id, value);



        // The bar shows the fraction done: 3 of 5 gives 0.6.
        UIDailyChallengePopUp.instance.taskFillImage[index].fillAmount = (float)value / (float)task.taskQuantity;

        // Reaching the quantity marks the slot complete; the world map and level selection badges
        // turn on only while the reward is unclaimed.
        if (value >= task.taskQuantity)
        {
            meDailyChallengeController.dailyData.currentList[index].isTaskCompleted = true;
            isDcPopUp = true;
            if (!task.isTaskClaimed)
            {
                UIDailyChallengePopUp.instance.worldMapNotifi.enabled = true;
                UIDailyChallengePopUp.instance.levelSelectionNotifi.enabled = true;
            }
        }
        updateDailyChallaneUI();
    }

    private void updateDailyChallaneUI()
    {
        for (int i = 0; i < meDailyChallengeController.dailyData.currentList.Count; i++)
        {

            // A completed, unclaimed slot swaps its progress bar for the claim button; a slot that
            // is claimed but not completed gets its bar back.
            if (meDailyChallengeController.dailyData.currentList[i].isTaskCompleted && !meDailyChallengeController.dailyData.currentList[i].isTaskClaimed)
            {
                
                UIDailyChallengePopUp.instance.taskBar[i].SetActive(false);
                UIDailyChallengePopUp.instance.claimPress[i].SetActive(true);
                taskClaimNotfication = true;
            }
            else if (!meDailyChallengeController.dailyData.currentList[i].isTaskCompleted && meDailyChallengeController.dailyData.currentList[i].isTaskClaimed)
            {

                UIDailyChallengePopUp.instance.claimPress[i].SetActive(false);
                UIDailyChallengePopUp.instance.taskBar[i].SetActive(true);
            }
            else if (!meDailyChallengeController.dailyData.currentList[i].isTaskCompleted)
            {
                taskClaimNotfication = false;
            }
        }
        for (int i = 0; i < meDailyChallengeController.dailyData.currentList.Count; i++)
        {
            // Slots show the hold sprite only while secondsLeft is positive and the reward has
            // been claimed.
            if (secondsLeft > 0 && meDailyChallengeController.dailyData.currentList[i].isTaskClaimed)
            {

                UIDailyChallengePopUp.instance.chestSlot[i].GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Task/hold");
            }
            // A missing progress key reads as 0, so a fresh task with a quantity of 5 shows 0/5.
            UIDailyChallengePopUp.instance.taskCompleteStatus[i].text = PlayerPrefs.GetInt(meDailyChallengeController.dailyData.currentList[i].taskName + "_" + meDailyChallengeController.dailyData.currentList[i].id).ToString() + "/" + meDailyChallengeController.dailyData.currentList[i].taskQuantity.ToString();
        }
        setSprite();
    }


    public void ResetTask(meTask task)
    {
        task.isTaskClaimed = false;
        task.isTaskCompleted = false;
        taskClaimed = false;
        PlayerPrefs.DeleteKey(task.taskName + "_" + task.id);
    }

    public bool CanReplaceTask(meTask task)
    {

        // An untouched task, or one that is both completed and claimed, may be replaced; a
        // completed but unclaimed task stays in its slot until ClaimTask pays it.
        if (!task.isTaskCompleted && !task.isTaskClaimed)
        {

            UIDailyChallengePopUp.instance.showBar();
            return true;
        }
        if (task.isTaskCompleted && task.isTaskClaimed)
        {
            canShowPop = true;

            UIDailyChallengePopUp.instance.showBar();
            return true;
        }

        return false;
    }
    TaskType GetRandomType()
    {
        // Range with int bounds excludes the upper bound, so rolls run from 0 to 99 and are split
        // by the cumulative percentages.
        int randonType = UnityEngine.Random.Range(0, 100);
        if (randonType > 0 && randonType <= PercentForCommon)
        {
            return TaskType.Common;
        }
        else if (randonType > PercentForCommon && randonType <= PercentForRare)
        {
            return TaskType.Rare;
        }
        else
        {
            return TaskType.Epic;
        }

    }

    meTask GetValidTask()
    {
        TaskType type = GetRandomType();
        TaskType firstType = type;
        List<meTask> temp;
        while (true)
        {
            temp = (meDailyChallengeController.dailyData.avaliableList.FindAll(x => x.taskType == type));

            // Eligible tasks come from earlier cuisines, or from the current cuisine at or below
            // the highest level played: with cuisine 2 and a maximum level of 5, a cuisine 1 task
            // qualifies at any level and a cuisine 2 task only up to level 5.
            List<meTask> tempList1 = temp.FindAll(x => x.cusineNumber < (int)meGameController.CurrentCusine).ToList();
            List<meTask> tempList2 = temp.FindAll(x => x.cusineNumber == (int)meGameController.CurrentCusine && x.levelNumber <= meGameController.controller.iMaxLevelPlayed()).ToList();
            temp.Clear();
            if (tempList1 != null && tempList1.Count > 0) {
                temp.AddRange(tempList1);
            }
            if (tempList2 != null && tempList2.Count > 0) {
                temp.AddRange(tempList2);
            }
            // An empty type moves on to the next in the cycle Common, Rare, Epic; starting from
            // Rare, the search tries Epic, then Common, and returns null once it is back at Rare.
            if(temp.Count == 0)
            {
                type = GetValidList(type);
                if (type == firstType)
                {
                    return null;
                }
            } else {
                break;
            }
            
        }
        
        int index = UnityEngine.Random.Range(0, temp.Count);

        if (index >= temp.Count)
        {
            return null;
        }

        meTask tempTask = temp[index];


        temp.Clear();

        return tempTask;
    }

    public TaskType GetValidList(TaskType type)
    {
        if (type == TaskType.Common)
        {
            return TaskType.Rare;
        }
        if (type == TaskType.Rare)
        {
            return TaskType.Epic;
        }
        if (type == TaskType.Epic)
        {
            return TaskType.Common;
        }
        return TaskType.None;
    }

    public void ClaimTask(int sloatIndex)
    {
        // Claiming needs a completed slot that is not yet claimed, so each completion pays the
        // slot's coin reward once.
        if (meDailyChallengeController.dailyData.currentList[sloatIndex].isTaskCompleted && !meDailyChallengeController.dailyData.currentList[sloatIndex].isTaskClaimed)
        {

            meDailyChallengeController.dailyData.currentList[sloatIndex].isTaskClaimed = true;
            meGameController.UpdateCurrencyAndUI(meDailyChallengeController.dailyData.currentList[sloatIndex].rewardCoinCount, 0, 0, 0);
            UIDailyChallengePopUp.instance.coinParticle[sloatIndex].SetActive(true);
            Invoke("setSprite", 0.5f);

        }
    }



    public bool isTaskComplete()
    {

        // Returns true as soon as any slot is completed, whether claimed or not; an empty list
        // gives false.
        for (int i = 0; i < meDailyChallengeController.dailyData.currentList.Count; i++)
        {
            if (meDailyChallengeController.dailyData.currentList[i].isTaskCompleted == true)
            {
                return true;
                
            }
           

        }
        return false;
        
    }

    public bool isDailyChallengeStart()
    {
        // Northen unlocks after six successful levels; Southern, Coastal and IndoChiense are
        // unlocked at once.
        if (meGameController.controller.iMaxLevelSuccessPlayed() >= 6 && meGameController.CurrentCusine == EnumCusine.Northen)
        {
            return true;
        }

        if (meGameController.CurrentCusine == EnumCusine.Southern || meGameController.CurrentCusine == EnumCusine.Coastal || meGameController.CurrentCusine == EnumCusine.IndoChiense)
        {
            return true;
        }


        return false;



    }
    public void OnApplicationPause()
    {
    }


    private void SendTaskAnalytics()
    {
        for(int i = 0;i< meDailyChallengeController.dailyData.currentList.Count;i++)
        {
            
            meTask task = meDailyChallengeController.dailyData.currentList[i];
            // A task with no saved progress key is reported as -1.
            int currentProgress = -1;
            
            if (PlayerPrefs.HasKey(task.taskName + "_" + task.id))
            {
                currentProgress = PlayerPrefs.GetInt(task.taskName + "_" + task.id, -1);
            }
            
            

            string currentStatus = "NotCompleted";
            if (task.isTaskClaimed)
            {
                currentStatus = "Claimed";
            }
            // Claimed takes precedence over completion, so the status is NotCompleted, Claimed, or
            // Completed_NotClaimed for a completed task still awaiting its reward.
            if (task.isTaskCompleted && !task.isTaskClaimed)
            {
                currentStatus = "Completed_NotClaimed";
            }


            meAnalyticsManager.instance.setDailyTaskData(i, task.taskName.ToString(), task.taskQuantity, currentProgress, currentStatus, task.taskType.ToString());
          
        }
    }
}
