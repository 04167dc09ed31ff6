/*
 * Moves the chef through a queue of tapped targets and runs the matching kitchen action when she
 * arrives at each one. Update pushes the current target to the PolyNavAgent, handles taps, and
 * adjusts depth offsets every frame. A tap on a "targetCol" collider queues that object's child
 * "pos" point. On arrival, PlayerActionOnReach calls every station handler, and each handler acts
 * only if the reached object has its component. ChangeAnimation picks one of three Spine skeletons
 * by walking direction and appends a suffix for the plates held, so platesOnhand and the power-up
 * flags shape which animation plays and how fast.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using System;

[RequireComponent (typeof (PolyNavAgent))] // uses a required component to make sure the script never
//fails due to no PolyNavAgent
public class PlayerController : MonoBehaviour
{

	/// <summary>
	/// Assigned in Start, so it holds the most recently started instance and is null before any
	/// Start has run.
	/// </summary>
	static PlayerController player;
	public static PlayerController Player
	{
		get{ return player; }
	}

	public PlayerSide playerSide;
	/// <summary>
	/// GetDirection derives the side from the agent's rounded moving direction. Left and Right
	/// share skeleton 0, Front and Idle share skeleton 1, and Back uses skeleton 2.
	/// </summary>
	public enum PlayerSide
	{
		Left,
		Right,
		Front,
		Back,
		Idle
	}

	PolyNavAgent _agent;

	public PolyNavAgent agent
	{
		get
		{
			if(!_agent) _agent = GetComponent<PolyNavAgent>(); //caches the PolyNavAgent ref
			return _agent;
		}
	}

	/// <summary>
	/// The agent is sent to this transform every frame while isMove is true. Its position is always
	/// set to the head of playerTargetList with z forced to 0.
	/// </summary>
	[HideInInspector]
	public Transform target;
	public Transform playerObj;
	RaycastHit hit;
	meContainer contain;

    GameObject checkMarkObj;

    /// <summary>
    /// Object at the head of the queue when it was last set. Every On... handler reads it to decide
    /// whether it applies.
    /// </summary>
    GameObject curTargetObj;
	/// <summary>
	/// Indexed 0 for side runs, 1 for front and idle, and 2 for back. ChangeAnimation repoints
	/// priyaCharacter at the active entry.
	/// </summary>
	public SkeletonAnimation[] priyaSkeletonAnimations;
	public SkeletonAnimation priyaCharacter;

	public Skeleton skeleton;

	public Transform characterRoot;

	/// <summary>
	/// Receives a z offset from CheckPlayerAxis every frame.
	/// </summary>
	public PlayerPosition playerPosition;

	/// <summary>
	/// Built from touch positions only and kept between frames, so the raycast on a mouse event
	/// uses the last touch's ray.
	/// </summary>
	Ray inputRay;
	public GameObject fastPriyaVFX;

	void Start()
	{
		// The animation and audio setup below depends on contain, skeleton and the list being
		// assigned first.
		player = this;
		contain = GetComponent<meContainer> ();
		skeleton = priyaCharacter.Skeleton;
		playerTargetList = new List<PlayerTarget>();
		ChangeAnimation(PlayerSide.Idle);
        playerSource = GetComponent<AudioSource>();

        // These events only schedule ChangeDirection. The destination event switches straight to
        // idle.
        agent.OnNavigationStarted += OnNavigationStarted;
        agent.OnNavigationPointReached += OnNavigationPointReached;
        agent.OnDestinationReached += OnDestinationReached;
    }

    /// <summary>
    /// Stops movement, empties the queue and clears both flags, so no pending arrival action fires
    /// after a reset.
    /// </summary>
    public void ResetPlayer()
    {
        isMove = false;
        runOnceBool = false;
        playerTargetList.Clear();
        agent.Stop();
        transform.localPosition = new Vector3(6.193553f, -1.698108f, 0f);
        transform.localScale = new Vector3(1, 1, 1);
        if (fastPriyaVFX.activeSelf)
        {
            fastPriyaVFX.SetActive(false);
        }

        if (checkMarkObj != null)
        {
            checkMarkObj.GetComponent<meEffect>().Reset();
        }

        ChangeAnimation(PlayerSide.Idle);
    }
    void OnDestinationReached()
    {
        ChangeAnimation(PlayerSide.Idle);
    }

    void OnNavigationPointReached(Vector2 obj)
    {
        // The direction is sampled 0.15 s after the event rather than at the moment it fires.
        Invoke("ChangeDirection", 0.15f);
    }

    void OnNavigationStarted()
    {
        Invoke("ChangeDirection", 0.15f);
    }

    void ChangeDirection()
    {
        ChangeAnimation(GetDirection());
    }

    /// <summary>
    /// Each axis is rounded independently. For example, (0.8, -0.3) becomes (1, 0), which is Right.
    /// A diagonal such as (0.7, 0.7) becomes (1, 1), which matches no case and returns Idle.
    /// </summary>
    PlayerSide GetDirection()
    {
        Vector2 dir = agent.movingDirection;
        float dirX = Mathf.Round(dir.x);
        float dirY = Mathf.Round(dir.y);

        if (dirX == 0 && dirY == -1)
        {
            return PlayerSide.Front;
        }
        else if (dirX == 1 && dirY == 0)
        {
            return PlayerSide.Right;
        }
        else if (dirX == 0 && dirY == 1)
        {
            return PlayerSide.Back;
        }
        else if (dirX == -1 && dirY == 0)
        {
            return PlayerSide.Left;
        }
        else
        {
            return PlayerSide.Idle;
        }
    }

	void onAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
    }

	void OnStartAnimation(Spine.AnimationState state, int trackIndex)
	{
	}

	/// <summary>
	/// When the looping idle completes with loopCount 3, one pass of Priya_1stIdleAnim plays. When
	/// that pass completes, looping idle resumes.
	/// </summary>
	void OnCompleteAnimation (Spine.AnimationState state, int trackIndex, int loopCount) {
		if (state.GetCurrent(trackIndex).Animation.Name == "Priya_IdleAnim" && loopCount == 3) {
			priyaCharacter.state.SetAnimation (trackIndex, "Priya_1stIdleAnim",false);
		}
		else if (state.GetCurrent(trackIndex).Animation.Name == "Priya_1stIdleAnim") {
			priyaCharacter.state.SetAnimation (trackIndex, "Priya_IdleAnim",true);	
		}
	}

	/// <summary>
	/// Re-run every frame through FindDirection, so changes to platesOnhand or the power-up flags
	/// reach the animation without a new direction event.
	/// </summary>
	public void ChangeAnimation(PlayerSide side)
	{
		playerSide = side;

		// playerSide is still recorded while paused. Only the animation is cleared, and the
		// previous one is restored once play resumes and the next call runs.
		if (meGameController.controller.gameState == meGameController.GameState.Pause)
		{
			if(priyaCharacter.AnimationName != null)
			{
				priyaCharacter.AnimationName = null;
			}
			return;
		}
		switch (playerSide) {
			case PlayerSide.Left:
			case PlayerSide.Right:
				DeactivateOjects(0);
				// Side runs play at 1.2x, or at pUpSpeed (3.6 after activation) once is3xActivated
				// is set.
				priyaCharacter.timeScale = 1.2f;
				if(is3xActivated)
				{
					priyaCharacter.timeScale = pUpSpeed;
				}
                if (isFastPowerUpActive)
                {
                    fastPriyaVFX.SetActive(true);
                    if (!playerSource.isPlaying && !meGameController.playerDaya.isSFXDisabled)
					{
                        playerSource.Play();
                    }
                }

				// The skeleton is swapped before the name is set, so the name always lands on the
				// visible skeleton.
				if (priyaCharacter.GetInstanceID() != priyaSkeletonAnimations[0].GetInstanceID()) {
					priyaCharacter = priyaSkeletonAnimations [0];
				}
				if (playerSide == PlayerSide.Left ) {
					// For example, Left with only the left hand full (platesOnhand 1) gives
					// "Priya_Left_SideRunL".
					priyaCharacter.AnimationName = "Priya_Left_SideRun" + getAnimationName ();
				}
				if (playerSide == PlayerSide.Right ) {
					priyaCharacter.AnimationName = "Priya_Right_SideRun" + getAnimationName ();
				}

			break;
			case PlayerSide.Front:
			case PlayerSide.Idle:
				DeactivateOjects (1);
				if (priyaCharacter.GetInstanceID() != priyaSkeletonAnimations[1].GetInstanceID())
				{
					priyaCharacter = priyaSkeletonAnimations[1];
				}
				if(playerSide == PlayerSide.Front)
				{
                    if (isFastPowerUpActive)
                    {
                        priyaCharacter.timeScale = pUpSpeed;
                        fastPriyaVFX.SetActive(true);
                        if (!playerSource.isPlaying && !meGameController.playerDaya.isSFXDisabled)
					{
                            playerSource.Play();
                        }
                    }
                    // The final front run speed is 1.2, or pUpSpeed when is3xActivated is set.
                    priyaCharacter.timeScale = 1.2f;
					if(is3xActivated)
					{
						priyaCharacter.timeScale = pUpSpeed;
					}

					if (priyaCharacter.AnimationName != "Priya_FrontRunAnim" + getAnimationName ())
					{
						priyaCharacter.AnimationName = "Priya_FrontRunAnim" + getAnimationName();
					}
				}
				if(playerSide == PlayerSide.Idle)
				{
                    // Becoming idle stops the power-up run sound. The VFX is not turned off here.
                    if (isFastPowerUpActive && playerSource.isPlaying)
                    {
                        playerSource.Stop();
                    }
                    priyaCharacter.timeScale = 1f;
					if(is3xActivated)
					{
						// With pUpSpeed at 3.6, idle plays at 1.2x.
						priyaCharacter.timeScale = pUpSpeed / 3;
					}
					if (priyaCharacter.AnimationName != "Priya_IdleAnim" + getAnimationName ()) {
						priyaCharacter.AnimationName = "Priya_IdleAnim" + getAnimationName ();
					}
				}
				break;
			case PlayerSide.Back:
                if (isFastPowerUpActive)
                {
                    priyaCharacter.timeScale = pUpSpeed;
                    fastPriyaVFX.SetActive(true);
                    if (!playerSource.isPlaying && !meGameController.playerDaya.isSFXDisabled)
					{
                        playerSource.Play();
                    }
                }
                
				DeactivateOjects (2);
				if (priyaCharacter.GetInstanceID() != priyaSkeletonAnimations[2].GetInstanceID()) {
					priyaCharacter = priyaSkeletonAnimations [2];
				}

				// Back runs use the mirrored suffix table from getAnimationNameBack.
				if(priyaCharacter.AnimationName != "Priya_BackRunAnim" + getAnimationNameBack ())
				{
					priyaCharacter.AnimationName = "Priya_BackRunAnim" + getAnimationNameBack ();
				}

			break;
		}
	}
	/// <summary>
	/// Enables only the skeleton object at index and disables all the others.
	/// </summary>
	void DeactivateOjects(int index)
	{
		for (int i = 0; i < priyaSkeletonAnimations.Length; i++) {
			if(i == index){
				priyaSkeletonAnimations[i].gameObject.SetActive(true);
			}
			else
				priyaSkeletonAnimations[i].gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Maps platesOnhand to a suffix: 0 gives "", 1 (left) gives "L", 2 (right) gives "R", and 3
	/// (both) gives "B". CheckHandStatus only produces values 0 to 3.
	/// </summary>
	string getAnimationName()
	{
		switch (platesOnhand) {
			case 0:
				return string.Empty;
			case 1:
				return "L";
			case 2:
				return "R";
			case 3:
				return "B";
		}
		return null;
	}
	/// <summary>
	/// Same as getAnimationName but with L and R swapped: a left-hand plate gives "R" and a
	/// right-hand plate gives "L".
	/// </summary>
	string getAnimationNameBack()
	{
		switch (platesOnhand) {
		case 0:
			return string.Empty;
		case 1:
			return "R";
		case 2:
			return "L";
		case 3:
			return "B";
		}
		return null;
	}

	int actionIndex;
	/// <summary>
	/// Recomputed from isLeft and isRight by CheckHandStatus.
	/// </summary>
	int platesOnhand;

	/// <summary>
	/// isMove drives SetDestination in Update. runOnceBool lets the arrival action fire only once
	/// per target.
	/// </summary>
	public bool isMove;
	public bool runOnceBool;

	public bool isLeft;
	public bool isRight;

	void DisableRest(PlayerSide currentSide)
	{
	}

	/// <summary>
	/// This writes _agent directly, so it depends on the agent property having cached the
	/// component; Start does that. Turning the power-up on gives a max speed of 20. Turning it off
	/// gives 9 and sets is3xActivated.
	/// </summary>
	public void ActivatePriyaPowerUp(bool activate)
	{
        isFastPowerUpActive = activate;
		if(activate)
		{
			pUpSpeed = 3.6f;
			_agent.maxSpeed = 20;
		}
		else
		{
			is3xActivated = true;
			_agent.maxSpeed = 9;
		}
	}

	private bool is3xActivated;
	private float pUpSpeed;
	private float tempMaxSpeed;
	private AudioSource playerSource;
	private bool isFastPowerUpActive;
	private string[] idleAnimations = new string[] { "Priya_1stIdleAnim", "Priya_2ndIdleAnim" };
	/// <summary>
	/// Order each frame: steer toward the target, refresh the animation, handle taps and arrivals,
	/// then adjust z offsets.
	/// </summary>
	void Update()
	{
		if (isMove) {
			agent.SetDestination(target.position);
		}
		FindDirection ();
		SetPlayerTargetPosition ();
		SetPlayerPosition ();
		CheckPlayerAxis ();
	}
	/// <summary>
	/// A queued stop, made of the stand point taken from the tapped object's "pos" child and the
	/// tapped object itself.
	/// </summary>
	[System.Serializable]
	public class PlayerTarget
	{
		public Vector3 pos;
		public GameObject obj;
	}

	/// <summary>
	/// FIFO queue of targets. Index 0 is always the current destination.
	/// </summary>
	public List<PlayerTarget> playerTargetList; 

	/// <summary>
	/// Only runs in InGame or TutorialIngame. Handles tap input first and then checks for arrival.
	/// </summary>
	void SetPlayerTargetPosition()
	{
		if(meGameController.controller.gameState != meGameController.GameState.InGame &&  meGameController.controller.gameState != meGameController.GameState.TutorialIngame)
			return;

		if (Input.touchCount > 0 && !TutorialDarkObject.isClickedOnObject) {
			// When several fingers are down, the last touch wins.
			foreach (Touch touch in Input.touches) {
				inputRay = Camera.main.ScreenPointToRay(touch.position);
			}
		}

		// Outside the tutorial a tap registers on release. In TutorialIngame it registers on
		// press.
		if (((Input.GetMouseButtonUp(0) && meGameController.controller.gameState != meGameController.GameState.TutorialIngame)||(Input.GetMouseButtonDown (0) && meGameController.controller.gameState == meGameController.GameState.TutorialIngame))&& !TutorialDarkObject.isClickedOnObject) {

			// In the Northen tutorial at level 3, taps are ignored here.
			if (meGameController.controller.gameState == meGameController.GameState.TutorialIngame && meGameController.CurrentCusine == EnumCusine.Northen && meGameController.CuisineInfo.currentLevel == 3)
			{
				return;
			}
			// Only colliders tagged "targetCol" count. Each must have a child named "pos", which
			// FindChild looks up.
			if (Physics.Raycast (inputRay, out hit) && hit.collider.tag == "targetCol")
            {
                Transform objectToHit = hit.collider.transform.FindChild("pos");
 
                // The z passed here is replaced with -4 inside GenerateCheckMark.
                GenerateCheckMark(hit.collider.transform.position+new Vector3(0,0,-3));
				// The check mark and pickup effects play even when the queue is full.
				PlayFoodPickupEffects (hit.collider.gameObject);
                // The queue holds at most 25 targets, so further taps are dropped.
                if (playerTargetList.Count < 25)
                {
					PlayerTarget temp = new PlayerTarget();
					Transform posHolder = hit.collider.transform.FindChild("pos");
					temp.pos = posHolder.position;
					temp.obj = hit.collider.gameObject;

					if(!playerTargetList.Contains(temp))
					{
						// A table with a coin is collected on the spot and never queued.
						// Collecting clears isMove, but if the queue is not empty, the block below
						// re-enables movement toward the head.
						if(!CollectCoinOperation(hit.collider.gameObject))
							playerTargetList.Add(temp);
					}
 
                    // The head does not change when a later target is appended, so queued taps
                    // wait their turn.
                    if (playerTargetList.Count > 0)
                    {
						isMove = true;
						runOnceBool = true;
                        target.position = new Vector3(playerTargetList[0].pos.x ,playerTargetList[0].pos.y,0f);
						curTargetObj = playerTargetList[0].obj;
                    }
                }
            }
		}
		if (playerTargetList.Count > 0) {
			// Measured to the stored pos, including its z.
			playerTargetDistance = Vector3.Distance (transform.position, playerTargetList [0].pos);
		}
		// Arrival means within 0.1 units of the head while runOnceBool is set. Clearing
		// runOnceBool first keeps the action from repeating on later frames.
		if (playerTargetDistance < 0.1f && playerTargetList.Count >0 && runOnceBool) {
				runOnceBool = false;
				isMove = false;
				// Runs while curTargetObj still refers to the reached head, before that head is
				// removed.
				PlayerActionOnReach ();
				if (playerTargetList.Count > 0) {
					playerTargetList.RemoveAt (0);
				}
				// Starts the next queued target at once. An empty queue leaves the chef stopped.
				if (playerTargetList.Count != 0) {
					target.position = new Vector3(playerTargetList[0].pos.x ,playerTargetList[0].pos.y,0f);
					curTargetObj = playerTargetList[0].obj;
					isMove = true;
					runOnceBool = true;
				}

                if (checkMarkObj != null)
                {
                    checkMarkObj.GetComponent<meEffect>().Reset();
                }
		}
	}
	private float playerTargetDistance;
	void FindDirection()
	{
		// Reapplies the current side every frame.
		ChangeAnimation (playerSide);
	}
	void CheckPlayerAxis()
	{
		// The nested PlayerPosition gets z 0.17 above y = 3 and -0.8 otherwise.
		if (transform.position.y > 3) {
			playerPosition.PlayerAxisMoving (0.17f);
		} else {
			playerPosition.PlayerAxisMoving (-0.8f);
		}
	}
    /// <summary>
    /// Keeps a single check mark by resetting the previous one before spawning a new one at z -4.
    /// </summary>
    void GenerateCheckMark(Vector3 pos)
    {
        if (checkMarkObj != null)
        {
            checkMarkObj.GetComponent<meEffect>().Reset();
        }
        pos = new Vector3(pos.x, pos.y, -4);
        checkMarkObj = meVFXController.PlayEffects("GreenCheckMark", pos);
    }

	void SetPlayerPosition()
	{
		// playerObj gets a local z of -0.33 below y = 5 and 0 otherwise. x and y are kept.
		if (transform.position.y < 5) {
			playerObj.localPosition = new Vector3(playerObj.localPosition.x, playerObj.localPosition.y, -0.33f);
		} else {
			playerObj.localPosition = new Vector3(playerObj.localPosition.x, playerObj.localPosition.y, 0f);
		}
	}

	/// <summary>
	/// isLeft and isRight are set by other code. For example, left only gives 1, right only gives
	/// 2, both give 3, and neither gives 0.
	/// </summary>
	public void CheckHandStatus()
	{
		if (isLeft && !isRight) {
			platesOnhand = 1;
		} else if (!isLeft && isRight) {
			platesOnhand = 2;
		} else if (isLeft && isRight) {
			platesOnhand = 3;
		} else {
			platesOnhand = 0;
		}
	}

	/// <summary>
	/// Returns true only when the object has meCustomerLocation and a coin is available. It then
	/// collects the coin, stops the chef, and disables that location's collider.
	/// </summary>
	bool CollectCoinOperation(GameObject currentT)
	{
		meCustomerLocation coinScript = currentT.GetComponent<meCustomerLocation>();
		if (coinScript != null) {
			if (coinScript.isCoinAvailable ()) {
				isMove = false;
				runOnceBool = false;
				coinScript.CollectCoin ();
                // In the tap path, GenerateCheckMark has just assigned checkMarkObj.
                checkMarkObj.GetComponent<meEffect>().Reset();
                coinScript.LocationCollider (false);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Every handler is called, and each one returns early unless curTargetObj has its component.
	/// CheckHandStatus runs first so that platesOnhand matches the hands before any station changes
	/// them.
	/// </summary>
	void PlayerActionOnReach()
	{
        if (meGameController.CurrentCusine == EnumCusine.Coastal
            || meGameController.CurrentCusine == EnumCusine.Northen
            || meGameController.CurrentCusine == EnumCusine.Southern)
        {

            CheckHandStatus();
            OnRawPlateClicked();
            OnTrashClicked();
            
            //northen
            OnWarmingStationClicked();
            OnMasalaMixClick();
            OnMasalaContainerClick();
            OnCustomerLocationClick();
            OnDrinkStaionClick();
            OnPowerUpStaionClick();
        }

        if (meGameController.CurrentCusine == EnumCusine.Northen)
        {
            OnTandoorClicked();
            OnChopperClicked();
            OnFryingStationClick();
            OnChopperContainerClick();
        }
        if (meGameController.CurrentCusine == EnumCusine.Southern)
        {
            OnSupplementsStaion();
            OnIdliClicked();
            OnDosaClicked();
            OnAppamClicked();
        }
        if (meGameController.CurrentCusine == EnumCusine.Coastal)
        {
            OnSoupClick();
            OnSaladAndRiceStation();
            OnDippingStationClick();       
            OnDippingContainerClick();          
        }
		// Tawa and Kadhai are checked for every cuisine.
		OnTawaClicked();
		OnKadhaiClicked();
	}

    /// <summary>
    /// Triggers "Play" on a raw plate's food animator, spawns FoodPickup at z -2 with a one-shot
    /// HandTapAnim on track 0 when it is a Spine effect, and plays the UI score sound.
    /// </summary>
    void PlayFoodPickupEffects(GameObject cObject)
    {
        meRawItemPlate platetoPickup = cObject.GetComponent<meRawItemPlate>();
        if (platetoPickup != null) {
            if (platetoPickup.FoodItem) {
                platetoPickup.FoodItem.gameObject.GetComponent<Animator>().SetTrigger("Play");
            }
        }
        Vector3 pos = new Vector3(cObject.transform.position.x, cObject.transform.position.y, -2);
        GameObject vfx = meVFXController.PlayEffects("FoodPickup", pos);
        if (vfx != null)
        {
            if (vfx.GetComponent<SkeletonAnimation>())
            {
                vfx.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "HandTapAnim", false);
            }
        }
        meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiScoreCounter, false);

    }

	/// <summary>
	/// Does nothing while the station is busy. Passes a one-element array of the top-priority
	/// matching hand item, or null when nothing matches.
	/// </summary>
	void OnDippingStationClick()
	{
		if (curTargetObj.GetComponent<meDipping> ()) 
		{
			meDipping selectedItemStat = curTargetObj.GetComponent<meDipping> ();
			meFoodItem[] itemToDip = null;
			if(selectedItemStat.isBusy)
				return;
			List<meFoodItem> itemInHand = contain.getItemsOnPriority(contain.getItemsFromBothHands(selectedItemStat.processID,false));
			if(itemInHand !=null && itemInHand.Count >0)
				itemToDip = new []{itemInHand[0]};
			selectedItemStat.SetItemtoChop (itemToDip);	
		}
	}

	/// <summary>
	/// Takes matching hand items sorted by raw id and places the first one, or null when there is
	/// none.
	/// </summary>
	void OnSoupClick()
	{
		if (curTargetObj.GetComponent<meSoup> ()) {
			meSoup spScript = curTargetObj.GetComponent<meSoup> ();
			meFoodItem itemToSoup = null;
			if(spScript.isBusy)
				return;
			List<meFoodItem> foodFromHand = contain.getRawIdSortedItems(contain.getSelectedFromHand(spScript.processID));
			if (foodFromHand!=null && foodFromHand.Count > 0) {
				itemToSoup = foodFromHand[0];
			}
			spScript.PlaceItemToStation (itemToSoup, true);
		}
	}

	void OnSaladAndRiceStation()
    {
        OnSaladAndRiceStation_();
	}

    /// <summary>
    /// Station 2 is locked below level 9 and station 1 below level 8. The order of preference is
    /// hand items matching a customer order, then combos matching an order, then any matching item
    /// without this add-on, then combos without it.
    /// </summary>
    void OnSaladAndRiceStation_()
    {

        if (curTargetObj.GetComponent<meSaladAndRiceStation>())
        {
            meSaladAndRiceStation saladandriceScript = curTargetObj.GetComponent<meSaladAndRiceStation>();

            if ((saladandriceScript.stationId == 2) && meGameController.CuisineInfo.currentLevel < 9)
            {
                return;
            }
            if ((saladandriceScript.stationId == 1) && meGameController.CuisineInfo.currentLevel < 8)
            {
                return;
            }
            List<meFoodItem> foodFromHand = contain.getItemsOnPriority(contain.getItemsFromBothHands(saladandriceScript.processID, false));

            List<meComboFoodItem> itemsFromHand = contain.getCombosOnPriority(contain.getComboItemFromHand());

            List<meFoodItem> itemsOnCustomer = meCustomerGenerator.CGenerator.getOrderFoods(foodFromHand, saladandriceScript.stationId);
            List<meComboFoodItem> combosOnCustomer = meCustomerGenerator.CGenerator.getOrderFoods(itemsFromHand, saladandriceScript.stationId);

            if (itemsOnCustomer.Count > 0)
            {
                saladandriceScript.SetItemForAddon(itemsOnCustomer);
            }
            else if (combosOnCustomer.Count > 0)
            {
                saladandriceScript.SetItemForAddon(combosOnCustomer);
            }
            else if (foodFromHand != null && !saladandriceScript.alreadyHasAddon(foodFromHand) && foodFromHand.Count > 0)
            {
                saladandriceScript.SetItemForAddon(foodFromHand);
            }
            else if (itemsFromHand != null && !saladandriceScript.alreadyHasAddon(itemsFromHand) && itemsFromHand.Count>0)
            {
                saladandriceScript.SetItemForAddon(itemsFromHand);
            }
        }
    }

	/// <summary>
	/// Hand items are narrowed to the same family as the item already on the station, and that list
	/// is placed as a whole.
	/// </summary>
	void OnAppamClicked()
	{		
		if (curTargetObj.GetComponent <meAppam> ()) {
			meFoodItem itemToPlace = null;
			meAppam appamScript = curTargetObj.GetComponent <meAppam> ();
			meFoodItem itemOnStation = curTargetObj.GetComponentInChildren<meFoodItem>();
			List<meFoodItem> foodFromHand = contain.getItemsFromBothHands(appamScript.processID,false);
			if (foodFromHand != null && foodFromHand.Count > 0) {
				foodFromHand = contain.getItemsForSameFamily(foodFromHand,itemOnStation);
            }
			appamScript.PlaceItemToProcessor (foodFromHand);			
		}
	}

	/// <summary>
	/// Same flow as the appam station: hand items matching processID are narrowed to the family on
	/// the station and placed together.
	/// </summary>
	void OnDosaClicked()
	{		
		if (curTargetObj.GetComponent <meDosa> ()) {
			meFoodItem itemToPlace = null;
            meDosa dosaScript = curTargetObj.GetComponent<meDosa>();
			List<meFoodItem> foodFromHand = contain.getItemsFromBothHands(dosaScript.processID,false);
			meFoodItem itemOnStation = curTargetObj.GetComponentInChildren<meFoodItem>();
            if (foodFromHand != null && foodFromHand.Count > 0) {
				foodFromHand = contain.getItemsForSameFamily(foodFromHand,itemOnStation);
			}
			dosaScript.PlaceItemToProcessor(foodFromHand);
		}
	}

	/// <summary>
	/// Places the top-priority item matching processID, or null.
	/// </summary>
	void OnIdliClicked()
	{		
		if (curTargetObj.GetComponent <meIdli> ()) {
			meFoodItem itemToPlace = null;

			meIdli idliScript = curTargetObj.GetComponent <meIdli> ();
			List<meFoodItem> foodFromHand = contain.getItemsOnPriority(contain.getItemsFromBothHands(idliScript.processID));
			if (foodFromHand != null && foodFromHand.Count > 0) {
				itemToPlace = foodFromHand[0];
			}
			idliScript.PlaceItemToStation (itemToPlace,true);
		}
	}

	void OnWarmingStationClicked()
	{
		// Hands over the completely cooked item from the container.
		if (curTargetObj.GetComponent<meWarming> ()) {
			meWarming warmScript = curTargetObj.GetComponent<meWarming> ();
			meFoodItem item =contain.getCompleteCookedItem();
			warmScript.PlaceItemToStation(item,false);
		}
	}

	/// <summary>
	/// All matching hand items of the same family go on together as an array.
	/// </summary>
	void OnTawaClicked()
	{
		if (curTargetObj.GetComponent<meTawa> ()) {
			meTawa tawaScript = curTargetObj.GetComponent<meTawa> ();
			meFoodItem[] itemToCook = null;
            List<meFoodItem> foodFromHand = contain.getItemsFromBothHands(tawaScript.processID);
            if (foodFromHand != null && foodFromHand.Count > 0)
            {
              List<meFoodItem> f = contain.getItemsForSameFamily(foodFromHand);
                itemToCook = f.ToArray();
            }
			tawaScript.PlaceItemToStation (itemToCook);
		}
	}

	void OnKadhaiClicked()
	{
		// Same flow as the tawa: same-family matching items are placed as an array.
		if (curTargetObj.GetComponent<meKadhai> ()) {
			meKadhai kadhaiScript = curTargetObj.GetComponent<meKadhai> ();
			meFoodItem[] itemToCook = null;					
			List<meFoodItem> foodFromHand = contain.getItemsFromBothHands(kadhaiScript.processID);
			if (foodFromHand != null && foodFromHand.Count > 0) 
			{
				List<meFoodItem> f = contain.getItemsForSameFamily(foodFromHand);
                itemToCook = f.ToArray();						
			}
			kadhaiScript.PlaceItemToStation (itemToCook);
		}
	}

	/// <summary>
	/// Does nothing while busy. Otherwise passes every matching item sorted by raw id.
	/// </summary>
	void OnChopperClicked()
	{		
		if (curTargetObj.GetComponent <meChopper> ()) {
			meChopper cScript = curTargetObj.GetComponent <meChopper> ();
			meFoodItem[] itemToChop = null;
			if(cScript.isBusy)
				return;
			List<meFoodItem> foodFromHand = contain.getRawIdSortedItems(contain.getSelectedFromHand(cScript.processID));
			if (foodFromHand != null && foodFromHand.Count > 0) {
				itemToChop = foodFromHand.ToArray();
			}
			cScript.SetItemtoChop (itemToChop);			
		}
	}

	/// <summary>
	/// Places the top-priority matching item, or null.
	/// </summary>
	void OnTandoorClicked()
	{		
		if (curTargetObj.GetComponent <meTandoor> ()) {
			meTandoor tandoorScript = curTargetObj.GetComponent <meTandoor> ();
			meFoodItem itemToPlace = null;
			List<meFoodItem> foodFromHand = contain.getItemsOnPriority(contain.getItemsFromBothHands(tandoorScript.processID));
			if (foodFromHand != null && foodFromHand.Count > 0) {
				itemToPlace =foodFromHand[0];
			}
			tandoorScript.PlaceItemToStation (itemToPlace,false);
		}
	}

	void OnTrashClicked()
	{
		if (curTargetObj.GetComponent<meDustbin> ()) {
			curTargetObj.GetComponent<meDustbin> ().ThrowItem ();
		}
	}

	/// <summary>
	/// Creates a new item of the plate's foodItem type in the container.
	/// </summary>
	void OnRawPlateClicked()
	{
		if (curTargetObj.GetComponent<meRawItemPlate> ()) {			
			meFoodItem g =curTargetObj.GetComponent<meRawItemPlate> ().getItem ();
			contain.CreateFoodItem (g.foodItem);
		}
	}

	/// <summary>
	/// Plain items take precedence unless they already carry this add-on. Otherwise any held combos
	/// are passed.
	/// </summary>
	void OnSupplementsStaion()
	{
		if (curTargetObj.GetComponent<meChatniStation> ()) {
			meChatniStation cstation = curTargetObj.GetComponent<meChatniStation> ();
            List<meFoodItem> foodFromHand = contain.getItemsOnPriority (contain.getItemsFromBothHands (cstation.processID,false));
            List<meComboFoodItem> combosFromHand = contain.getComboItemFromHand();
            if (foodFromHand != null && foodFromHand.Count > 0 && !cstation.alreadyHasAddon(foodFromHand)) {
				cstation.SetItemForAddon (foodFromHand);
			}else if(combosFromHand.Count>0)
            {
                cstation.SetItemForAddon(combosFromHand);
            }
		}
	}

	/// <summary>
	/// Moves the ready item into the player's hand only when the container holds one.
	/// </summary>
	void OnChopperContainerClick()
	{
		if (curTargetObj.GetComponent<meChoppedContainer> ()) {
			meChoppedContainer cscript = curTargetObj.GetComponent<meChoppedContainer> ();
			if (cscript.getItem () != null) {
				cscript.TranformItem (contain.getPlayerHand ());
			}
		}
	}

	/// <summary>
	/// Does nothing while busy. Otherwise passes every matching item sorted by raw id.
	/// </summary>
	void OnMasalaMixClick()
	{
		if (curTargetObj.GetComponent<meMasalaMix> ()) {
			meMasalaMix mmscript = curTargetObj.GetComponent<meMasalaMix> ();
			if (mmscript.isBusy)
				return;
			meFoodItem[] itemtoChop = null;
			List<meFoodItem> foodFromHand = contain.getRawIdSortedItems (contain.getSelectedFromHand (mmscript.processID));
			if (foodFromHand != null && foodFromHand.Count > 0) {
				itemtoChop = foodFromHand.ToArray();
			}
			mmscript.SetItemtoChop (itemtoChop);
		}
	}

	/// <summary>
	/// Moves the ready masala item into the player's hand only when one exists.
	/// </summary>
	void OnMasalaContainerClick()
	{
		if (curTargetObj.GetComponent<meMasalaContainer> ()) {
			meMasalaContainer mscript = curTargetObj.GetComponent<meMasalaContainer> ();
			if (mscript.getItem () != null) {
				mscript.TranformItem(contain.getPlayerHand());
			}
		}
	}

	/// <summary>
	/// The transfer also requires CheckItemForCombo to be false.
	/// </summary>
	void OnDippingContainerClick()
	{
		if (curTargetObj.GetComponent<meDippingContainer> ()) {
			meDippingContainer mscript = curTargetObj.GetComponent<meDippingContainer> ();
			if (mscript.getItem () != null && !mscript.CheckItemForCombo()) {
				mscript.TranformItem(contain.getPlayerHand());
			}
		}
	}

	/// <summary>
	/// A wanted drink is served first. Then a combo or a single dish is served, and only when its
	/// add-on state matches what the order needs.
	/// </summary>
	void OnCustomerLocationClick()
	{
		if (curTargetObj.GetComponent<meCustomerLocation> ()) {
			meCustomerLocation loc = curTargetObj.GetComponent<meCustomerLocation> ();
			if (loc != null) {
				loc.SetLocationRef ();
					meCustomer cust = loc.tableRefPoint.GetComponent<meSeat> ().getCustomer ();
					if (cust!=null && cust.isCustomerWantsaDrink()) {
					GameObject drink = contain.getDrinkHandWithID(cust.GetDrinkID());
					loc.ServeDrinkToCustomer(drink);
					}
				if (loc.customerHasComboItem())
				{
                    meComboFoodItem plateItem = contain.getComboItemByID(loc.getComboID());
					if (plateItem == null)
						return;
                    // Wraps the held combo in an iObjects for ServeItemToCustomer.
                    iObjects temp = new iObjects();
                    temp.isComboitem = true;
                    temp.comboItem = plateItem.comboItem;
                    temp.hasAddOn = plateItem.hasAddOn;
                    temp.coastal_AddOn = plateItem.coastalAddonId;
                    if (temp.hasAddOn != cust.isOrderNeedAddOn())
                        return;
                    loc.ServeItemToCustomer(temp, null);
                }
				else
				{
					loc.SetItem ();
					if (cust == null)
						return;
					// Nothing is served if the customer has already eaten, if no cooked item
					// matches, or if the add-on state differs from the order.
					meFoodItem plateItem = contain.getCookedItemToServe(loc.getItemID (),cust.getCoastalAddon);
					if (cust != null && cust.isCustomerAte)
						return;
					if (cust == null || plateItem==null || (plateItem!=null && (plateItem.hasAddOn != cust.isOrderNeedAddOn())))
						return;
					loc.ServeItemToCustomer (plateItem);
				}
			}
		}
	}

    /// <summary>
    /// Places the top-priority matching item, or null.
    /// </summary>
    void OnFryingStationClick()
    {
        if (curTargetObj.GetComponent<meFryer>())
        {
            meFryer fryerScript = curTargetObj.GetComponent<meFryer>();
            meFoodItem itemToPlace = null;
            List<meFoodItem> foodFromHand = contain.getItemsOnPriority(contain.getItemsFromBothHands(fryerScript.processID));
            if (foodFromHand != null && foodFromHand.Count > 0)
            {
                itemToPlace = foodFromHand[0];
            }
            fryerScript.PlaceItemToStation(itemToPlace, false);
        }
    }

	void OnDrinkStaionClick()
	{
		if (curTargetObj.GetComponent<meDrinkStation> ()) {
			meDrinkStation drinkScript = curTargetObj.GetComponent<meDrinkStation> ();
			GameObject drink = drinkScript.getItem();
			// Only transfers when the hands are not full. The drink reference was taken before the
			// transfer, so the 1.5x scale applies to the object just handed over.
			if ((drink != null) && (!meContainer.isPlayerHandsFull())) {
				drinkScript.TranformItem(contain.getPlayerHand());
				drink.transform.localScale *= 1.5f;
			}

		}
	}

	/// <summary>
	/// Transfers to the hand only while the station reports it is enabled.
	/// </summary>
	void OnPowerUpStaionClick()
	{
		if (curTargetObj.GetComponent<mePowerUpTableStation> ()) {
			mePowerUpTableStation drinkScript = curTargetObj.GetComponent<mePowerUpTableStation> ();
			Debug.Log(drinkScript.isStationEnabled());
			if(drinkScript.isStationEnabled())
				drinkScript.TranformItem(contain.getPlayerHand());
		}
	}
}
