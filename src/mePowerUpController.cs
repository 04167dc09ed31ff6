/*
 * Chooses the power-up offered before a level and applies it once play starts. SetPowerUpDetails
 * and SetPowerUp pick a PowerUpsData entry from the level's configured power-up and show or hide
 * the pre-level power block; isPowerUpActivated is never set true in this class. On
 * Events.onInGame the effect switches on after a delay: it sets flags or boosts stations, records
 * a daily task and removes the level from the pending power-up list. On Events.onGameOver, or
 * through ResetPowerupOnGameQuit, every flag and the selection are cleared.
 */
using UnityEngine;

public class mePowerUpController : MonoBehaviour {

	public PowerUpsData[] PowerData;
	private static mePowerUpController instance;
	private PowerUpsData selectedPower;
	public bool isPowerUpActivated = false;
	
	/// <summary>
	/// Effect flags read elsewhere. TurnOnPowerUp sets them and ResetPowerUp clears them.
	/// </summary>
	public bool isGurantedTip = false;
	public bool isNoBurn = false;
	public bool isDoubleTip = false;
	public bool isHeadStart = false;
	/// <summary>
	/// Polled in Update; setting it causes one SuccessVideoAdPlay call on the next frame.
	/// </summary>
	public bool givepowerup = false;

	public PowerUpsData SelectedPower
	{
		get{return selectedPower;}
	}
	
	void Awake () {
		instance = this;
	}

	void Update()
	{
		if (givepowerup) {
						// Cleared before the call so each request runs it once.
						givepowerup = false;
						UIRoot.root.preLevelSelect.SuccessVideoAdPlay();
				}
	}

	public static mePowerUpController getInstance
	{
		get{return instance;}
	}

	public void SetPowerUpDetails(bool isretryButn, int istars)
	{
		bool hasPowerUp = false;
		// The level counts as having a pending power-up only if its number is in lvlswithPowerUps.
		if (meGameController.CuisineInfo.lvlswithPowerUps.Count != 0) {
			hasPowerUp = meGameController.CuisineInfo.lvlswithPowerUps.Contains(LevelConfigure.getInstance.currentLevel.levelNumber);		
				}
		// A result of one star or fewer is one of the conditions for offering the power-up.
		this.SetPowerUp(istars <= 1);
		if(hasPowerUp)
						UIRoot.root.preLevelSelect.powerBlock.PowerUpLoaded();
	}

	public void SetPowerUp(bool isOneStar)
	{
		isPowerUpActivated = false;
		// Offered when the level offers it from the start or the player has at most one star, and
		// only if the level names a power-up. Otherwise the selection is cleared and the block
		// hidden.
		if(LevelConfigure.getInstance.currentLevel.isOfferedfromStart || isOneStar)
		{		
			if(LevelConfigure.getInstance.currentLevel.powerUp != EnumPowerUps.None)
			{
				GetPowerUptoLoad(LevelConfigure.getInstance.currentLevel.powerUp);
				UIRoot.root.preLevelSelect.powerBlock.SetPowerUp(selectedPower);
				return;
			}
		}
		selectedPower = null;
		UIRoot.root.preLevelSelect.powerBlock.deActivate();
	}
	
	private void GetPowerUptoLoad(EnumPowerUps pup)
	{
		// Takes the first entry of the requested type. Precooked_Meal entries must also match the
		// current cuisine. selectedPower stays null when nothing matches.
		for(int i=0;i<PowerData.Length;i++)
		{
			if(PowerData[i].typePower == pup)
			{
				if(pup == EnumPowerUps.Precooked_Meal){
					if(getCurrentCuisine() == PowerData[i].typeCusine)
					{
						selectedPower = PowerData[i];
						return;
					}
				}
				else{
					selectedPower = PowerData[i];
					return;
				}
			}
		}
		selectedPower = null;
	}

	private EnumCusine getCurrentCuisine()
	{
		return meGameController.CurrentCusine;
	}


	#region Power Up In Game
	void OnDisable()
	{
		Events.onInGame -= ApplyPowerUp;
		Events.onGameOver -= ResetPowerUp;
	}
	
	void OnEnable()
	{
		Events.onInGame += ApplyPowerUp;
		Events.onGameOver += ResetPowerUp;
	}
	
