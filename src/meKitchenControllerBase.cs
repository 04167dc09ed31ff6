/*
 * Drives a kitchen scene's stations and decor. It unlocks appliances for the process ids a level
 * introduces, switches lock, effect and collider state on station objects, and looks up drink and
 * soup coin values. Subclasses add cuisine-specific slot arrays. The static instance is set in
 * Awake, or found again by Init. While enabled it listens to Events.onInGame, then reapplies the
 * decor sprites and recomputes the customer patience bonus from the saved decor upgrade levels.
 */
using UnityEngine;

public class meKitchenControllerBase : MonoBehaviour 
{
	/// <summary>
	/// Holds the controller set by the latest Awake or Init call.
	/// </summary>
	public static meKitchenControllerBase instance;
	public GameObject[] fryStationSpace = new GameObject[4];
	public GameObject[] platesForRowItem = new GameObject[6];
	public GameObject[] warmingStationSpace = new GameObject[4];
	public GameObject[] customerSeatsSpace = new GameObject[3];
	public GameObject[] spicesStoragePot = new GameObject[4];
	/// <summary>
	/// Pairs each appliance object with the process id that activates it. EnableKitchenAppliances
	/// and ApplianceforID scan it in order.
	/// </summary>
	public ApplianceIdDuo[] ApplianceMapping;
	/// <summary>
	/// meSectionGeomatry.GetObjectByType casts each entry to GameObject.
	/// </summary>
	public Object[] stationObject;
	public GameObject[] customerLocations;
	
	public meStationBase[] processingStations;
	
	public UnityEngine.SpriteRenderer[] spriteSeats,spritePlants = new SpriteRenderer[2];
	public UnityEngine.SpriteRenderer spriteCustomerTable,spriteCarpet;
	public StationsColliders[] stationsColliders;
    /// <summary>
    /// Indexed by decor slot as SetUpgradedKitchen reads it: 0 table, 1 seats, 2 carpet, 3 plants.
    /// Index i must line up with CuisineInfo.decorUpgrade[i].
    /// </summary>
    public UIDecorUpgrades[] decorUpgrades;
	public UIDrinkData[] drinks;
	/// <summary>
	/// Holds the Lock child found by the latest SetLocks call.
	/// </summary>
	private GameObject lockObject;
	public AudioSource[] ingameAudioSources;

	void OnDisable () {
		Events.onInGame -= SetUpgradedKitchen;
	}

	/// <summary>
	/// Subscribing here and removing the handler in OnDisable keeps SetUpgradedKitchen registered
	/// only while this object is enabled.
	/// </summary>
	void OnEnable () {
		Events.onInGame += SetUpgradedKitchen;
	}

	/// <summary>
	/// Virtual so cuisine subclasses can extend it. An override that skips base.Awake leaves
	/// instance unset until Init runs.
	/// </summary>
	public virtual void Awake()
	{
		instance  =this;	
	}

	public static void Init()
	{
		// Re-resolves instance by searching the scene for an active object of this type or a
		// subclass.
		instance = FindObjectOfType<meKitchenControllerBase>();
	}

	public void UpdateProcessIdsActive()
	{
		// Adds each of the level's process ids to the cuisine's introduced list and skips ones
		// already present, so the list only grows. Appliances are then activated from the whole
		// list, not just this level's ids.
		int[] pIdsToUse = LevelConfigure.getInstance.getProcesIdsForLevel ();
		foreach(int pId in pIdsToUse)
		{
			if(!meGameController.CuisineInfo.listPIdsIntroduced.Contains(pId))
			{
				meGameController.CuisineInfo.listPIdsIntroduced.Add(pId);
			}
		}
		EnableKitchenAppliances ();
	}
	
