/*
 * Turns gameplay events into daily-challenge progress. CustomerServed maps a customer id to task
 * names, and checkDailyTask raises a static event that dcOperationManager handles for each
 * matching unfinished slot.
 */
using UnityEngine;

public class AssignTask : MonoBehaviour {

	public static AssignTask instance;
	/// <summary>
	/// when task get completed in Scene this will broadcast to DcOpeartionManger
	/// </summary>
	public delegate void OnTaskComplete(meTask taskName,int slotIndex,int quantity);
	public static event OnTaskComplete onTaskCompleteCheck;
	void Awake()
	{
		instance=this;
	}
	public void checkDailyTask(DailyTaskName taskName,int quantity)
	{
        if (dcOperationManager.instance.isDailyChallengeStart()) {
            for (int i = 0; i < meDailyChallengeController.dailyData.currentList.Count; i++) {
                // One name can match several slots, and each unfinished match gets its own event
                // with its slot index, so the quantity counts toward all of them.
                if (taskName == meDailyChallengeController.dailyData.currentList [i].taskName && meDailyChallengeController.dailyData.currentList[i].isTaskCompleted == false) {
                    onTaskCompleteCheck.Invoke (meDailyChallengeController.dailyData.currentList [i], i, quantity);
                }
            }
        }
	}

    /// <summary>
    /// Ids 0 to 6 each count once toward that customer's task and once toward customerServed; for
    /// id 2 that is serveAunty, then customerServed, each with 1. Any other id counts toward
    /// neither.
    /// </summary>
    public void CustomerServed(int id)
    {
        DailyTaskName serveName = DailyTaskName.notask;
        if(id==0)
        {
            serveName = DailyTaskName.serveDadi;
        }
        else if(id == 1)
        {
            serveName = DailyTaskName.serverFYC;
        }
        else if(id == 2)
        {
            serveName = DailyTaskName.serveAunty;
        }
        else if(id == 3)
        {
            serveName = DailyTaskName.serveRahul;
        }
        else if(id == 4)
        {
            serveName = DailyTaskName.serveSardar;
        }
        else if(id == 5)
        {
            serveName = DailyTaskName.serveAnna;
        }
        else if(id == 6)
        {
            serveName = DailyTaskName.serveMarry;
        }

        if(serveName == DailyTaskName.notask)
        {
            return;
        }
        checkDailyTask(serveName, 1);
        checkDailyTask(DailyTaskName.customerServed, 1);
    }

}
