/*
 * Drink dispenser that fills glasses one at a time up to its upgraded capacity and hands the
 * newest glass to the player. On in-game start, SetValuestoStations clears the station, reads the
 * upgrade values and sizes drinkGlases to capacity. It then starts filling according to the
 * cuisine and tutorial rules. Each ProgressBar.onDrinkDone places a glass and, while slots remain,
 * restarts filling 0.5 s later. drinkAvailableCount is both the number of glasses and the next
 * free slot, so getItem and TranformItem take glasses last-in, first-out.
 */
using UnityEngine;



public class meDrinkStation : MonoBehaviour ,IUpgradable {

	/// <summary>
	/// Set in Start to this instance; the customer location reads coinGeneration through it.
	/// </summary>
	public static meDrinkStation scriptDrink;
	public Transform initialDrinkPosition;
	public GameObject Drink;
	public GameObject drinkInChild;
	private UIKitchenItemProgress progress;
	/// <summary>
	/// Number of ready glasses, which is also the index of the next free slot in drinkGlases.
	/// </summary>
	private int drinkAvailableCount ;
	public int processID;

	public Upgrades defaultValue;
	public Upgrades[] upgrades;
	/// <summary>
	/// Lowest level number at which filling may start.
	/// </summary>
	public int iActiveLvl;

	//----Drink Glass GameObject---------
	private GameObject[] drinkGlases = new GameObject[4];

	//Audio
	public AudioSource source;
	public AudioInGame sudioInGame;

	//---Isinitial Chopping Is Available for Current Level--
	public bool isActivated=false;
	//---Isinitial Chopping Is Available for Current Level--
	public int drinkTutorialLevel = 4;

	public void Activate()
	{
		isActivated= true;
	}
	void Start()
	{
		scriptDrink = this;
		progress = (UIKitchenItemProgress)GetComponentInChildren(typeof(UIKitchenItemProgress));
		source = GetComponent<AudioSource>();
		sudioInGame  = meAudioController.Instance.getAudioData(gameObject.name);
	}

	bool isDrinkAvialableforLevel ()
	{
		// Also enables the collider only from that level on, so a station below its level cannot
		// be tapped.
		bool additionCondition = LevelConfigure.getInstance.currentLevel.levelNumber>=iActiveLvl;
		GetComponent<BoxCollider>().enabled = additionCondition;
		return additionCondition;
	}
	void SetValuestoStations()
	{
		ResetStation ();
		PlayerData.ItemUpgrades itemUpgrades =  meGameController.controller.GetApplianceUpgrade(processID, upgrades.Length-1);
		int upgradeLevel = itemUpgrades.upgradeLevel;
		defaultValue.processTime = upgrades[upgradeLevel].processTime;
		defaultValue.capacity = upgrades[upgradeLevel].capacity;
		defaultValue.coinGeneration = upgrades[upgradeLevel].coinGeneration;

		// Reallocated on each start; capacity 0 leaves an empty array and no filling starts.
		drinkGlases = new GameObject[defaultValue.capacity];
		if(drinkGlases.Length > 0)
		{
			ValidateDrink();
		}
	}
	private void ValidateDrink()
	{
		if(meGameController.CurrentCusine== EnumCusine.Northen )
		{
			// Northen starts outside the tutorial or on the drink tutorial level, and Southern
			// only outside the tutorial; other cuisines start nothing here.
			if(!meGameController.controller.isInGameTutorial() || meGameController.CuisineInfo.currentLevel== drinkTutorialLevel)
			{
				StartActions();
			}
		}
		else if(meGameController.CurrentCusine== EnumCusine.Southern && !meGameController.controller.isInGameTutorial())
		{
			StartActions();
		}
	}
	public void DisableifnotAvailforLevel()
	{
		if(!isActivated)
		{
			defaultValue.capacity=0;
		}
	}
	public void ResetStation()
	{
		// Cancelling the pending restart keeps a reset station from refilling.
		CancelInvoke("StartFillingDrink");
		drinkAvailableCount = 0;
		meDrink[] sDrink = GetComponentsInChildren<meDrink>();
		if(sDrink.Length>0)
		{
			for(int i = sDrink.Length - 1; i >= 0; i--)
			{
				// Drinks whose parent has a mePowerUpTableStation are kept.
				if(!sDrink[i].gameObject.transform.parent.gameObject.GetComponent<mePowerUpTableStation>())
				Object.DestroyObject(sDrink[i].gameObject);
			}
		}

		if(null!= drinkGlases && drinkGlases.Length>0){
			for(int i = drinkGlases.Length - 1; i >= 0; i--)
			{
				if(drinkGlases[i]!=null)
				Destroy(drinkGlases[i]);
			}
		}
		progress.StopProgressBar();
	}

