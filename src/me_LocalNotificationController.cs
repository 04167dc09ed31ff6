/*
 * Schedules and cancels Android local notifications through EtceteraAndroid, giving each a request
 * id counted up from 10. CancelNotifications walks the ids back down to 10 and then cancels all,
 * which resets the counter for the next batch. setLocalNotifications queues three inactivity
 * reminders plus the daily challenge reminders; the supplies-full reminder is scheduled
 * separately.
 */
using UnityEngine;
using Prime31;

public class me_LocalNotificationController 
{
	int RequestCounter = 10;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void setLocalNotification(string Info,long sec)
	{
		// Delays of zero or less are dropped and use up no id.
		if (sec<=0) {
			return;		
		}
		EtceteraAndroid.scheduleNotification(sec,"Masala Express", Info,"","",RequestCounter);
		RequestCounter++;
	}
	
	public void CancelNotifications()
	{
		while(RequestCounter>10){
			EtceteraAndroid.cancelNotification(RequestCounter);
			RequestCounter--;
		}
		EtceteraAndroid.cancelNotification (RequestCounter);
		cancelAllNotifications ();
	}

	void cancelAllNotifications()
	{
		EtceteraAndroid.cancelAllNotifications();
	}

	public void setLocalNotifications()
	{
		// 259200, 432000 and 604800 seconds are 3, 5 and 7 days.
		setLocalNotification(Msg.msg_daysinactivity.Value,259200);
		setLocalNotification(Msg.msg_daysinactivity.Value,432000);
		setLocalNotification(Msg.msg_daysinactivity.Value,604800);
		setDailyChallegneNotification ();
	}

	public void setSuppluFullTimeNotification()
	{

		if (meGameController.playerDaya._supplies < meGameController.playerDaya.supplyMaxAmount) 
		{
			int timeSec = (int)meGameController.playerDaya.supplytimeLeft.TotalSeconds;
			
			// Example: max 100, supplies 45, 10 per unit. The 55 missing give 5 parts, and the
			// remainder 5 makes 6. The delay is then 5 unit times plus the time left on the
			// current unit.
			int parts = ((meGameController.playerDaya.supplyMaxAmount - meGameController.playerDaya._supplies) / meGameController.playerDaya.supplyGenerationUnits);
			int rem = (meGameController.playerDaya.supplyMaxAmount - meGameController.playerDaya._supplies) % meGameController.playerDaya.supplyGenerationUnits;			
			if (rem > 0) {
				parts++;
			}
			if(parts > 1)
			{
				timeSec = (parts - 1) * meGameController.playerDaya.supplyunitGenerationTime + timeSec;					
			}
			if(!meGameController.playerDaya.isUnlimitedLifePurchased)
			{
				setLocalNotification(Msg.msg_supplies_full.Value,timeSec);
			}
		}

	}
	public void setDailyChallegneNotification()
	{
		int timeSec = (int)dcOperationManager.instance.secondsLeft;
		// With more than 30 minutes left, the reminder comes 30 minutes before reset; from 5 to 30
		// minutes, it comes at reset; under 5 minutes, none is set. The claim reminder is added
		// once if any task is completed.
		if(timeSec>1800)
		{
			timeSec = timeSec-1800;

			for(int i=0;i<meDailyChallengeController.dailyData.currentList.Count;i++)
			{
				if(meDailyChallengeController.dailyData.currentList[i].isTaskCompleted)
				{
					setLocalNotification(Msg.msg_claim_avaliable.Value,timeSec);
					break;
				}
			}
			setLocalNotification(Msg.msg_dailyTask_avaliable.Value,timeSec);
		}else if(timeSec>=300)
		{
			for(int i=0;i<meDailyChallengeController.dailyData.currentList.Count;i++)
			{
				if(meDailyChallengeController.dailyData.currentList[i].isTaskCompleted)
				{
					setLocalNotification(Msg.msg_claim_avaliable.Value,timeSec);
					break;
				}
			}
			setLocalNotification(Msg.msg_dailyTask_avaliable.Value,timeSec);
		}

	}
}
