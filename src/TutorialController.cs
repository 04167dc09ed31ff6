/*
 * Singleton MonoBehaviour that works out which scene objects a tutorial should point at and passes
 * them in order to UIRoot.root.tutorial. For a dish, the path is: the raw-item plate, the stations
 * for each process id, any Coastal extras, and station 11 last. A dependent item chains its
 * prerequisite's path into its own. Fixed tutorials (drink, power-up, trash, tap-and-hold,
 * warming) use hard-coded slots of the kitchen's stationsColliders array. The per-station trash
 * variant disables other "targetCol" colliders until ReactivateTrashObjects restores them. UI
 * tutorials are looked up by id in UItutorialData, either directly or on the next Update after
 * StartTutorial is set. The handlers subscribed to meTutorialHandler while enabled have empty
 * bodies.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it is null until then, and the most recently awakened controller wins.
	/// </summary>
	private static TutorialController instance=null;

	GameObject[] objLocations;

	public static TutorialController Instance
    {

		get
        {
			return instance;
		}
	}

    public TutorialData[] UItutorialData;

    /// <summary>
    /// One-shot request polled in Update. Set this with tempTutorialId to start that UI tutorial on
    /// the next frame.
    /// </summary>
    public bool StartTutorial;
    public int tempTutorialId;

    public List<GameObject> ObjectsActiveb4Trash;

    #region Interavtion With Game for Tutorial

    /// <summary>
    /// Each += here is matched by a -= in OnDisable, so the static delegates stop calling a
    /// disabled controller.
    /// </summary>
    private void OnEnable()
    {
        meTutorialHandler.onTutorialStart += OnTutorialStart;
        meTutorialHandler.onTutorialFinish += OnTutorialFinish;

        meTutorialHandler.onProcessComplete += OnProcessComplete;
    }

    private void OnDisable()
    {
        meTutorialHandler.onTutorialStart -= OnTutorialStart;
        meTutorialHandler.onTutorialFinish -= OnTutorialFinish;

        meTutorialHandler.onProcessComplete -= OnProcessComplete;
    }

    public void CheckTriggerforTutorial()
    {
    }

    private void OnTutorialFinish()
    {

    }



    private void OnTutorialStart()
    {
        

    }


    private void OnProcessComplete()
    {
    }

    #endregion

    void Update()
    {

        if(StartTutorial)
        {
            // Cleared before the call, so the tutorial starts once even if StartUITutorial sets
            // the flag again.
            StartTutorial = false;
            StartUITutorial(tempTutorialId);
        }
    }


    void Awake()
    {
        instance=this;
    }

	#region Obtain Objects to Tutorial

	/// <summary>
	/// True only on Coastal levels 8 and 9, which have an extra special raw-item station.
	/// </summary>
	bool hasAditionalStation()
	{
		if(meGameController.CurrentCusine==EnumCusine.Coastal)
		{
			if (meGameController.CuisineInfo.currentLevel == 8 || meGameController.CuisineInfo.currentLevel == 9) 
			{
				
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Level 8 maps to specialRawItemSpace[0], level 9 to [1], and any other level gives null.
	/// </summary>
	GameObject getAdditionStationObject(int levelNumber)
	{
		meCoastalKitchenController kitchen = meSectionGeomatry.geomatry.kitchenController as meCoastalKitchenController;

		if (levelNumber == 8) 
			return kitchen.specialRawItemSpace [0];
		else if (levelNumber == 9) 
			return kitchen.specialRawItemSpace [1];

		return null;
	}

	public void CalculateObjects(iObjects item)
	{
		if (item.isComboitem)

			CalculateComboObjects (item);
		
		else
			CalculateItemObjects (item.item);
		
	}

    /// <summary>
    /// The numbers are slots in stationsColliders, not station ids. isDrinkTutorialFinish is set as
    /// soon as the tutorial starts, not when the player finishes it.
    /// </summary>
    public void StartDrinkProcess()
    {
        List<GameObject> obj = new List<GameObject>();

        obj.Add (meDrinkStation.scriptDrink.gameObject);
        obj.Add (meSectionGeomatry.geomatry.kitchenController.stationsColliders[5].obj);

        UIRoot.root.tutorial.StartTutorial (obj);

        meGameController.CuisineInfo.isDrinkTutorialFinish = true;
    }

    public void StartPowerupProcess()
    {
        List<GameObject> obj = new List<GameObject>();

        obj.Add (meSectionGeomatry.geomatry.kitchenController.stationsColliders[7].obj);
        obj.Add (meSectionGeomatry.geomatry.kitchenController.stationsColliders[5].obj);

        UIRoot.root.tutorial.StartTutorial (obj);

        meGameController.CuisineInfo.isPowerUpTutorialFinish = true;
    }

    public void StartTrashProcess()
    {
        List<GameObject> obj = new List<GameObject>();

        obj.Add (meSectionGeomatry.geomatry.kitchenController.stationsColliders[0].obj);
        obj.Add (meSectionGeomatry.geomatry.kitchenController.stationsColliders[6].obj);

        UIRoot.root.tutorial.StartTutorial (obj);
    }

	public void StartTapAndHoldProcess()
	{
		List<GameObject> obj = new List<GameObject> ();
		obj.Add (meSectionGeomatry.geomatry.kitchenController.stationsColliders [5].obj);

		UIRoot.root.tutorial.StartTutorial (obj);
	}

	/// <summary>
	/// Item 11's normal path ends with station 11. That final entry is swapped for the first
	/// warming station space, so the tutorial ends at the warmer instead.
	/// </summary>
	public void StartWarmingProcess()
	{
		meItem dSCItem = LevelConfigure.getItemByID (11); 

		List<GameObject> list = null;
		list = CalculateProcess (dSCItem);

		list.RemoveAt (list.Count - 1); 
		list.Add (meSectionGeomatry.geomatry.kitchenController.warmingStationSpace[0]);

		UIRoot.root.tutorial.StartTutorial (list);
	}

    /// <summary>
    /// After starting the two-step trash tutorial, disables every other enabled BoxCollider on
    /// "targetCol" objects so only the given station stays clickable. They are matched by name, so
    /// an object that shares the station's name stays enabled. The disabled ones are kept in
    /// ObjectsActiveb4Trash for ReactivateTrashObjects.
    /// </summary>
    public void StartTrashProcess(GameObject stationObj)
    {
        List<GameObject> obj = new List<GameObject>();

        obj.Add (stationObj);
        obj.Add (meSectionGeomatry.geomatry.kitchenController.stationsColliders[6].obj);

        UIRoot.root.tutorial.StartTutorial (obj);

        UIRoot.root.tutorial.StartTheInvoke();

        ObjectsActiveb4Trash = new List<GameObject>();

        GameObject[] col = GameObject.FindGameObjectsWithTag("targetCol");

        foreach (GameObject item in col)
        {
            if(item.GetComponent<BoxCollider>().enabled&&item.name!=stationObj.name)
            {
                ObjectsActiveb4Trash.Add(item);
                item.GetComponent<BoxCollider>().enabled=false;
            }
            
               
        }
       
       
    }


    /// <summary>
    /// Re-enables what the trash tutorial turned off, then clears the record. A second call finds
    /// null and does nothing.
    /// </summary>
    public void ReactivateTrashObjects()
    {
        if(ObjectsActiveb4Trash!=null && ObjectsActiveb4Trash.Count>0)
        {
            foreach (var item in ObjectsActiveb4Trash)
            {
                item.GetComponent<BoxCollider>().enabled=true;
            }
        }

        ObjectsActiveb4Trash= null;
    }

	/// <summary>
	/// An item with no dependency (-1) uses CalculateProcess, which already ends at station 11. A
	/// dependent item instead gets its chain plus slot 5 of stationsColliders. On Coastal levels 8
	/// and 9, the extra station is inserted before the last element, so [plate, stove, 11] becomes
	/// [plate, stove, extra, 11].
	/// </summary>
	void CalculateItemObjects(meItem item)
	{
		List<GameObject> list = null ;
		if (item.dependentItemID == -1) 
		{
			list = CalculateProcess (item);
            
		} 
		else 
		{
			list= getDependentObjectProcess(item);
			list.Add(meSectionGeomatry.geomatry.kitchenController.stationsColliders[5].obj);
		}

		if (hasAditionalStation ())
			list.Insert (list.Count-1, getAdditionStationObject(meGameController.CuisineInfo.currentLevel));


		UIRoot.root.tutorial.StartTutorial(list);
	}

	void CalculateComboObjects(iObjects item)
	{
		List<GameObject> list = CalculateProcess(item);

		UIRoot.root.tutorial.StartTutorial (list);
	}

    /// <summary>
    /// The loop does not break, so when ids repeat the last match wins. With no match, tInfo keeps
    /// id -1, and the short-circuiting || returns before reading its DataUnit.
    /// </summary>
    public void StartUITutorial(int id)
    {
        TutorialData tInfo = new TutorialData();

        foreach (TutorialData data in UItutorialData)
        {
            if(data.id==id)
            {
                tInfo = data;
            }
        }

        if (tInfo.id == -1 || tInfo.DataUnit.Length == 0)
            return;

        UIRoot.root.tutorial.StartUITutorial(tInfo);
    }
    public void StartTapAndHoldTutorial()
    {
        // Invoked by method name after 2 seconds, so renaming invokeTapAndHoldTutorial breaks this
        // without a compile error.
        Invoke("invokeTapAndHoldTutorial",2);
    }

    void invokeTapAndHoldTutorial()
    {
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(false);

        UIRoot.root.tutorial.StartTapAndHoldTutorial(getProcessObjects(11)); // chopper

    }
    public void hideTapAndHoldTutorial()
    {
        UIRoot.root.tutorial.hideTapAndHoldTurorial();
    }
	/// <summary>
	/// Builds this item's plate and process stations, then the plate and stations of the item named
	/// by dependentItemID. If this item's last process id is 9, the last object added is held back
	/// and appended at the very end. For example, processes [4,9] with a prerequisite of [6] give
	/// [plate, st4, plateDep, st6, st9].
	/// </summary>
	List<GameObject> getDependentObjectProcess(meItem dItem)
	{
		List<GameObject> list = new List<GameObject> ();

		GameObject obj = rawObject (dItem.rawItemId);
		list.Add (obj);

		list.AddRange (getProcessObjects(dItem.processIds));

		bool isChopYes=false;
		GameObject gO=null;

		if (dItem.processIds [dItem.processIds.Length - 1] == 9) {

			isChopYes = true;


			// This is the last object getProcessObjects added, which may be station 9's alternate
			// object rather than its main one.
			gO = list [list.Count - 1];

			list.RemoveAt (list.Count-1);

		}

		meItem cookedItem = LevelConfigure.getItemByID (dItem.dependentItemID);
		GameObject d = rawObject (cookedItem.rawItemId);
		list.Add (d);

        list.AddRange (getProcessObjects(cookedItem.processIds));


		if (isChopYes)
			list.Add (gO);

		return list;
	}

	/// <summary>
	/// Path for a single dish. Coastal items 2 and 3 add a soup object just before station 11,
	/// which is always last.
	/// </summary>
	public List<GameObject> CalculateProcess(meItem item)
	 {

       

		List<GameObject> list = new List<GameObject>();

		GameObject obj = rawObject(item.rawItemId);
		list.Add (obj);

		list.AddRange (getProcessObjects(item.processIds));

		if (isAdditionProcessRequired (item)) 
			list.Add (getAdditionALProcessObject (item.itemId));
		
		list.Add (getProcessObjects( 11));


		return list;

	}

	bool isAdditionProcessRequired(meItem thisItem)
	{
		if (meGameController.CurrentCusine == EnumCusine.Coastal) {
			if (thisItem.itemId == 3 || thisItem.itemId == 2)
				return true;

		} 
		return false;

	}

	GameObject getAdditionALProcessObject(int objId)
	{
		meCoastalKitchenController kitchen = meSectionGeomatry.geomatry.kitchenController as meCoastalKitchenController;

		if (objId == 2)
			return kitchen.soupObjectReference [0];
		else if (objId == 3)
			return kitchen.soupObjectReference [1];
		
		return null;
	}

    /// <summary>
    /// Path for a two-part combo. Only combo[0] and combo[1] are read, and each part builds its
    /// path without its own station 11. On Coastal, coastal_AddOn picks a special raw-item space
    /// before station 11 is appended.
    /// </summary>
    public List<GameObject> CalculateProcess(iObjects item)
    {
		List<GameObject> list = new List<GameObject>();

		if (item.comboItem.combo [0].dependentItemID == -1) {
			GameObject d = rawObject (item.comboItem.combo [0].rawItemId);
			list.Add (d);
            
			list.AddRange (getProcessObjects (item.comboItem.combo [0].processIds));
		} else {
			list.AddRange (getDependentObjectProcess (item.comboItem.combo [0])); 
		}


		if (item.comboItem.combo [1].dependentItemID == -1) {
			GameObject d1 = rawObject (item.comboItem.combo [1].rawItemId);
			list.Add (d1);
			list.AddRange (getProcessObjects (item.comboItem.combo [1].processIds));
		} else {
			list.AddRange (getDependentObjectProcess (item.comboItem.combo [1]));
		}





		if(meGameController.CurrentCusine== EnumCusine.Coastal)
		{
			list.Add(getSpecialRawItemObjectForCoastal(item.comboItem.coastal_AddOn));
		}


		list.Add (getProcessObjects (11));

        return list;
    }

	GameObject getSpecialRawItemObjectForCoastal(int stationId)
	{
		meCoastalKitchenController kitchen = meSectionGeomatry.geomatry.kitchenController as meCoastalKitchenController;
		// coastal_AddOn is 1-based: value 1 selects specialRawItemSpace[0].
		return kitchen.specialRawItemSpace [stationId - 1];
	}

	/// <summary>
	/// For each id in order, adds every collider whose stationID matches. After each match it also
	/// adds that collider's alternate object when the alternate has an enabled BoxCollider. Ids
	/// with no match add nothing, and repeated ids repeat their objects.
	/// </summary>
	List<GameObject> getProcessObjects(int[] ids)
	{
		List<GameObject> lis = new List<GameObject> ();

		for (int i = 0; i < ids.Length; i++) 
		{
			for (int j = 0; j < meSectionGeomatry.geomatry.kitchenController.stationsColliders.Length; j++) 
			{

				if (ids [i] == meSectionGeomatry.geomatry.kitchenController.stationsColliders [j].stationID) 
				{
					lis.Add (meSectionGeomatry.geomatry.kitchenController.stationsColliders [j].obj);
					
					if (meSectionGeomatry.geomatry.kitchenController.stationsColliders [j].alternateObject != null && 
						meSectionGeomatry.geomatry.kitchenController.stationsColliders [j].alternateObject.GetComponent<BoxCollider> ().enabled) 
						lis.Add (meSectionGeomatry.geomatry.kitchenController.stationsColliders [j].alternateObject);
				}
			}
		}
		return lis;
	}

	/// <summary>
	/// Returns only the first matching station's main object, never its alternate, and null when no
	/// station has that id.
	/// </summary>
	GameObject getProcessObjects(int sID)
	{


		for (int j = 0; j < meSectionGeomatry.geomatry.kitchenController.stationsColliders.Length; j++) 
		{

			if (sID == meSectionGeomatry.geomatry.kitchenController.stationsColliders [j].stationID) 
			{
				return meSectionGeomatry.geomatry.kitchenController.stationsColliders [j].obj;

			}
		}
	
		return null;
	}

	/// <summary>
	/// Finds the plate whose child meFoodItem has the given rawItemId, checking plates in array
	/// order. Returns null when no plate matches.
	/// </summary>
	GameObject rawObject(int tId)
	{
		for (int i = 0; i < meSectionGeomatry.geomatry.kitchenController.platesForRowItem.Length; i++) 
		{
			meFoodItem foodItm = meSectionGeomatry.geomatry.kitchenController.platesForRowItem [i].GetComponentInChildren<meFoodItem> ();

			if (foodItm != null && foodItm.foodItem.rawItemId == tId)
				return meSectionGeomatry.geomatry.kitchenController.platesForRowItem [i];

		}
		return null;
	}

    #region Tutorial Emums

    [System.Serializable]
    public enum ActionObjectType
    {
        ActiveState,
        CustomMethod,
        Text,
        Image
    }

    [System.Serializable]
    public class TutorialData
    {
        public string tutorialName;
        /// <summary>
        /// -1 means "not found"; StartUITutorial checks for it before starting.
        /// </summary>
        public int id = -1;
        public string InfoTriggerStart;
        public bool isFlowSpecific;

        public TutorialUnit[] DataUnit;
    }

    [System.Serializable]
    public class TutorialUnit
    {
        public GameObject obj;
        public string dialog;
        public TutorialAction[] actions;
    }

    [System.Serializable]
    public class TutorialAction
    {
        public GameObject obj;
        public ActionObjectType Action;
        public string Process;
    }
    #endregion
	#endregion
}
