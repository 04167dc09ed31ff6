/*
 * Holds the section's kitchen controller and player anchors behind a static reference. On Start it
 * prepares the current cuisine's data, starts customer generation, builds the level lists, marks
 * the cuisine introduced and attaches the player. The market is set up one second later.
 */
using UnityEngine;

public class meSectionGeomatry : MonoBehaviour {

	public static meSectionGeomatry geomatry;
	public meKitchenControllerBase kitchenController;
	public Transform playerParent,playerTarget;

	void Awake()
	{
		geomatry = this;
	}

	public static void Init()
	{
		geomatry = FindObjectOfType<meSectionGeomatry>();	
	}

	void Start()
	{
		meGameController.playerDaya.initCuisineData(meGameController.CurrentCusine);
		meCustomerGenerator.CGenerator.OnStart();
		LevelConfigure.getInstance.AddItemsToList();
		LevelConfigure.getInstance.InitDictionary();
		Invoke ("LoadMarket",1f);
		ReportCuisineIntrduction();
		TrackInPlayer ();
	}

	void TrackInPlayer()
	{
		meLevelController.instance.PlayerObject.transform.parent = playerParent;
		PlayerController.Player.ResetPlayer ();
		PlayerController.Player.target = playerTarget;
	}

	void ReportCuisineIntrduction ()
	{
		meGameController.CuisineInfo.isCuisineIntroduced = true;
	}

	void LoadMarket()
	{
		UIRoot.root.market.SetCuisineMarket();
	}

	void LoadingComplete()
	{
		UIRoot.root.splash.Hideloading ();
	}

	public T GetObjectByType<T>()
	{
		// Returns the first station component of type T, or default when no station has one. Each
		// entry must be a GameObject for the cast to succeed.
		foreach (var item in kitchenController.stationObject){
			T setObject;
			setObject = ((GameObject)item).GetComponent<T>();
			if(setObject != null){
				return setObject;
			}
		}
		return default(T);
	}
}
