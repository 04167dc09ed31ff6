/*
 * Tracks one customer seat's serving and payment. It checks items and drinks served against the
 * seated customer's order, adds their coin values to a running total, and pays that total plus any
 * tip when the coins are collected. Each call reads the customer from the meSeat on tableRefPoint,
 * and SetItem caches the ordered item that isValidItem and getItemID check against. A serve goes
 * through ServeItemToCustomer or ServeDrinkToCustomer, which call AddCoins. EnableCoins then works
 * out the tip and shows customerCoins, and DisableCoins pays coins plus tips and frees the seat
 * half a second later.
 */
using UnityEngine;
using System.Collections;

public class meCustomerLocation : MonoBehaviour,meInterface.IReference {

	//Refference values
	public GameObject tableRefPoint;
	/// <summary>
	/// Order item cached by SetItem from the seated customer. While it is null, getItemID returns 0
	/// and isValidItem returns false; game over sets it back to null.
	/// </summary>
	private meItem tLocationItem;

	//Coins and its variations
	public GameObject customerCoins;
	/// <summary>
	/// Start picks element 0 as customerCoins and ActivateCoin swaps it by index, so every
	/// activeSelf check below reads whichever variation was chosen last.
	/// </summary>
	public GameObject[] customerCoinsVariations;

	//Tip
	public GameObject tipObject;
	public TextMesh tipText;
	/// <summary>
	/// Optional; ShowTip toggles it only when it is assigned, showing it while the double-tip
	/// power-up is on.
	/// </summary>
	public GameObject doubleTipText;
	//Table's dirty state feedback
	public TableObject tableObject;

	//Audio
	private AudioSource source;

	//Coins and Tips
	public int coins;
	/// <summary>
	/// coins builds up over serves through AddCoins; tips is derived from it in CalculateTips, and
	/// DisableCoins pays both together.
	/// </summary>
	public int tips;

	//Location Index
	public int locationIndex;

	void OnDisable()
	{
		Events.onGameOver -=OnGameOver;
	}
	/// <summary>
	/// Subscribing on enable and unsubscribing on disable keeps a disabled location from reacting
	/// to game over.
	/// </summary>
	void OnEnable()
	{
		Events.onGameOver +=OnGameOver;
	}
	void OnGameOver()
	{
		tableObject.Hide();
		// Goes through DisableCoins rather than only hiding the pile, so coins still waiting at
		// game over are settled the same way a tap would settle them.
		if(customerCoins.activeSelf) 
		{
			DisableCoins();
		}
		
		tLocationItem = null;
	}
	// Use this for initialization
	void Start () 
	{
		// Defaults to the first coin variation, so the array needs at least one element.
		customerCoins = customerCoinsVariations[0];
		// The AudioSource is taken from the parent chain and shared with it.
		source = GetComponentInParent<AudioSource>();
	}
	
