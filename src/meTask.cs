using UnityEngine;
using System;

[Serializable]
public class meTask
{
 
#region USER_VARIABLES

    /// <summary>
    /// Task Name for UI Display
    /// </summary>
    public string name;
    

	/// <summary>
	/// Id,Task Name  unique identifier of this class
	/// </summary>
	public int id;

	public DailyTaskName taskName;

	/// <summary>
	///Task Description to display in UI
	/// </summary>
	public string description;

	/// <summary>
	/// Task Type for avaliable, and Display and Maintain state in UI
	/// </summary>
	public TaskType taskType;

	/// <summary>
	/// 1 is serve 1 customer or useservterl 1 time, 10 is serve 10 customer or use any station for 10 seconds
	/// </summary>
	public int taskQuantity;

	/// <summary>
	/// cusineNumber is the number or Index of that Cusine  1( Northen),2(souhtern) and 3(coastel)
	/// </summary>
	public int cusineNumber;
	/// <summary>
	/// levelNumber is the completed play level Number of that particular CusineTypr eg: if player has complete level 5 of southen cusine then level Number is 5.
	/// </summary>
	public int levelNumber;

	public string taskStatus;
	public ulong chestStartTime;

    public bool isTaskCompleted;
    
    public bool isTaskClaimed;

    /// <summary>
    /// what should be next Valid Time to Reduce
    /// </summary>
    public DateTime chestNextValidTime;

	public int rewardCoinCount;


    #endregion

}