	void StartActions()
	{
		ResetStation ();
		StartFillingDrink ();
	}
	void OnDisable()
	{
		Events.onInGame-=SetValuestoStations;
		ProgressBar.onDrinkDone-=MakeDrink;
		meTutorialHandler.onTutorialStart -= OnTutorialStart;
		Events.onGameOver -= OnGameOver;
	}
	void OnEnable()
	{
		Events.onInGame+=SetValuestoStations;
		ProgressBar.onDrinkDone+=MakeDrink;
		meTutorialHandler.onTutorialStart += OnTutorialStart;
		Events.onGameOver +=OnGameOver;
	}
	void OnGameOver()
	{
		if(drinkGlases!=null)
		{
			// Glasses are hidden only when the current level has reached the station's activation
			// level.
			if(meGameController.CuisineInfo.currentLevel >= scriptDrink.iActiveLvl)
			{
				foreach(GameObject drink in drinkGlases)
				{
					if(drink!=null)
					{
						drink.SetActive(false);
					}
				}
			}
		}
		ResetStation();
	}
	public void GetUpgrade()
	{
		
	}

	public void OnTutorialStart ()
	{
		SetValuestoStations();
		if(meGameController.CuisineInfo.currentLevel == drinkTutorialLevel)
		{
			defaultValue.processTime = 1;
			StartFillingDrink();
		}
	}
	//Get drink Avialble count
	public int GetAvialbleDrinkCount()
	{
		return drinkAvailableCount;
	}

	void StartFillingDrink()
	{
		if(!isDrinkAvialableforLevel()) return;
		progress.ActivateProgressBar(defaultValue.processTime,true);
	}

	void MakeDrink()
	{
		if(drinkGlases.Length>drinkAvailableCount)
		{
			// Each glass sits 0.3 units further along x than the one before it; the third glass
			// (count 2) is offset by 0.6.
			var dIncrementalvalue = drinkAvailableCount*0.3f;
			drinkGlases[drinkAvailableCount] = (GameObject)Object.Instantiate(Drink,initialDrinkPosition.position+ new Vector3(dIncrementalvalue,0.02f,0),initialDrinkPosition.transform.rotation);
			drinkGlases[drinkAvailableCount].transform.parent = this.gameObject.transform;
			drinkGlases[drinkAvailableCount].transform.localScale = drinkGlases[drinkAvailableCount].transform.localScale*0.36f;	
			drinkGlases[drinkAvailableCount].GetComponent<meDrink>().SetDrinkData(0);
			drinkAvailableCount++;

			//Run Validation again for number of drink glass should be there in my station
			if(drinkGlases.Length>drinkAvailableCount)
			{
				Invoke("StartFillingDrink",0.5f);
			}

			//Play Audio So Player would know some drink is ready
			if(sudioInGame!=null && meGameController.controller.isGameStateInGame())
			{
				meAudioController.Instance.PlayLocationAudio(source,sudioInGame.processingClip,false);
			}
		}
	}

	public GameObject getItem()
	{
		if(drinkAvailableCount>0)
		{
			// Returns the newest glass, or null when none is ready; TranformItem then moves this
			// same object.
			drinkInChild = drinkGlases[drinkAvailableCount-1];
		}
		else
		{
			drinkInChild = null;
		}
		return drinkInChild;
	}
	
	public void TranformItem(GameObject obj)
	{
		if(obj==null)
		return;

		//Play Audio on Drink is Collected from Drink Station. Player would know, Drink is Collected
		if(sudioInGame!=null)
		{
			meAudioController.Instance.PlayLocationAudio(source,sudioInGame.postProcessingClip,false);
		}

		//Transform Drink in Player Character
		drinkInChild.transform.parent = null;
		drinkInChild.transform.parent = obj.transform;
		drinkInChild.transform.localPosition = new Vector3(0f,0f,-0.5f);
		
		//Start Filling Drink after Drink IS Made
		StartFillingDrink ();
		// Filling restarts before the count drops, and the lower count frees the taken slot for
		// the next MakeDrink.
		drinkAvailableCount--;

		if(meGameController.controller.isInGameTutorial())
		{
			meTutorialHandler.onProcessComplete();
		}
	}
	//function to Consume Drink by Customer
	public void ConsumeDrink(GameObject drink)
	{
		drink.transform.parent = this.transform;
		// Puts the glass back at the position stored on its meDrink and hides it.
		drink.transform.localPosition = drink.GetComponent<meDrink> ().position;
		drink.SetActive (false);
	}
}