	public void LocationCollider(bool isActive)
	{
		GetComponent<BoxCollider> ().enabled = isActive;
	}
	public void  PlayLocationAudio(bool inLoop)
	{

		// Plays only when the shared source has a clip, and the loop flag is set anew on every
		// play.
		if(source.clip!=null)
		{
			source.loop = inLoop;
			source.Play();
		}
	}
	public void ActivateCoin(int index,bool activate)
	{
		customerCoins = customerCoinsVariations[index];
	}
	public void ShowTip(int tipVal)
	{
		tipObject.SetActive(true);
		tipText.text = string.Empty+tipVal;

		//--------Start : Check if PowerUp Double TIp is Active----------
		if(doubleTipText!=null)
		{
		// The badge shows the power-up state at display time, the same flag CalculateTips uses to
		// double the tip.
		if(mePowerUpController.getInstance.isDoubleTip)
		{
			doubleTipText.SetActive(true);
		}
		else
		{
			doubleTipText.SetActive(false);
		}
		}
		//--------End : Check if PowerUp Double TIp is Active-----------
	}
	public void SetItem()
	{
		// The seat owns the customer. With no customer, or a customer without an item,
		// tLocationItem keeps its previous value.
		meCustomer customer = tableRefPoint.GetComponent<meSeat> ().getCustomer ();
		if(customer== null || customer.getItem()==null)
		{
			return;
		}
		tLocationItem = customer.getItem ();
		// Gives the customer a back reference to this location, the same link SetLocationRef makes
		// without caching the item.
		customer.SetLocationReference(this);
	}
	public void SetLocationRef()
	{
		meCustomer customer = tableRefPoint.GetComponent<meSeat> ().getCustomer ();
		if(customer== null)
		{
			return;
		}
		
		customer.SetLocationReference(this);
	}
	public bool customerHasComboItem()
	{
		meCustomer customer = tableRefPoint.GetComponent<meSeat> ().getCustomer ();
		if(null!=customer)
		{
			// A combo counts only while the customer holds one and has not eaten yet.
			return (customer.IsComboItemHolding && !customer.IsAte);
		}
		return false;
	}
	public int getComboID()
	{
		meCustomer customer = tableRefPoint.GetComponent<meSeat> ().getCustomer ();
		if(customer.getItemObject ()!=null)
		{
			return (customer.getItemObject().comboItem.comboID);
		}
		// -1 signals that the customer holds no item object.
		return -1;
	}
	public int getItemID()
	{
		if(tLocationItem!=null)
		{
			return tLocationItem.itemId;
		}
		return 0;
	}
	public bool isValidItem(meItem sItem)
	{
		// Matches on itemId alone, against the item cached by SetItem.
		if(tLocationItem!=null && tLocationItem.itemId == sItem.itemId)
		{
			return true;
		}
		return false;
	}
	public void ServeItemToCustomer(meFoodItem sItem)
	{
		// A null combo object routes the call to the single-item branch.
		ServeItemToCustomer(null,sItem);
	}
	public void ServeItemToCustomer(iObjects itemObject,meFoodItem sItem)
	{

		//If coin is already avialable then cancle current action
		if(customerCoins.activeSelf)
		{
			DisableCoins();
			return;
		}

		meCustomer customer = tableRefPoint.GetComponent<meSeat>().getCustomer();

		if(null!=customer)
		{
			// Serves are refused in the customer's last two seconds; nothing is eaten or paid
			// then.
			if(!customer.isLastTwoSeconds())
			{
				if(itemObject != null)
				{
					// The combo must match both the comboID and the add-on; a mismatch does
					// nothing.
					if(customer.getItemObject().comboItem.comboID == itemObject.comboItem.comboID &&
					   customer.getItemObject().coastal_AddOn == itemObject.coastal_AddOn)
					{
						customer.Eat();
						// Each ingredient's coins come from its level-upgrade table, indexed by
						// the player's current upgrade level for that raw item. For example,
						// combo[0] at 10, combo[1] at 15 and a topping at 5 add 30.
						int dipCoinValue = meLevelController.instance.getLevelUpgrade(itemObject.comboItem.combo[0].rawItemId)[meContainer.Contain.GetItemUpgradeLevelByID(itemObject.comboItem.combo[0].rawItemId)].coinsPerPotion;
						int rawCoinValue = meLevelController.instance.getLevelUpgrade(itemObject.comboItem.combo[1].rawItemId)[meContainer.Contain.GetItemUpgradeLevelByID(itemObject.comboItem.combo[1].rawItemId)].coinsPerPotion;
						int toppingValue = GetToppingdCoin(itemObject.comboItem.coastal_AddOn);
						// The plate is cleared only after its combo data has been read for
						// payment.
						ResetPlateItem(itemObject.comboItem);
						AddCoins(dipCoinValue+rawCoinValue+toppingValue);
						if(meGameController.controller.isInGameTutorial())
						{
							meTutorialHandler.onProcessComplete();
						}
					}
				}
				else if(sItem != null)
				{
					// A single item pays only when it matches the cached order, is cooked and
					// carries the same add-on as the customer's item.
					if(isValidItem(sItem.foodItem) && sItem.currentFoodState == meFoodItem.iStates.COOKED
					    && customer.getItemObject ().coastal_AddOn == sItem.coastal_AddOn)
					{
						customer.Eat();
						int toppingValue = GetToppingdCoin(sItem.coastal_AddOn);
						AddCoins(toppingValue+meLevelController.instance.getLevelUpgrade(sItem.foodItem.rawItemId)[meContainer.Contain.GetItemUpgradeLevelByID(sItem.foodItem.rawItemId)].coinsPerPotion);
						// Destroyed after payment because the coin lookup above reads
						// sItem.foodItem.
						ResetPlateItem(sItem);
						
						if(meGameController.CurrentCusine == EnumCusine.Southern || (meGameController.CuisineInfo.currentLevel >1 && meGameController.controller.isInGameTutorial()))
						{
							meTutorialHandler.onProcessComplete();
						}
					}
				}
			}
		}
		//Level 1 Tutorial Update
		if(meGameController.controller.isInGameTutorial () && meGameController.CurrentCusine == EnumCusine.Northen && meGameController.CuisineInfo.currentLevel==1)
		{
			// During the level-1 Northen tutorial this event is sent on every call, whether or not
			// the serve succeeded.
			meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Level1_Tutorial_Served);
		}
	}
	private int GetToppingdCoin(int toppingId)
	{
		// Topping 1 is priced as item ID 9 and topping 2 as item ID 8, each at its current upgrade
		// level; any other topping ID adds nothing.
		if(toppingId==1)
		{
			return meLevelController.instance.getLevelUpgrade(9)[meContainer.Contain.GetItemUpgradeLevelByID(9)].coinsPerPotion;
		}
		else if(toppingId==2)
		{
			return meLevelController.instance.getLevelUpgrade(8)[meContainer.Contain.GetItemUpgradeLevelByID(8)].coinsPerPotion;
		}
		return 0;
	}
	public void CollectCoin()
	{
		// Pays out and hides the pile before the flying-coin effect starts.
		DisableCoins(); 

		//Start Coining Animation
		StartCoroutine("CoinToInGameHUD");
		
		//Level 1 Tutorial Update
		if(meGameController.controller.isInGameTutorial () && 
		   meGameController.CurrentCusine == EnumCusine.Northen && 
		   meGameController.CuisineInfo.currentLevel==1)
		{
			meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Level1_Tutorial_Collect);
		}
	}

	IEnumerator CoinToInGameHUD()
	{
		// Spawns five coin effects 0.15 s apart, so the last one appears 0.6 s after the first.
		int couinter=5;
		// The start position is read once from this locationIndex's HUD reference point, so every
		// coin starts from the same spot.
		Vector3 currentPos = UIRoot.root.hud.ingameHud.customerReferencePoint[locationIndex].transform.position;
		while(couinter>0)
		{
			GameObject cObj = meVFXController.PlayEffects("Coin_ToHUD",currentPos);
			cObj.GetComponent<UIFlyToPos>().FlyToPos(currentPos,UIRoot.root.hud.ingameHud.coinIcon);
			UIRoot.root.hud.PlayInGameFeedback();
			couinter--;
			yield return new WaitForSeconds(0.15f);
		}
	}
	public void ServeDrinkToCustomer(GameObject obj)
	{
		if(customerCoins.activeSelf)
		{
			DisableCoins();
			return;
		}

		if(obj==null)
			return;

		meCustomer customer = tableRefPoint.GetComponent<meSeat>().getCustomer();

		// Drinks are accepted only from a seated customer who wants one.
		if(null==customer || !customer.isCustomerWantsaDrink ())
		{
			return;
		}
		if(meGameController.CurrentCusine == EnumCusine.Coastal)
		{
			// In Coastal, an ordinary drink is priced by its own pid through getSoupCoinsForID and
			// counts toward the serve-drink daily task. A special drink is priced by the
			// customer's drink ID instead.
			if(obj.GetComponentInChildren<meDrink>().isSpecialDrink==false)
			{
				AssignTask.instance.checkDailyTask(DailyTaskName.serveDrink, 1);
				int fPid =  obj.GetComponentInChildren<meDrink>().pid;
				AddCoins(meSectionGeomatry.geomatry.kitchenController.getSoupCoinsForID(fPid));
			}
			else
			{
				AddCoins(meSectionGeomatry.geomatry.kitchenController.getDrinkCoinsForID(customer.GetDrinkID()));
			}
		}
		else
		{
			// In other cuisines, drink ID 0 pays the drink station's current coinGeneration and
			// counts for the daily task; any other ID uses the kitchen controller's drink price.
			if(customer.GetDrinkID()==0)
			{
				AssignTask.instance.checkDailyTask(DailyTaskName.serveDrink, 1);
				AddCoins(meDrinkStation.scriptDrink.defaultValue.coinGeneration);
			}
			else
			{
				Debug.Log ("Drink Coins "+meSectionGeomatry.geomatry.kitchenController.getDrinkCoinsForID(customer.GetDrinkID()));
				AddCoins(meSectionGeomatry.geomatry.kitchenController.getDrinkCoinsForID(customer.GetDrinkID()));
			}
		}
		// Every accepted drink is drunk and cleared after it has been paid.
		customer.Drink();
		ResetPlateItem(obj);
	}
	private void ResetPlateItem(meFoodItem foodItem)
	{
		// Hides the holder the item is parented to, then destroys the item at once so it is gone
		// within this frame.
		foodItem.transform.parent.gameObject.SetActive(false);
		DestroyImmediate(foodItem.gameObject);
	}
	private void ResetPlateItem(meComboItem comboFood)
	{
		meContainer.DeactivatePlate(comboFood.comboID,true);
	}
	private void ResetPlateItem(GameObject obj)
	{
		meContainer.DestroyDrink(obj);
		obj.SetActive(false);
	}
	//Called When Customer Leaves
	public void EnableCoins(bool isTipAvialable,float tipValue)
	{
		// Counts the customer as served whether or not a tip is given.
		meGameController.controller.IncrementTotalCustomerServed();
		
		if(isTipAvialable)
		{
			// The tip is computed from coins already added by serves, so EnableCoins must run
			// after them. Without a tip, tips is zeroed so an earlier tip is not paid again.
			CalculateTips(tipValue);
			AssignTask.instance.checkDailyTask(DailyTaskName.collectTip, tips);
			ShowTip(tips);
		}
		else
		{
			tips = 0;
		}
		
		customerCoins.SetActive(true);

		if(meGameController.controller.isInGameTutorial())
		{
			meTutorialHandler.onTutorialStationProcessed();
		}
	}

	public bool isCoinAvailable()
	{
		return(customerCoins.activeSelf);
	}
	//Called when Player Click on Coin
	public void DisableCoins()
	{
		// Returns early when the location or the pile is inactive, so repeated calls pay only
		// once.
		if(!gameObject.activeSelf || !customerCoins.activeSelf)
		{
			return;
		}
		if(tipObject.activeSelf)
		{
			tipObject.SetActive(false);
		}
		if(meGameController.controller.isInGameTutorial())
		{
			meTutorialHandler.onProcessComplete();
		}
		
		// After a mid-game quit, no coins or tips are credited.
		if(UIRoot.root.preLevelSelect.isGameQuitFromMiddle)
			Invoke("PlayCoinFeedback", 0.5f);
		
		if(UIRoot.root.preLevelSelect.isGameQuitFromMiddle==false)
		{
			// coins already holds the serve total, so the score gets coins plus tips (for example
			// 40 + 4 = 44), and tips are also tracked on their own.
			MeCoinCounter.IncrementCoinScore(coins+tips);
			MeCoinCounter.IncrementTipsScore(tips);
			UIFeedback.Instance.SetFeedbackAt(UIRoot.root.hud.ingameHud.customerReferencePoint[locationIndex].transform.position,false,(coins+tips),locationIndex);
			
			// PlayCoinFeedback clears coins only after 0.5 s, so the value stays readable until
			// then.
			StartCoroutine("PlayCoinFeedback");
			meAudioController.Instance.PlayLocationAudio (source, source.clip, false);
		}
		customerCoins.SetActive(false);
	}
	
	/// <summary>
	/// Waits 0.5 s so the payout feedback can show, then zeroes coins and frees the seat for the
	/// next customer.
	/// </summary>
	IEnumerator PlayCoinFeedback()
	{
		//Wait for coin story time
		yield return new WaitForSeconds(0.5f);
		
		//Reset Coin Value
		coins = 0;
		
		//Make Customer to leave
		ResetLocationRef();
	}
	//Method to Make Customer to Leave
	private void ResetLocationRef()
	{
		// Marks the seat free, drops its customer and raises onCustomerDisappear.
		meSeat tSeat = tableRefPoint.GetComponent<meSeat>();
		tSeat.isSeatAvailable=true;
		tSeat.SetCustomer(null);
		Events.onCustomerDisappear();
	}

	public void AddCoins(int coin)
	{
		// Has no upper bound; only ResetCoins and PlayCoinFeedback set coins back to zero.
		coins += coin;
	}

	public void ResetCoins()
	{
		coins = 0;
	}

	private void CalculateTips(float percent)
	{
		// percent is a percentage of coins, rounded to the nearest integer. For example, 37 coins
		// at 15 gives 5.55, which rounds to 6 and doubles to 12 with the power-up.
		tips = Mathf.RoundToInt((coins*percent)*0.01f);
		//------Start : Double Tip-------
		if(mePowerUpController.getInstance.isDoubleTip)
		{
			tips = tips*2;
		}
		//------End : Double Tip-------
	}
}
