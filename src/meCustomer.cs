/*
 * Runs one seated customer from arrival to exit. After an order delay it shows the requested food
 * and optional drink, counts down a patience timer, reacts to being served, and then either pays
 * or leaves angry before destroying itself. Start loads cuisine-specific timings and runs
 * ShowOrder, which calls Order; Order starts CustomerAction, the countdown that also launches
 * CustomerAnimation for the sad and angry reactions. The public Eat and Drink methods either
 * extend the timer or, once the whole order is met, call KickCustomer, which schedules Disappear
 * and the OutAndDissappear coroutine that pays through the location or frees the seat. Spine
 * animation events chain the idle, mood and after-meal loops, and the remaining wait time in
 * cutomerValues is the state most methods read and change.
 */
using System.Collections;
using UnityEngine;
using meInterface;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class meCustomer : MonoBehaviour,meInterface.IReference
{
    public Effects customerVFX;
	/// <summary>
	/// Cast to meCustomerLocation when coins are paid or the UI is hidden, so an object of another
	/// type makes that cast throw.
	/// </summary>
	public IReference locationRef;
	public int iCustomerID;
	public Slider cWaitingBar;
	
	#region Animations
	[Spine.Unity.SpineAnimation]
	public string idleAnimation;

	[Spine.Unity.SpineAnimation]
	public string idleAnimationAlt;

	[Spine.Unity.SpineAnimation]
	public string eatAnimation;

	[Spine.Unity.SpineAnimation]
	public string drinkAnimation;

	[Spine.Unity.SpineAnimation]
	public string happyAnimation;

	[Spine.Unity.SpineAnimation]
	public string sadAnimation;

	[Spine.Unity.SpineAnimation]
	public string sadAnimationAlt;

	[Spine.Unity.SpineAnimation]
	public string angryAnimation;

	[Spine.Unity.SpineAnimation]
	public string angryAnimationAlt;

	[Spine.Unity.SpineAnimation]
	public string angryLeaveAnimation;

	[Spine.Unity.SpineAnimation]
	public string orderAnimation;
	#endregion

	public int customerId;
	public string customerName;
	public int indroducedInLevel;
	private int itemID;
	private int drinkID;
	public CustomerVariables cutomerValues;
	public CustomerVariables[] cutomerCuisineSpecificValues;
	/// <summary>
	/// Assigned 66% of the wait time when CustomerAction starts; no method here reads it
	/// afterwards.
	/// </summary>
	private float sadAnimationTime=0;
	private float angerAnimationTime=0;
	public int customerTipPercent;
	/// <summary>
	/// Wait time captured when CustomerAction starts, after the decor bonus is added;
	/// IncreaseTimeforFoodItem and IncreaseTimeforDrink never raise the timer above it.
	/// </summary>
	private float MaxWaitTime;
	private GameObject canvasObject;
	private meItem itemsHolding;
	private meComboItem comboItemHolding;
	/// <summary>
	/// Written through the IsComboItemHolding property, whose setter also lengthens the wait time.
	/// </summary>
	private bool isComboItemHolding= false;
	private meSeat cSeat;
	private bool isAte=false;
	private bool isCustomerAskingForDrink = false;
	private bool isDrinkingDone =false;
	private TableObject tableObject;
	private iObjects foodObject;
	/// <summary>
	/// True between PointerDown and PointerUp; LongPressEvent checks it so that a released press
	/// does not open the recipe popup.
	/// </summary>
	private bool longPressOn;

	public CustomerAudioClips customerAudioClips;
	public Spine.Unity.SkeletonAnimation customerSkeleton;
	private AudioSource source;
	private bool isOrderHasAddOn = false;
	/// <summary>
	/// Non-zero means the ordered item carries a coastal add-on, and getItemSprite then picks the
	/// add-on texture.
	/// </summary>
	private int costal_AddOn = 0;

	/// <summary>
	/// Name of the Spine animation that started most recently, compared against completing
	/// animations to count repeated loops.
	/// </summary>
	private string animationReference;

	#region to report analytics
		/// <summary>
		/// Both stamped in Order; KickCustomer measures the serve time from the first, and Eat
		/// measures food-only orders from the second.
		/// </summary>
		private DateTime customerServeTimeWithDrink;
		private DateTime customerServeTimeWODrink;
		private Coroutine  customerCoroutine;
	#endregion

	#region enum's
	public enum CustomerState{
		Idle,
		Eating,
		Drinking,
		Paying
	}
	#endregion

	/// <summary>
	/// Number of consecutive completions of the current animation; the idle and idleAlt swap
	/// happens when it reads 2.
	/// </summary>
	private int loopCount = 0;

	/// <summary>
	/// Each flag holds its mood animation to one play until Eat or Drink clears it, so a customer
	/// can sulk again after a partial serve.
	/// </summary>
	private bool canPlaySad = false;
	private bool canPlayAngry = false;

    /// <summary>
    /// Remaining-wait threshold in seconds below which the after-meal animation is sad, set to 66%
    /// of the base cuisine wait time.
    /// </summary>
    public float customerSadTime { get; set; }

    /// <summary>
    /// Remaining-wait threshold below which the after-meal animation is angry, set to 33% of the
    /// base cuisine wait time.
    /// </summary>
    public float customerAngryTime { get; set; }

    public CustomerState customerState;

	public bool isOrderNeedAddOn(){
		return isOrderHasAddOn;
	}

	public int getCoastalAddon{
		get{
			return costal_AddOn;
		}
	}
	
	/// <summary>
	/// Fills the order bubble on the table; tableObject must be set first through
	/// SetTableObjectRef. A null sprite means a drink-only order, so any held food is cleared.
	/// </summary>
	public void SetTableObject(Sprite objectSprite, bool isDrink, int DrinkID)
	{
		if(objectSprite == null)
		{
			foodObject = null;
			itemsHolding = null;
		}	
		isCustomerAskingForDrink = isDrink;

		// The drink icon sprite is fetched from the kitchen controller only when a drink is part
		// of the order.
		tableObject.drinkObject.SetActive(isDrink);

		if(isDrink){									//Set Icons on Customer speech for drinks
			tableObject.drinkObject.GetComponent<SpriteRenderer>().sprite = meSectionGeomatry.geomatry.kitchenController.getDrinkIconForID(DrinkID);
		}
		drinkID = DrinkID;
        tableObject.itemImage.sprite = objectSprite;
		// With no food, the drink icon sits centred at a larger scale (0.4 for Southern, 0.3
		// otherwise); beside a food item it shrinks to 0.2.
		if(objectSprite == null){
			tableObject.drinkObject.transform.localPosition = new Vector3(0,0.01f,-0.1f);
			if(meGameController.CurrentCusine == EnumCusine.Southern){
				tableObject.drinkObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
			}else{
				tableObject.drinkObject.transform.localScale = new Vector3(0.3f,0.3f,1);
			}
		}else{
			tableObject.drinkObject.transform.localScale = new Vector3(0.2f,0.2f,1);
		}
		if(!isDrink){
			// A drink pushes the food image 0.05 to the left so the two icons do not overlap.
			tableObject.itemImage.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
		}else{
			tableObject.itemImage.transform.localPosition = new Vector3(-0.05f, 0.0f, -0.01f);
		}

		if(objectSprite != null && isDrink){
			if(meGameController.CurrentCusine == EnumCusine.Coastal){
				tableObject.drinkObject.transform.localPosition = new Vector3(0.22f,-0.15f,-0.6f);
			}else{
				tableObject.drinkObject.transform.localPosition = new Vector3(0.22f,-0.07f,-0.6f);
			}
		}

		// The chutney markers exist only on some tables; for a drink-only order both are hidden
		// and the method returns early.
		if(tableObject.redChatni != null){
			if(isDrink && objectSprite == null){
				tableObject.redChatni.SetActive(false);
				tableObject.greenChatni.SetActive(false);
				return;
			}

			// A single item shows the red marker when it has an add-on, and a combo shows the
			// green one; a combo turns red off again.
			if(itemsHolding != null){
				tableObject.redChatni.SetActive(itemsHolding.hasAddOn);
				tableObject.greenChatni.SetActive(false);
			}

			if(comboItemHolding != null){
				tableObject.redChatni.SetActive(false);
				tableObject.greenChatni.SetActive(comboItemHolding.hasAddOn);
			}else{
				tableObject.greenChatni.SetActive(false);
			}
			tableObject.greenChatni.transform.localPosition = new Vector3(0.0f, 0.0f, -0.18f);
			tableObject.redChatni.transform.localPosition = new Vector3(0.0f, 0.0f, -0.18f);
		}
    }
	
	public int GetDrinkID(){
		return drinkID;
	}

    public void DeactivateTableObject()
	{
        tableObject.Hide();
	}

	/// <summary>
	/// Both thresholds scale the current wait time, so the result depends on when they are called:
	/// a wait of 30 gives 19.8 for sad and 9.9 for angry.
	/// </summary>
	private float getSadTime(){
		return cutomerValues.customerWaitTime * 0.66f;
	}

	private float getAngryTime(){
		return cutomerValues.customerWaitTime * 0.33f;
	}

	/// <summary>
	/// Hides the drink icon only while the seat still reports a customer.
	/// </summary>
	public void DeactivateDrinkObject(){
		meCustomer cSeatHolder = cSeat.getCustomer();
		if(cSeatHolder!=null){
			tableObject.drinkObject.SetActive(false);
		}
	}


	/// <summary>
	/// Order of steps: cuisine values must load before the order delay is read. The order animation
	/// is scheduled 2 seconds before ShowOrder ends.
	/// </summary>
	void Start(){
		source = GetComponent<AudioSource>();
		canvasObject = getCanvasObject();

		if(canvasObject  != null)
		{
			canvasObject.SetActive(false);
		}
		SetCustomerDataAccordingToCusine();

		// With an order time of 5, ThinkForOrder fires at 3 seconds and Order at about 5; an order
		// time under 2 gives a negative delay.
		Invoke("ThinkForOrder",cutomerValues.customerOrderTime - 2);
		StartCoroutine(ShowOrder());

		// OnDestroy removes these handlers so the skeleton holds no reference to a destroyed
		// customer.
		customerSkeleton.state.Complete += CustomerSkeleton_state_Complete;
		customerSkeleton.state.Start+=CustomerSkeleton_state_Start;
		lastAnimation = new List<string>();
	}

	public List<string> lastAnimation;

	private void CustomerSkeleton_state_Start(Spine.TrackEntry trackEntry)
	{
		lastAnimation.Add(trackEntry.Animation.Name);
		animationReference =trackEntry.Animation.Name;
	}

	/// <summary>
	/// Chains animations: sad and angry roll into their looping alternates, idle swaps with
	/// idleAlt, and eating or drinking ends in a mood pose chosen from the remaining wait.
	/// </summary>
	private void CustomerSkeleton_state_Complete(Spine.TrackEntry trackEntry)
	{
		// The counter rises while the same animation keeps completing and restarts at 1 when a
		// different one finished.
		if(animationReference == trackEntry.Animation.Name){
			loopCount++;
		}else{
			loopCount = 1;
		}

		if(trackEntry.Animation.Name.Equals(sadAnimation))
		{
			customerSkeleton.state.SetAnimation(0,sadAnimationAlt,true);
		}
		if(trackEntry.Animation.Name.Equals(angryAnimation))
		{
			customerSkeleton.state.SetAnimation(0,angryAnimationAlt,true);
		}

		// The swap to the alternate idle happens only when an alternate idle name is set.
		if(idleAnimationAlt != string.Empty && trackEntry.Animation.Name.Equals(idleAnimation)&& loopCount==2){
			customerSkeleton.state.SetAnimation(0,idleAnimationAlt,true);

		}else if(trackEntry.Animation.Name.Equals(idleAnimationAlt) && loopCount==2){
			customerSkeleton.state.SetAnimation(0,idleAnimation,true);
		}

		if(trackEntry.Animation.Name.Equals(drinkAnimation) || trackEntry.Animation.Name.Equals(eatAnimation))
		{
			// Example with base wait 30 (sad 19.8, angry 9.9): a remaining 15 seconds gives
			// sadAlt, 5 gives angryAlt, and 25 returns to idle.
			if(cutomerValues.customerWaitTime > customerAngryTime && cutomerValues.customerWaitTime <= customerSadTime)
			{
				customerSkeleton.state.SetAnimation(0,sadAnimationAlt,true);
			}
			else if(cutomerValues.customerWaitTime <= customerAngryTime)
			{
				customerSkeleton.state.SetAnimation(0,angryAnimationAlt,true);
			}
			else
			{
				customerState = CustomerState.Idle;
				customerSkeleton.state.SetAnimation(0,idleAnimation,true);
			}
		}
	}

	/// <summary>
	/// Counts the order delay down frame by frame and stops counting while the game is paused, so
	/// pausing delays the order.
	/// </summary>
	IEnumerator ShowOrder(){
		while(cutomerValues.customerOrderTime > 0){
			if(meGameController.controller.gameState != meGameController.GameState.Pause){
				cutomerValues.customerOrderTime -= Time.deltaTime;
			}
			yield return null;
		}
		Order();
	}

	private void OnDestroy()
	{
		customerSkeleton.state.Complete -= CustomerSkeleton_state_Complete;
		customerSkeleton.state.Start -= CustomerSkeleton_state_Start;
	}

	void ThinkForOrder(){
		meAudioController.Instance.PlayLocationAudio(source,customerAudioClips.orderClip,false);
		customerSkeleton.state.SetAnimation(0,orderAnimation,false);
	}

	public void SetTableObjectRef(){
		tableObject = cSeat.location.tableObject;
	}

	public int currentItemId{ get{ return itemID; } }

	public meSeat currentSeat{
		set{
			cSeat = value;
		}
	}


	/// <summary>
	/// Turns the customer into an active order: it shows the bubble and timer, adds the decor bonus
	/// and starts the patience countdown.
	/// </summary>
	void Order(){
		customerServeTimeWithDrink = DateTime.Now;
		customerServeTimeWODrink = DateTime.Now;
		if(canvasObject != null)
		{
			canvasObject.SetActive(true);
		}
		customerSkeleton.state.SetAnimation(0,idleAnimation,true);
		customerState = CustomerState.Idle;
		tableObject.Show();
		tableObject.itemImage.gameObject.SetActive(true);
		// The decor upgrade is a percentage bonus: a wait of 30 with 20 percent becomes 30 + 30 ×
		// 0.2 = 36.
		cutomerValues.customerWaitTime = cutomerValues.customerWaitTime + (cutomerValues.customerWaitTime * (meCustomerGenerator.CGenerator.decorUpgradePercent * 0.01f));
		// The handle is kept so that KickCustomer can stop the countdown when the order is met.
		customerCoroutine = StartCoroutine(CustomerAction());
		meCustomerGenerator.CGenerator.TotalCustomersApper++;
		// Enables input on the seat location only once the order is visible.
		cSeat.location.LocationCollider(true);
	}

	/// <summary>
	/// Finds the direct child named InGameTimer; the timer UI is optional, so null is returned when
	/// it is absent.
	/// </summary>
	GameObject getCanvasObject()
	{
		Transform tr = gameObject.transform.FindChild("InGameTimer");
		if(tr != null)
			return tr.gameObject;
		else
			return null;
	}

	public void SetLocationReference(IReference lRef){
		locationRef = lRef;
	}

	public void SetItem(meItem item){
		itemsHolding = item;
	}

	/// <summary>
	/// Takes either a combo or a single item from the wrapper, records whether it has an add-on,
	/// and ignores null.
	/// </summary>
	public void SetItem(iObjects item){
		if(item == null ){
			return;
		}

		foodObject = item;
		if(item.isComboitem){
			comboItemHolding = item.comboItem;
			IsComboItemHolding = true;
			isOrderHasAddOn = item.comboItem.hasAddOn;
		}
		else{
			itemsHolding = item.item;
			isOrderHasAddOn = item.item.hasAddOn;
		}

		// Copies the coastal add-on so that getItemSprite and getCoastalAddon can read it.
		costal_AddOn = foodObject.coastal_AddOn;
	}

	/// <summary>
	/// Each set lengthens the wait by half, for example 30 to 45, whatever value is assigned.
	/// </summary>
	public bool IsComboItemHolding{
		get{
			return isComboItemHolding;
		}
		set{
			isComboItemHolding = value;

			cutomerValues.customerWaitTime = cutomerValues.customerWaitTime + ( cutomerValues.customerWaitTime / 2 );
		}
	}

	/// <summary>
	/// Returns the drink ID only for orders without a single food item; otherwise it returns -1.
	/// </summary>
	public int GetDrink(){
		if(itemsHolding != null){
			return -1;
		}else if(isCustomerAskingForDrink){
			return drinkID;
		}else{
			return -1;
		}
	}

	public meItem getItem(){
		return itemsHolding;
	}

	public iObjects getItemObject(){
		return foodObject;
	}

	/// <summary>
	/// Marks the drink as served. The customer leaves once food has been eaten or when no food was
	/// ordered; otherwise the timer is extended and the mood reactions are re-armed.
	/// </summary>
	public void Drink()
	{
		meAudioController.Instance.PlayLocationAudio(source,customerAudioClips.drinkClip,false);
		customerState =CustomerState.Drinking;
		isDrinkingDone = true;
		DeactivateDrinkObject();

		if(foodObject != null && isAte){
			KickCustomer();

		}else if(itemsHolding != null && isAte){
			KickCustomer();

		}else if(foodObject == null && itemsHolding == null){
			KickCustomer();
			
		}else{
			IncreaseTimeforDrink();
			canPlaySad = false;
			canPlayAngry = false;
		}

		// Drink ID 0 plays the drink animation and any other ID plays the eat animation; the
		// Complete handler then picks the next pose.
		if(GetDrinkID()== 0)
		{
			customerSkeleton.state.SetAnimation(0,drinkAnimation,false);
		}
		else
		{
			customerSkeleton.state.SetAnimation(0,eatAnimation,false);
		}
	}

	/// <summary>
	/// Ends the visit as served: it logs the serve time since Order, hides the UI, and after the
	/// eating time runs Disappear.
	/// </summary>
	void KickCustomer(){
		TimeSpan tp = DateTime.Now - customerServeTimeWithDrink;
		meCustomerGenerator.CGenerator.customerServeTimeDeltaWithDrink.Add((int)tp.TotalSeconds);
		DisableUI();
		Invoke("Disappear", cutomerValues.customerEatingTime);
		customerVFX.PlayHappyEffect();
		meAudioController.Instance.PlayLocationAudio(source,customerAudioClips.exitClip,false);
		// The stored coroutine is CustomerAction, so stopping it keeps the countdown from making
		// the customer leave angry.
		if(customerCoroutine!=null){
			StopCoroutine(customerCoroutine);
		}
	}

	/// <summary>
	/// Counts the delay down only during normal play outside the trash tutorial, then invokes the
	/// named method once when the customer is neither eating nor drinking. The loop keeps yielding
	/// afterwards.
	/// </summary>
	IEnumerator WaitAndExecute(float delay,string functionName){
		bool executedOnce = false;
		while(true){
			if(!UIRoot.root.tutorial.isTrashTutorial){
				if(!executedOnce && meGameController.controller.gameState == meGameController.GameState.InGame){
					if(delay > 0f){
						delay -=Time.deltaTime;
					}else{
						if(customerState != CustomerState.Drinking && customerState != CustomerState.Eating){
							executedOnce = true;
							Invoke(functionName,0f);
						}
					}
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Polls the patience bar each frame during play and triggers each mood animation at most once
	/// per arming.
	/// </summary>
	IEnumerator CustomerAnimation(){
		while(true){
			if(!UIRoot.root.tutorial.isTrashTutorial){
				if(meGameController.controller.gameState == meGameController.GameState.InGame){
					// Rounds to two decimals: 20 of 36 is 0.5556, which rounds to 0.56 and plays
					// sad. The exact values 0.33, 0.66 and 0 match neither band.
					float progressbar = (float)Math.Round((double)cWaitingBar.normalizedValue,2);
					if(customerState != CustomerState.Drinking && customerState != CustomerState.Eating){
						if(progressbar >0.33f && progressbar < 0.66f && !canPlaySad){
							PlaySad ();
	                   		canPlaySad = true;
						}else if(progressbar >0f && progressbar < 0.33f && !canPlayAngry){
							PlayAngry ();
	                   		canPlayAngry = true;	
						}
					}
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Patience countdown. It fixes the maximum wait and the bar range, starts the mood poller, and
	/// then drains the wait time during play.
	/// </summary>
	IEnumerator CustomerAction(){
		MaxWaitTime = cutomerValues.customerWaitTime;
		cWaitingBar.maxValue = cutomerValues.customerWaitTime;
		cWaitingBar.value = cutomerValues.customerWaitTime;
        sadAnimationTime = getSadTime();
        // Replaces the cuisine anger time with 33% of the wait time that now includes the decor
        // bonus.
        cutomerValues.customerAngerTime = getAngryTime();
		StartCoroutine(CustomerAnimation());

		while(true){
			if(!UIRoot.root.tutorial.isTrashTutorial){
				if(meGameController.controller.gameState == meGameController.GameState.InGame){
					if(!cWaitingBar.gameObject.activeSelf){
						cWaitingBar.gameObject.SetActive(true);
					}
					// The countdown stops at or below zero; the customer leaves only if the order
					// is still unmet, and otherwise the loop keeps yielding.
					if(cutomerValues.customerWaitTime > 0f){
						cutomerValues.customerWaitTime -=Time.deltaTime;
	                    cWaitingBar.value = cutomerValues.customerWaitTime;
					}
					else if (!isCustomerOrderFilled()){
						DisappearWithoutEating();
						reportCustomerLeftAnalytics();
						//Customer Left for Angry
						cSeat.location.LocationCollider(false);
						customerSkeleton.state.SetAnimation(0,angryLeaveAnimation,false);
						meAudioController.Instance.PlayLocationAudio(source,customerAudioClips.exitClip,false);
						break;
					}
				}else if(meGameController.controller.gameState == meGameController.GameState.TutorialIngame){
					if(cWaitingBar.gameObject.activeSelf){
						cWaitingBar.gameObject.SetActive(false);
					}
				}
			}
			yield return null;
		}
	}

	void PlaySad()
	{
		meAudioController.Instance.PlayLocationAudio(source,customerAudioClips.sadClip,false);
		SetAnimation(sadAnimation, false);
	}

	/// <summary>
	/// Besides the effect and sound, this flags on the generator that a customer has gone angry.
	/// </summary>
	void PlayAngry()
	{
		customerVFX.angryEffect.SetActive(true);
		customerVFX.angryEffect.GetComponent<ParticleSystem>().Play();
		meAudioController.Instance.PlayLocationAudio(source,customerAudioClips.angryClip,false);
		SetAnimation(angryAnimation, false);
		meCustomerGenerator.CGenerator.customerGoneAngry = true;
	}

	void PlayHappyAnimation(){
		customerSkeleton.state.SetAnimation(0,happyAnimation,false);
	}

	void SetAnimation(string animation, bool isLooping)
	{
		customerSkeleton.state.SetAnimation(0,animation,isLooping);
	}

	/// <summary>
	/// Also true when the timer has already reached or passed zero.
	/// </summary>
	public bool isLastTwoSeconds(){
		if(cutomerValues.customerWaitTime <= 2){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Serves the food. The customer leaves now if no drink is pending; otherwise the timer is
	/// extended and the drink icon moves to the centre of the bubble.
	/// </summary>
	public void Eat()
	{
		meAudioController.Instance.PlayLocationAudio(source,customerAudioClips.eatingClip,false);
		customerSkeleton.state.SetAnimation(0,eatAnimation,false);
		customerState = CustomerState.Eating;
		customerVFX.angryEffect.SetActive(false);
		tableObject.itemImage.gameObject.SetActive(false);
		isAte = true;
		foodObject = null;

		// This branch runs either when the drink was already served or when no drink was ordered.
		if((isCustomerAskingForDrink && isDrinkingDone) || (!isCustomerAskingForDrink)){
			KickCustomer();

			// The food-only serve time is logged only for orders that never asked for a drink.
			if(!isCustomerAskingForDrink){
				TimeSpan tp = DateTime.Now - customerServeTimeWODrink;
				meCustomerGenerator.CGenerator.customerServeTimeDeltaWODrink.Add((int)tp.TotalSeconds);
			}

		}else if(isCustomerAskingForDrink){
			// The mood flags are cleared so the customer can react again while waiting for the
			// drink.
			canPlaySad = false;
			canPlayAngry = false;
			IncreaseTimeforFoodItem();

			//Solution Code for new drink and to get it on customer head
			tableObject.drinkObject.transform.localPosition = new Vector3(0,0.01f,-0.1f);
			// Same centred sizes as a drink-only bubble in SetTableObject.
			if(meGameController.CurrentCusine == EnumCusine.Southern){
				tableObject.drinkObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
			}else{
				tableObject.drinkObject.transform.localScale = new Vector3(0.3f,0.3f,1);
			}

			if(meGameController.CurrentCusine == EnumCusine.Southern)
            {
	            tableObject.redChatni.SetActive(false);
	            tableObject.greenChatni.SetActive(false);
            }
        }
        
        // Serving food on Coastal levels 8 and 9 marks the salad and rice tutorials finished.
        if(meGameController.CurrentCusine == EnumCusine.Coastal){
        	if(meGameController.CuisineInfo.currentLevel == 8)
        		meGameController.CuisineInfo.isSaladTutorialFinished = true;
        	if(meGameController.CuisineInfo.currentLevel == 9)
        		meGameController.CuisineInfo.isRiceTutorialFinished = true;
        }
    }

    /// <summary>
    /// Hides the order bubble and the parent object of the patience bar.
    /// </summary>
    void DisableUI()
	{
		meCustomerLocation mLocation = (meCustomerLocation)locationRef;
        DeactivateTableObject();
		cWaitingBar.gameObject.transform.parent.gameObject.SetActive (false);
	}

	void DisappearWithoutEating()
	{
		StartCoroutine(OutAndDissappear());
	}

	void Disappear()
	{
        PlayHappyAnimation();
		StartCoroutine(OutAndDissappear());
	}

	/// <summary>
	/// Exit sequence with short pauses between hiding the bubble, the out effect and destruction. A
	/// met order pays through GiveCoinsToCollet; an unmet one frees the seat and raises
	/// onCustomerDisappear.
	/// </summary>
	IEnumerator OutAndDissappear()
	{

		yield return new WaitForSeconds(0.3f);

		DeactivateTableObject();
		yield return new WaitForSeconds(0.1f);

		PlayOutVFX();

		if(isCustomerOrderFilled())
		{
			customerState = CustomerState.Paying;
			AssignTask.instance.CustomerServed(iCustomerID);
			GiveCoinsToCollet();
		}else{
			cSeat.isSeatAvailable = true;
			cSeat.SetCustomer(null);
			Events.onCustomerDisappear.Invoke();
		}
		// The 0.5 second wait lets the out effect and coins show before the object is destroyed.
		yield return new WaitForSeconds(0.5f);
		DistroyObj();
	}

	void PlayOutVFX(){
		customerVFX.outEffect.SetActive(true);
	}

	/// <summary>
	/// The customer is removed from the generator's active list before destruction, so no stale
	/// entry remains.
	/// </summary>
	void DistroyObj()
	{
		meCustomerGenerator.RemoveActiveCustomer(gameObject);
		DestroyImmediate(this.gameObject);
	}

	/// <summary>
	/// Builds a new 128×128 sprite with a centred pivot on each call, so the texture must be at
	/// least that size.
	/// </summary>
	public Sprite getItemSprite(){
        if (isComboItemHolding)
        {
			if(costal_AddOn != 0){
				return Sprite.Create(foodObject.comboItem.comboTextureWithAdOns, new Rect(0,0, 128,128), new Vector2(0.5f,0.5f) );
			}
            return Sprite.Create(comboItemHolding.comboTexture, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
        }
        else
        {
			// Single items are checked in order: a dependent-item texture first, then a coastal
			// add-on texture, then the plain cooked texture.
			if(itemsHolding.dependentItemID != -1){
				return Sprite.Create(itemsHolding.dependentTexture, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
            }else if(costal_AddOn != 0){
				return Sprite.Create(meCoastalAdons.instance.getCostalAdonTexture(foodObject.item.itemId, costal_AddOn ), new Rect(0,0, 128,128), new Vector2(0.5f,0.5f) );
			}
            return Sprite.Create(itemsHolding.getCookedTexture(), new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
        }
	}

	public void SetDrink(bool active){
		isCustomerAskingForDrink = active;
	}

	/// <summary>
	/// Still false while a requested drink is unserved; a drink-only order is met once it is drunk,
	/// and any other order is met once the food is eaten.
	/// </summary>
	public bool isCustomerOrderFilled(){
		if(isCustomerAskingForDrink && !isDrinkingDone){
			return false;
		}
		if(comboItemHolding == null && itemsHolding == null && isCustomerAskingForDrink && isDrinkingDone){
			return true;
		}
		return isAte;
	}

	/// <summary>
	/// Unlike IsAte, this is also true when no food item was ever assigned.
	/// </summary>
	public bool isCustomerAte{
		get{
			return (isAte || (itemsHolding==null && comboItemHolding==null));
		}
	}

	public bool IsAte{
		get{
			return isAte;
		}
	}

	/// <summary>
	/// Pays according to the remaining patience ratio of the bar, counts the served customer and
	/// reports the mood.
	/// </summary>
	public void GiveCoinsToCollet(){
		meCustomerLocation mLocation = (meCustomerLocation)locationRef;
		meCustomerGenerator.CGenerator.TotalServedCustomers++;

		meAudioController.Instance.PlayLocationAudio(source,customerAudioClips.payClip,false);

		// Example: 24 of 36 gives 0.667, which is above 0.66 and earns coin type 0 with the full
		// tip.
		float val = cWaitingBar.value/cWaitingBar.maxValue;

		if(val>0.66f){
            mLocation.ActivateCoin(0,true);
			mLocation.EnableCoins(true,customerTipPercent);
			meCustomerGenerator.CGenerator.TotalServedCustomersWithHighPations++;
			reportCustomerServeAnalytics("Happy");

		}else if(val>0.33f){
            mLocation.ActivateCoin(1,true);

			// At middle patience the tip is halved with integer division (15 becomes 7) unless the
			// guaranteed-tip power-up is active.
			if(mePowerUpController.getInstance.isGurantedTip){
				mLocation.EnableCoins(true,customerTipPercent);
			}else{
				mLocation.EnableCoins(true,customerTipPercent/2);
			}
			meCustomerGenerator.CGenerator.TotalServedCustomersWithMedPations++;
			reportCustomerServeAnalytics("Sad");
		}
		else{
			// At low patience with no location, nothing is paid; the seat is freed and the object
			// destroyed after 0.5 seconds.
			if(mLocation == null){
				cSeat.isSeatAvailable = true;
				cSeat.SetCustomer(null);
				Events.onCustomerDisappear.Invoke();
				Invoke("DistroyObj", 0.5f);
				return;
			}
			// At low patience, the guaranteed-tip power-up upgrades to coin type 1 with the full
			// tip; otherwise coin type 2 is shown with no coins.
			if(mePowerUpController.getInstance.isGurantedTip){
                mLocation.ActivateCoin(1,true);
				mLocation.EnableCoins(true,customerTipPercent);
				reportCustomerServeAnalytics("Angry");
			}else{
                mLocation.ActivateCoin(2,true);
				mLocation.EnableCoins(false	,0);
				reportCustomerServeAnalytics("Angry");
			}
		}
	}

	public bool isCustomerWantsaDrink(){
		if(isCustomerAskingForDrink && !isDrinkingDone){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Multiplies the remaining wait by the generator's food factor and caps it: 10 × 1.5 gives 15,
	/// kept only if it is at most MaxWaitTime.
	/// </summary>
	void IncreaseTimeforFoodItem(){
		cutomerValues.customerWaitTime = cutomerValues.customerWaitTime * meCustomerGenerator.CGenerator.food_CustomerTimeBoostPercentage;
		if(MaxWaitTime < cutomerValues.customerWaitTime){
			cutomerValues.customerWaitTime = MaxWaitTime;
		}
	}

	/// <summary>
	/// Same multiply-and-cap rule as for food, using the drink multiplier.
	/// </summary>
	void IncreaseTimeforDrink(){
		cutomerValues.customerWaitTime = cutomerValues.customerWaitTime * meCustomerGenerator.CGenerator.drink_CustomerTimeBoostMultiplier;
		if(MaxWaitTime < cutomerValues.customerWaitTime){
			cutomerValues.customerWaitTime = MaxWaitTime;
		}
	}

	/// <summary>
	/// Releasing cancels any pending long press; in the Northern level 3 tutorial it also stops the
	/// hold progress bar.
	/// </summary>
	public void PointerUp(){
		longPressOn = false;
		CancelInvoke("LongPressEvent");

		if(meGameController.controller.gameState == meGameController.GameState.TutorialIngame){
			if(meGameController.CurrentCusine == EnumCusine.Northen && meGameController.CuisineInfo.currentLevel == 3){
				TapAndHoldProgressBar.instance.StopPregressBar();
			}
		}
	}

	/// <summary>
	/// A long press fires 0.5 seconds after touch down; the Northern level 3 tutorial also shows
	/// the tap-and-hold slider.
	/// </summary>
	public void PointerDown(){
		longPressOn = true;
		Invoke("LongPressEvent",0.5f);

		if(meGameController.controller.gameState == meGameController.GameState.TutorialIngame){
			if(meGameController.CurrentCusine == EnumCusine.Northen && meGameController.CuisineInfo.currentLevel == 3){
				UIRoot.root.tutorial.tapAndHoldSlider.SetActive(true);
				TapAndHoldProgressBar.instance.StartProgressBar();
			}
		}
	}

	/// <summary>
	/// During tutorial play the long press works only in Northern level 3; every other tutorial
	/// level returns.
	/// </summary>
	void LongPressEvent(){
		if(meGameController.controller.gameState == meGameController.GameState.TutorialIngame){
			if(meGameController.CurrentCusine == EnumCusine.Northen && meGameController.CuisineInfo.currentLevel == 3){
				//Other wise skip
			}else{
				return;
			}
		}

		// While the tutorial slider is visible and its progress is at or below 0.9, the check is
		// retried every 0.5 seconds.
		if(UIRoot.root.tutorial.tapAndHoldSlider.activeSelf && TapAndHoldProgressBar.instance.TSlider.value <= 0.9f ){
			Invoke("LongPressEvent",0.5f);
			return;
		}

		// With no food left to show, only a pending drink order can open the popup.
		if(foodObject == null){
			if(isCustomerAskingForDrink){
				CheckForDrink();
			}
			return;
		}

		// Opens the recipe popup only if the press is still held and the popup is not already
		// open, and counts a read-recipe daily task.
		if(longPressOn && !UIRoot.root.popups.foodProcess.root.activeSelf){
			if(UIRoot.root == null){
				return;
			}

			if(meGameController.controller.gameState == meGameController.GameState.TutorialIngame){
				TutorialController.Instance.hideTapAndHoldTutorial();
			}
            AssignTask.instance.checkDailyTask(DailyTaskName.readRecipe, 1);
			UIRoot.root.popups.foodProcess.ShowFood(foodObject);
		}
	}

	/// <summary>
	/// Recipe popup for drinks, available only in Coastal and outside tutorial play; drink IDs
	/// other than 0 and 1 show nothing.
	/// </summary>
	void CheckForDrink(){
		if(meGameController.CurrentCusine != EnumCusine.Coastal){
			return;
		}	

		if(meGameController.controller.gameState == meGameController.GameState.TutorialIngame){
			return;
		}

		if(longPressOn && !UIRoot.root.popups.foodProcess.root.activeSelf){
			if(UIRoot.root == null){
				return;
			}
			//For drink special ID'S are 2 and 3
			iObjects holder = new iObjects();
			if(drinkID == 0){
				holder.item = LevelConfigure.getItemByID(3);	//3 for small drink
				UIRoot.root.popups.foodProcess.ShowFood(holder);
			}else if(drinkID == 1){
				holder.item = LevelConfigure.getItemByID(2);	//2 for big drink
				UIRoot.root.popups.foodProcess.ShowFood(holder);
			}
		}
	}

	/// <summary>
	/// Serve analytics are sent only for levels 1 to 3 during normal play, with the cuisine as its
	/// enum number.
	/// </summary>
	void reportCustomerServeAnalytics(string patience){
		if(LevelConfigure.getInstance.currentLevel.levelNumber <= 3)
			if(meGameController.controller.gameState == meGameController.GameState.InGame){
				meGameController.controller.pluginManager.analytics.setCustomer_Served(""+LevelConfigure.getInstance.currentLevel.levelNumber, ""+(int)meGameController.CurrentCusine, patience);
			}
	}

	/// <summary>
	/// Picks a name for the abandoned order: the combo name, then the item name, then "Drink" for
	/// drink-only orders, and otherwise "Special Item".
	/// </summary>
	void reportCustomerLeftAnalytics(){
		string itemName = null;
		if(foodObject!= null && foodObject.comboItem != null){
			itemName = foodObject.comboItem.comboItemName;

		}else if(itemsHolding != null){
			itemName = itemsHolding.itemName;

		}else if(itemsHolding == null  && isCustomerAskingForDrink){
			itemName = "Drink";

		}else{
			itemName = "Special Item";
		}

		if(LevelConfigure.getInstance.currentLevel.levelNumber <=3){
			if(meGameController.controller.gameState == meGameController.GameState.InGame){
				meGameController.controller.pluginManager.analytics.setCustomerLeft(""+LevelConfigure.getInstance.currentLevel.levelNumber, ""+(int)meGameController.CurrentCusine, itemName, ""+iCustomerID);
			}	
		}
	}

	/// <summary>
	/// Chooses the cuisine entry (index 0 by default, 1 for Southern, 2 for Coastal) and copies its
	/// four values into cutomerValues, then derives the mood thresholds.
	/// </summary>
	void SetCustomerDataAccordingToCusine(){
		int cusineVal = 0;
		if(meGameController.CurrentCusine == EnumCusine.Southern){
			cusineVal = 1;
		}
		if(meGameController.CurrentCusine == EnumCusine.Coastal){
			cusineVal = 2;
		}
		// The fields are copied one by one, so the countdowns change cutomerValues and leave the
		// array entries untouched.
		cutomerValues.customerAngerTime = cutomerCuisineSpecificValues[cusineVal].customerAngerTime;
		cutomerValues.customerEatingTime = cutomerCuisineSpecificValues[cusineVal].customerEatingTime;
		cutomerValues.customerWaitTime = cutomerCuisineSpecificValues[cusineVal].customerWaitTime;
		cutomerValues.customerOrderTime = cutomerCuisineSpecificValues[cusineVal].customerOrderTime;
		customerSadTime = getSadTime();
        customerAngryTime = getAngryTime();
	}

}