	public void EnableKitchenAppliances()
	{
		foreach(ApplianceIdDuo PIDduo in ApplianceMapping)
		{
			if(meGameController.CuisineInfo.listPIdsIntroduced.Contains(PIDduo.StationID))
			{
				// SendMessage calls an Activate method on any component of the appliance. With the
				// default options, Unity logs an error if no component has one.
				PIDduo.Appliance.SendMessage("Activate");
			}
		}
	}
	
	/// <summary>
	/// Returns the first mapped appliance with this process id, or null when none matches.
	/// </summary>
	public GameObject ApplianceforID(int id)
	{
		foreach(ApplianceIdDuo PIDduo in ApplianceMapping)
		{
			if(PIDduo.StationID == id)
			{
				return PIDduo.Appliance;
			}
		}
		return null;
	}
	
	
	public UIDrinkData getDrinkDataForID(int id)
	{
		foreach(UIDrinkData data in drinks)
		{
			if(data.id == id)
			{
				return data;
			}
		}
		// An unknown id falls back to the first drink, so drinks must not be empty. The icon
		// lookup below does the same.
		return drinks[0];
	}
	
	public Sprite getDrinkIconForID(int id)
	{
		foreach(UIDrinkData data in drinks)
		{
			if(data.id == id)
			{
				return data.icon;
			}
		}
		return drinks[0].icon;
	}
	
	
	public int getDrinkCoinsForID(int id)
	{
		foreach(UIDrinkData data in drinks)
		{
			if(data.id == id)
			{
				return data.coins;
			}
		}
		// Unlike the data and icon lookups, an unknown id yields 0 coins, not the first drink's
		// value.
		return 0;
	}
	
	public int getSoupCoinsForID(int processID)
	{
		int upgradeLevel ;
		// Process 0 reads the upgrade table of raw item 3, and every other process reads that of
		// raw item 2. The saved upgrade level indexes that table: level 1 returns coinsPerPotion
		// of entry [1].
		if(processID == 0)
		{
			upgradeLevel = meContainer.Contain.GetItemUpgradeLevelByID(3);
			return meLevelController.instance.getLevelUpgrade(3)[upgradeLevel].coinsPerPotion;
		}
		else
		{
			upgradeLevel = meContainer.Contain.GetItemUpgradeLevelByID(2);
			return meLevelController.instance.getLevelUpgrade(2)[upgradeLevel].coinsPerPotion;
		}
	}

	
	/// <summary>
	/// Enabling shows the Effects child, hides the Lock child and turns the BoxCollider on;
	/// disabling does the reverse. Missing Lock or Effects children are skipped, but refObj needs a
	/// BoxCollider.
	/// </summary>
	public void SetLocks(GameObject refObj , bool isEnabled)
	{
		lockObject = getLockObject(refObj);
		GameObject effObject = getEffectsObject(refObj);
		if(isEnabled)
		{	
			if(effObject != null)effObject.SetActive(true);
			if(lockObject != null)lockObject.SetActive(false);
			UpdateColliders (refObj, true);
		}
		else
		{
			if(effObject != null)effObject.SetActive(false);
			if(lockObject != null)lockObject.SetActive(true);
			UpdateColliders (refObj, false);
		}
	}
	
	/// <summary>
	/// Same as the two-argument overload, plus it activates openCover when enabling. openCover is
	/// left as it is when disabling.
	/// </summary>
	public void SetLocks(GameObject refObj , GameObject openCover, bool isEnabled)
	{
		lockObject = getLockObject(refObj);
		GameObject effObject = getEffectsObject(refObj);
		if(isEnabled)
		{	
			if(effObject != null)effObject.SetActive(true);
			if(lockObject != null)lockObject.SetActive(false);
			UpdateColliders (refObj, true);
			if(openCover != null)
				openCover.SetActive(true);
		}
		else
		{
			if(effObject != null)effObject.SetActive(false);
			if(lockObject != null)lockObject.SetActive(true);
			UpdateColliders (refObj, false);
		}
	}
	