	void ApplyPowerUp()
	{
        // Tutorial levels wait 42/60 s, about 0.7 s; an active Head_Start applies at once;
        // everything else waits 3 s. Invoke finds the method by its name string, so renaming
        // TurnOnPowerUp breaks these calls.
        if (UIRoot.root.preLevelSelect.IsTutorialLevel)
        {
            Invoke("TurnOnPowerUp", 42f / 60f);
        }
        else if (isPowerUpActivated && selectedPower.typePower == EnumPowerUps.Head_Start)
        {
            TurnOnPowerUp();
        }
        else
        {
            Invoke("TurnOnPowerUp", 3f);
        }
	}

	public UIDrinkData GetSpecialDish()
	{
		UIDrinkData drink = null;
		// Only an active Precooked_Meal yields a drink, looked up by the power-up's id.
		if(! isPowerUpActivated) return drink;

		if(selectedPower.typePower == EnumPowerUps.Precooked_Meal)
		{
			drink = meSectionGeomatry.geomatry.kitchenController.getDrinkDataForID(selectedPower.id);
		}

		return drink;
	}
	
	private void TurnOnPowerUp()
	{
		// The delayed call checks activation again, so nothing applies if ResetPowerUp ran in the
		// meantime.
		if(! isPowerUpActivated) return;
		
		if(selectedPower.typePower == EnumPowerUps.Precooked_Meal)
		{
			// Needs a mePowerUpTableStation in the scene.
			mePowerUpTableStation station = (mePowerUpTableStation)FindObjectOfType(typeof (mePowerUpTableStation));
			station.SetPowerUpDrink(selectedPower.id);
			AssignTask.instance.checkDailyTask(DailyTaskName.usePremiumItem, 1);
		}
		
		if(selectedPower.typePower == EnumPowerUps.Cooking_Boost)
		{
			meStationBase[] stations = meSectionGeomatry.geomatry.kitchenController.processingStations;
			for(int i=0;i<stations.Length;i++)
			{
				// Every processing station gets the same percentage boost.
				stations[i].BoostProcessing(selectedPower.iPercentageIncrease);
			}
			AssignTask.instance.checkDailyTask(DailyTaskName.useCookingBoost, 1);
		}
		
		if(selectedPower.typePower == EnumPowerUps.Fast_Priya){
			meLevelController.instance.ActivateFastPriya(true);
			AssignTask.instance.checkDailyTask(DailyTaskName.useFastPriya, 1);
		}
		
		if(selectedPower.typePower == EnumPowerUps.Guranteed_Tip)
		{
			isGurantedTip = true;
			AssignTask.instance.checkDailyTask(DailyTaskName.useGuaranteedTip, 1);
		}
		
		// No_Burn records no daily task.
		if(selectedPower.typePower == EnumPowerUps.No_Burn)
		{
			isNoBurn = true;
		}
		
		if(selectedPower.typePower == EnumPowerUps.Double_Tip)
		{
			isDoubleTip = true;
			AssignTask.instance.checkDailyTask(DailyTaskName.useDoubleTip, 1);
		}
		
		if(selectedPower.typePower == EnumPowerUps.Head_Start)
		{	
			isHeadStart = true;
			AssignTask.instance.checkDailyTask(DailyTaskName.useHeadStart, 1);
		}

		// After removal, a later SetPowerUpDetails for this level no longer finds a pending
		// power-up.
		meGameController.CuisineInfo.lvlswithPowerUps.Remove (LevelConfigure.getInstance.currentLevel.levelNumber);
	}

	public void ResetPowerupOnGameQuit()
	{
		ResetPowerUp();
	}
	
	private void ResetPowerUp()
	{
		// Checked before selectedPower is cleared, because its type is needed to switch Fast Priya
		// off.
		if(selectedPower != null && selectedPower.typePower == EnumPowerUps.Fast_Priya ){
			meLevelController.instance.ActivateFastPriya(false);
		}
			
		isGurantedTip = false;
		selectedPower = null;
		isPowerUpActivated = false;
		isNoBurn = false;
		isDoubleTip = false;
		isHeadStart = false;
	}
	
	#endregion
}

[System.Serializable]
public class PowerUpsData
{
	public int id;
	public EnumPowerUps typePower;
	public EnumCusine typeCusine;
	public string name;
	public string details;
	public Sprite showIcon;
	public int iPercentageIncrease;
	public int coinValue;

}
