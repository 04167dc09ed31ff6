/*
 * Builds each level's contents for the current cuisine. It places raw ingredient objects on the
 * kitchen's plates, adds the Coastal kitchen's special ingredients at higher levels, and raises
 * Events.onLevelDataLoaded once placement is done. It also answers cuisine unlock questions from
 * saved stars, returns the process chain of the current cuisine, and creates the player object in
 * Start. Sprites are built at run time from each raw item's texture for its saved upgrade level.
 * Other scripts reach it through the static instance set in Awake or by Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class meLevelController : MonoBehaviour {

	public static meLevelController instance;
	public GameObject rowItemPrefab;
	public GameObject comboItemPrefab;
	public GameObject supplementPrefab;
	public GameObject playerPrefab;
	private GameObject playerObject;
	public meProcesses[] northernProcess;
	public meProcesses[] southernProcess;
	public meProcesses[] coastalProcess;
	public meProcesses[] indoChinaProcess;
	public Texture2D burnFoodTexture;
	public Day[] days;
	public bool isPowerUpFastPriyaActive = false;
	public bool isPowerUpKitchenUpgraded = false;

	public bool unlockLevels;
	public int trashTutorialLevel = 6;
	public int tapAndHoldTutorialLevel = 3;
	/// <summary>
	/// Star total needed to unlock each cuisine, by index. Index 0 is always introduced, and
	/// entries of zero or less are never unlocked by stars.
	/// </summary>
	public int[] iCusineUnlockLevels;
	public int[] iCusineMaxStars;

	/// <summary>
	/// Applied to every spawned raw item after its scale is reset to one, so 0.2 gives a fifth of
	/// prefab size.
	/// </summary>
	public float rawScaleMulitplier = 0.2f;

	public bool isCuisineAvailable(int index)
	{
		// A cuisine counts as available when the saved data has an entry at this index.
		return meGameController.playerDaya.CuisinData.Count > index;
	}
	
	public bool isCuisineIntrduced(int index)
	{
		// The first cuisine is always treated as introduced. Others read the saved flag, so index
		// must be within CuisinData.
		if (index == 0)
						return true;
		else
		return meGameController.playerDaya.CuisinData[index].isCuisineIntroduced;
	}
	
	public int isNewCuisineUnlocking()
	{
		// Sums the stars of every saved level, then returns the first cuisine from index 1 whose
		// threshold is positive, reached and not yet introduced; 0 means none. With stars 3, 2, 3
		// (total 8) and thresholds 0, 6, 20, it returns 1 unless cuisine 1 is already introduced.
		int totalSum = 0;
		for(int i=0; i<meGameController.playerDaya.iCurrentStars.Count; i++)
		{
			totalSum+=meGameController.playerDaya.iCurrentStars[i];
		}
		for(int i=1; i<iCusineUnlockLevels.Length; i++)
		{
			if(iCusineUnlockLevels[i] > 0
			   && iCusineUnlockLevels[i] <= totalSum
			   && !isCuisineAlreadyIntrduced(i))
				return i;
		}
		return 0;
	}
	
	public bool isCuisineAlreadyIntrduced(int index)
	{
		return isCuisineIntrduced(index);
	}
	
	public static void Init()
	{
		instance = FindObjectOfType<meLevelController>();
	}
	
	void Awake () {
		instance = this;
	}

	void Start()
	{
		InstantiatePlayer ();
	}

	public void LoadRawItems()
	{
		LoadRawItem();
	}
	
	private void LoadRawItem()
	{
		// Works on a copy so that dropping the Coastal special items does not change the saved id
		// list.
		List<int> rawIds = new List<int> ();
		rawIds.AddRange (meGameController.CuisineInfo.rawItemIds);


		if (meGameController.CurrentCusine == EnumCusine.Coastal) 
		{
			// Ids 8 and 9 go to the special slots further down, not to the regular plates.
			// List.Remove drops only the first occurrence.
			int specialRaw = 8;
			rawIds.Remove (specialRaw);
			specialRaw = 9;
			rawIds.Remove (specialRaw);
		}

		// The i-th id goes onto plate i, so there must be no more ids than entries in
		// platesForRowItem.
		for(int i=0;i<rawIds.Count;i++)
		{
			meFoodItem foodOBJ = meSectionGeomatry.geomatry.kitchenController.platesForRowItem[i].GetComponentInChildren<meFoodItem>();

			// Destroys food left on the plate by an earlier load before placing the new item.
			if(foodOBJ!=null)
			{
				GameObject.DestroyImmediate(foodOBJ.gameObject);
			}
			GameObject gameObj = Instantiate(rowItemPrefab);
			foodOBJ = gameObj.GetComponent<meFoodItem>();
			meRawItem raw = LevelConfigure.getRawItem(rawIds[i]);
			foodOBJ.foodItem = new	meItem(raw);
			int index = meGameController.controller.GetItemUpgrade(raw.rawItemId).upgradeLevel;
			// The sprite uses the bottom-left 128 by 128 pixels of the texture for the saved
			// upgrade level, with its pivot at the centre.
			Sprite tempSprite = Sprite.Create(raw.levelUpgrade[index].upgradeTexture, new Rect(0f, 0f, 128f, 128f),  new Vector2(.5f,.5f) );
			gameObj.GetComponent<SpriteRenderer>().sprite = tempSprite;
			gameObj.transform.localScale = Vector3.one;
			gameObj.transform.localScale*=rawScaleMulitplier; 
			// Parenting first and then zeroing localPosition puts the item at the plate's origin.
			gameObj.transform.parent = meSectionGeomatry.geomatry.kitchenController.platesForRowItem[i].transform;
			gameObj.transform.localPosition = Vector3.zero;
		}

		
		if (meGameController.CurrentCusine == EnumCusine.Coastal) {
			// From level 9, the Coastal kitchen gets ids 9 and 8 in special slots 0 and 1; at
			// level 8 it gets only id 9 in slot 0. Each branch appends only its own single id to
			// the saved list, and only if missing.
			if (meGameController.CuisineInfo.currentLevel >= 9) {
				int specialRaw = 8;
				if(!meGameController.CuisineInfo.rawItemIds.Contains(specialRaw))
				{
					meGameController.CuisineInfo.rawItemIds.Add (specialRaw);
				}
				int[] specRaw = {9, specialRaw};
				LoadSpecialRawData (specRaw);
			}
			else if(meGameController.CuisineInfo.currentLevel >= 8) {
				int specialRaw = 9;
				if(!meGameController.CuisineInfo.rawItemIds.Contains(specialRaw))
				{
					meGameController.CuisineInfo.rawItemIds.Add (specialRaw);
				}
				int[] specRaw = {specialRaw};
				
				LoadSpecialRawData (specRaw);
			}
		}
		
		if (meGameController.CurrentCusine == EnumCusine.Coastal) {
			// Runs after the special load, so slots whose Lock was just hidden get their colliders
			// back.
			DisableSpecialRawItem ();
		}
		
		
		// Raised last so listeners see every plate already filled.
		Events.onLevelDataLoaded();
		
	}
	
	void DisableSpecialRawItem()
	{
		// Each of the first two special slots gets a working collider only when its Lock child is
		// inactive. Slots with no Lock child are left unchanged.
		for(int i = 0; i < 2; i++) 
		{
			meCoastalKitchenController coastalKitchen = (meCoastalKitchenController)meSectionGeomatry.geomatry.kitchenController;
			if (coastalKitchen.specialRawItemSpace[i].transform.Find ("Lock") != null) {
				if (coastalKitchen.specialRawItemSpace [i].transform.Find ("Lock").gameObject.activeSelf == true) {
					coastalKitchen.specialRawItemSpace [i].GetComponent<BoxCollider> ().enabled = false;
				} else {
					coastalKitchen.specialRawItemSpace [i].GetComponent<BoxCollider> ().enabled = true;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Places each id in the special slot with the same index, starts that slot's effect and hides
	/// its Lock child.
	/// </summary>
	void LoadSpecialRawData(int[] specialRawIds) {

		for (int i=0; i<specialRawIds.Length; i++) {
			GameObject gameObj = Instantiate (rowItemPrefab);
			meFoodItem foodOBJ = gameObj.GetComponent<meFoodItem> ();
			meRawItem raw = LevelConfigure.getRawItem (specialRawIds[i]);
			
			foodOBJ.foodItem = new meItem (raw);
			int index = meGameController.controller.GetItemUpgrade (raw.rawItemId).upgradeLevel;
			Sprite tempSprite = Sprite.Create (raw.levelUpgrade [index].upgradeTexture, new Rect (0f, 0f, 128f, 128f), new Vector2 (.5f, .5f));
			gameObj.GetComponent<SpriteRenderer> ().sprite = tempSprite;
			gameObj.transform.localScale = Vector3.one;

			meCoastalKitchenController coastalKitchen = (meCoastalKitchenController)meSectionGeomatry.geomatry.kitchenController;
			gameObj.transform.localScale *= rawScaleMulitplier; 
			gameObj.transform.parent = coastalKitchen.specialRawItemSpace[i].transform;
			gameObj.transform.localPosition = Vector3.zero;
			coastalKitchen.specialRawItemSpace[i].GetComponent<meSaladAndRiceStation>().activateVfx();

			if (coastalKitchen.specialRawItemSpace[i].transform.Find ("Lock") != null)
				coastalKitchen.specialRawItemSpace [i].transform.Find ("Lock").gameObject.SetActive (false);
			
		}
	}
	
	/// <summary>
	/// Collects, without duplicates, the raw item ids of items from these raws that unlock at or
	/// below the best level played. When no level has been played yet (0), every item passes.
	/// </summary>
	private List<int> validateRawIds(List<int> rawIds)
	{
		List<int> lastSetOfRawIds = new List<int>();
		
		for(int i=0;i<rawIds.Count;i++)
		{
			List<meItem> items = LevelConfigure.getItemsFromRawID(rawIds[i]);
            for(int j = 0; j < items.Count;j++)
			{
				
				if(items[j].unlocksInLevel <= meGameController.controller.iMaxLevelSuccessPlayed() || meGameController.controller.iMaxLevelSuccessPlayed() == 0)
				{
					if(!lastSetOfRawIds.Contains(items[j].rawItemId))
					{
						lastSetOfRawIds.Add(items[j].rawItemId);
					}
				}
				
			}
		}
		 
		return lastSetOfRawIds;
	}
	
	/// <summary>
	/// Replaces the item's upgrade array with a new one of the same length holding the given
	/// entries.
	/// </summary>
	private void SetFoodUpgrades(meFoodItem fObj, Upgrade[] upgrade)
	{
		fObj.foodItem.levelUpgrade = new Upgrade[upgrade.Length];
		for(int i=0;i<upgrade.Length;i++)
		{
			fObj.foodItem.levelUpgrade[i] = new Upgrade();
			fObj.foodItem.levelUpgrade[i] = upgrade[i];
		}
	}
	
	
	/// <summary>
	/// Each call creates a new combo object.
	/// </summary>
	public GameObject getComboObject()
	{
		return Instantiate(comboItemPrefab);
	}

	public GameObject PlayerObject
	{
		get{return playerObject;}
	}

	/// <summary>
	/// Called once from Start, so PlayerObject is null before then.
	/// </summary>
	private void InstantiatePlayer()
	{
		playerObject = Instantiate (playerPrefab);
	}

	/// <summary>
	/// Upgrade table of a raw item, indexed by upgrade level as getSoupCoinsForID and LoadRawItem
	/// use it.
	/// </summary>
	public Upgrade[] getLevelUpgrade(int rawID)
	{
		return LevelConfigure.getRawItem(rawID).levelUpgrade;
	}

	public meProcesses[] getProcess()
	{
		// Returns null when the current cuisine matches none of the four chains.
		if(meGameController.CurrentCusine == EnumCusine.Northen)
		{
			return northernProcess;
		}
		else if(meGameController.CurrentCusine == EnumCusine.Southern)
		{
			return southernProcess;
		}
		else if(meGameController.CurrentCusine == EnumCusine.Coastal)
		{
			return coastalProcess;
		}
		else if(meGameController.CurrentCusine == EnumCusine.IndoChiense)
		{
			return indoChinaProcess;
		}
		return null;
	}
	
	public int getProcessCount()
	{
		return getProcess().Length;
	}
	public string getProcessName(int pID)
	{
		meProcesses[] processChain = getProcess();
		
		// Linear search by process id. Returns null when the id is not in the chain.
		for(int i=0;i<processChain.Length;i++)
		{
			if(processChain[i].processId == pID)
			{
				return processChain[i].processName;
			}
		}
		
		return null;
	}
	
	public Sprite getProcessSprite(int pID)
	{
		meProcesses[] processChain = getProcess();
		
		for(int i=0;i<processChain.Length;i++)
		{
			if(processChain[i].processId == pID)
			{
				return processChain[i].processImage;
			}
		}
		   
		return null;
	}
	
	public string[] getProcessNames(int cusineID)
	{
		// Numeric ids 1 to 4 map to Northern, Southern, Coastal and IndoChina. Any other id
		// returns null.
		if(cusineID == 1)
		{
			return getNames(northernProcess);
		}
		else if(cusineID == 2)
		{
			return getNames(southernProcess);
		}
		
		else if(cusineID == 3)
		{
			return getNames(coastalProcess);
		}

		else if(cusineID == 4)
		{
			return getNames(indoChinaProcess);
		}

		return null;
	}
	
	private string[] getNames(meProcesses[] cProcess)
	{
		string[] cNames = new string[cProcess.Length];
		for(int i=0;i<cNames.Length;i++)
		{
			cNames[i] = cProcess[i].processName;
		}
		return cNames;
	}
	
	public void ActivateFastPriya(bool activate)
	{
		// Forwards to the player. mePowerUpController turns it on for Fast_Priya and off again in
		// ResetPowerUp.
		meGameController.Player.ActivatePriyaPowerUp(activate);
	}
}

[System.Serializable]
public class meProcesses
{
	public string processName;
	public Sprite processImage;
	public int processId;
}

[System.Serializable]
public class Day
{
	public string dayName;
	public int dayCount;
	public LevelObjective objective;
}