	private void UpdateColliders(GameObject obj, bool enabled)
	{
		BoxCollider coll = obj.GetComponent<BoxCollider>();
		if (enabled) {
			coll.enabled = true;
		} else {
			coll.enabled = false;
		}
	}
	
	private GameObject getLockObject(GameObject refObj)
	{
		// Looks only for a direct child named Lock, not a deeper descendant.
		Transform foundLockTransform = refObj.transform.FindChild("Lock");
		if(foundLockTransform != null)
		{
			return foundLockTransform.gameObject;
		}
		return null;
	}
	
	private GameObject getEffectsObject(GameObject refObj){
		Transform foundEffectsTransform = refObj.transform.FindChild("Effects");
		if(foundEffectsTransform != null)
		{
			return foundEffectsTransform.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Each renderer gets the sprite for its decor slot's current upgrade level, so that level must
	/// be a valid index into the slot's upgrades array.
	/// </summary>
	public void SetUpgradedKitchen()
	{
		
		foreach (SpriteRenderer spr in spriteSeats) {
			spr.sprite = decorUpgrades[1].upgrades[meGameController.CuisineInfo.decorUpgrade[1].upgradeLevel].iconSprite;
		}
		spriteCustomerTable.sprite = decorUpgrades[0].upgrades[meGameController.CuisineInfo.decorUpgrade[0].upgradeLevel].iconSprite;
		spriteCarpet.sprite = decorUpgrades[2].upgrades[meGameController.CuisineInfo.decorUpgrade[2].upgradeLevel].iconSprite;


		foreach(SpriteRenderer spr in spritePlants)
		{
			spr.sprite = decorUpgrades[3].upgrades[meGameController.CuisineInfo.decorUpgrade[3].upgradeLevel].iconSprite;
		}
		
		// Reset before summing because this runs on every onInGame event. Without the reset, the
		// bonus would keep growing from level to level.
		meCustomerGenerator.CGenerator.decorUpgradePercent = 0;

		for(int i = 0; i < decorUpgrades.Length;i++)
		{
			// Sums the bonuses of all levels below the current one. A slot at level 2 with
			// increases 5, 10, 15 adds 5 + 10 = 15, and level 0 adds nothing.
			for(int j = 0 ;j< meGameController.CuisineInfo.decorUpgrade[i].upgradeLevel;j++)
			{
				meCustomerGenerator.CGenerator.decorUpgradePercent += decorUpgrades[i].upgrades[j].patienceLevelPercentIncrease;
			}
		}

		// The Coastal kitchen adds its own decor step. The cast assumes the geometry's controller
		// is a meCoastalKitchenController whenever that cuisine is current.
		if(meGameController.CurrentCusine == EnumCusine.Coastal)
		{
			meCoastalKitchenController coastal = (meCoastalKitchenController)meSectionGeomatry.geomatry.kitchenController;
			coastal.SetUpgradedKitchen_();
		}
	}
	
	[System.Serializable]
	public class StationsColliders
	{
		public int stationID;
		public GameObject obj;
		public GameObject alternateObject;
	}
}

[System.Serializable]
public class DecorUpgrade
{
	public Sprite iconSprite;
	public int 	levelAvailableOn;
	public int	coinCost;
	public int	patienceLevelPercentIncrease;
	public bool isUpgradableViaVid;
}

[System.Serializable]
public class ApplianceIdDuo
{
	public GameObject Appliance;
	public int StationID;
}

[System.Serializable]
public class UIDecorUpgrades
{
	public string DecorName;
	public DataConst.enDecor type;
	public DecorUpgrade[] upgrades;
}
[System.Serializable]
public class UIDrinkData
{
	public string Name;
	public int		id;
	public Sprite 	icon;
	public Sprite	showIcon;
	public bool 	isSpecialDrink;
	public int 		coins;
	/// <summary>
	/// Shown in the inspector as a slider limited to 20 to 50.
	/// </summary>
	[Range(20f,50f)]
	public int		PercentOfCustomerIncrease;
	public int		MininimAdditon;
	
}
