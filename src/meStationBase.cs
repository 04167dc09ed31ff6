/*
 * Runs one cooking station. Food is put on the station, cooks over a set time and can burn, and is
 * then handed to the player, swapped with what they carry, or merged into a combo dish. A subclass
 * calls FoodProcess (or NoBurnProcess) every frame; it compares Time.time with currentTime plus
 * the upgrade's processTime and burningTime and moves the food through COOKING, COOKED and
 * BURENED. ItemPhase reacts once to each change of phase by updating sprites, the cover, audio,
 * tutorial and analytics. There are two tracks, each with its own placement, replace and combo
 * methods: a single item (item, itemOnStation) and a batch (multipleItems,
 * isMultipleItemOnStation). SetInitValues must supply stationValues before any food is placed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class is base class of stations. It contains gameObject, timers and methods
/// for Combine, replace, window and more. we keep many functions for future ups and downs.
/// </summary>

public class meStationBase : MonoBehaviour
{
    #region Public properties

    /// <summary>
    /// The single food being cooked. It is null while the station is empty or running a batch, and
    /// FoodProcess and ItemPhase read its state every frame while itemOnStation is true.
    /// </summary>
    public meFoodItem item;
    /// <summary>
    /// The batch placed through PlaceItemToStation(meFoodItem[]) or a multiple replace. The state
    /// of element 0 stands for the whole batch in FoodProcess and ItemPhase.
    /// </summary>
    public meFoodItem[] multipleItems;

    /// <summary>
    /// Supplies processTime and burningTime for every deadline check. SetInitValues fills it.
    /// BoostProcessing swaps in a copy, while ChangeForTutorial writes into the current instance
    /// directly.
    /// </summary>
    protected Upgrades stationValues;
    /// <summary>
    /// Only OnGameOver checks this for null; the placement, replace and combo methods call it
    /// directly, so it must be set before food arrives.
    /// </summary>
    protected UIKitchenItemProgress progress;
    protected meContainer container;
    protected GameObject objOnThis;
    /// <summary>
    /// Holds the combo dish built by CheckForComboProcess. The same call moves it into the hand
    /// that holds the matching cooked item.
    /// </summary>
    protected GameObject combinedObj;
    /// <summary>
    /// The direct child named "Cover", looked up once in Start. SetCover shows it while food cooks
    /// and hides it once the food is cooked or the game ends.
    /// </summary>
    protected GameObject coverObj;
    /// <summary>
    /// coverOpen and coverClosed are always set to opposite active states by SetCoverStatus.
    /// coverOpen is also the object passed to SetLocks.
    /// </summary>
    public GameObject coverOpen;
    public GameObject coverClosed;
    /// <summary>
    /// Any value set in the inspector is overwritten in Start by the AudioSource on this same
    /// GameObject.
    /// </summary>
    public AudioSource source;
    /// <summary>
    /// Optional set of processing clips. Most callers check it for null before they play
    /// processingClip or postProcessingClip.
    /// </summary>
    public AudioInGame sudioInGame;
    /// <summary>
    /// Only the list overload of PlaceItemToProcessor sets this flag, and nothing in this class
    /// clears it.
    /// </summary>
    [HideInInspector] public bool isBusy;
    [HideInInspector] public bool isDone;
    /// <summary>
    /// True while the single-item track is active. FoodProcess tests it before the batch flag, so
    /// the single track wins if both are set.
    /// </summary>
    protected bool itemOnStation;

    /// <summary>
    /// The last phase ItemPhase handled. A call with the same phase returns at once, so sounds,
    /// sprite swaps and analytics fire once per change rather than every frame.
    /// </summary>
    [HideInInspector] public meFoodItem.iStates itemPhase;

    /// <summary>
    /// The station's process type. isValidItemForStation matches it against an item's processIds,
    /// and it picks the cooked texture. Start replaces it with the value from a parent
    /// meKitchenItems when one exists.
    /// </summary>
    public int processID;

    #endregion

    #region Protected properties

    /// <summary>
    /// Time.time at the moment cooking started. Example: currentTime 10, processTime 5 and
    /// burningTime 3 make the food cooked at Time.time 15 and burnt at 18.
    /// </summary>
    protected float currentTime;

    #endregion

    #region Public variables

    /// <summary>
    /// The station's lock state, kept apart from MonoBehaviour.enabled. SetCoverStatus does nothing
    /// while it is false.
    /// </summary>
    public bool enabledStation;

    #endregion

    #region Protected variables

    /// <summary>
    /// The result of the latest combo check in CheckForComboProcess. It picks between handing the
    /// food over and merging it into combinedObj.
    /// </summary>
    protected bool isCombining;
    /// <summary>
    /// isCooked and isBurnt guard the one-off work when a deadline passes. The placement methods
    /// reset both to false for each new load.
    /// </summary>
    protected bool isCooked;
    protected bool isBurnt;
    protected bool isMultipleItemOnStation;

    #endregion

    #region Mono functions

    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()
    {
        // The container gives access to the player's hands and the cooked items that the combo and
        // hand-over methods need.
        container = meContainer.Contain;
        // The lock visuals are applied here from the inspector value of enabledStation.
        // SetInitValues applies them again once upgrade data arrives.
        meSectionGeomatry.geomatry.kitchenController.SetLocks(gameObject, coverOpen, enabledStation);
        coverObj = getCoverObject();
        // A parent meKitchenItems overrides the inspector processID, so stations grouped under one
        // kitchen item share its process type.
        if (GetComponentInParent<meKitchenItems>())
        {
            processID = GetComponentInParent<meKitchenItems>().processID;
        }
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Determines whether this station has item.
    /// </summary>
    /// <returns><c>true</c> if this instance is station has item; otherwise, <c>false</c>.</returns>
    public bool isStationHasItem()
    {
        return itemOnStation;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public virtual void Update()
    {
    }
    /// <summary>
    /// Unsubscribing here pairs with the subscription in OnEnable. A disabled station therefore
    /// does not clear its food when the game ends, and it holds no stale handler.
    /// </summary>
    public virtual void OnDisable()
    {
        Events.onGameOver -= OnGameOver;
    }
    public virtual void OnEnable()
    {
        Events.onGameOver += OnGameOver;
    }
    /// <summary>
    /// Puts the station back to empty. It hides the cover, resets itemPhase to NONE so the next
    /// load triggers ItemPhase again, destroys the child food at once and clears both tracks.
    /// </summary>
    public virtual void OnGameOver() 
    {
        SetCover(false);
        itemPhase = meFoodItem.iStates.NONE;
        DestroyStationFood();
        itemOnStation = false;
        item = null;
        multipleItems = null;
        isMultipleItemOnStation = false;
        if (progress != null)
        {
            progress.StopProgressBar();
        }
    }

    #endregion

    #region Initializers

    /// <summary>
    /// Sets the init values.
    /// </summary>
    /// <param name="enabled">If set to <c>true</c> enabled.</param>
    /// <param name="upgradeValue">Upgrade value.</param>
    public void SetInitValues(bool enabled, Upgrades upgradeValue)
    {
        // This must run before any food is placed, because FoodProcess and the placement methods
        // read processTime and burningTime from stationValues without a null check.
        stationValues = upgradeValue;
        enabledStation = enabled;
        meSectionGeomatry.geomatry.kitchenController.SetLocks(gameObject, coverOpen, enabledStation);
        // ApplyStationEffects is empty here; subclasses can override it to act on the new upgrade
        // values.
        ApplyStationEffects();
    }

    /// <summary>
    /// Sets the init values.
    /// </summary>
    /// <param name="enable">If set to <c>true</c> enable.</param>
    public void SetInitValues(bool enable)
    {
        // Unlike the other overload, this toggles the MonoBehaviour itself. That stops Update and
        // fires OnDisable, which removes the game-over handler, while enabledStation is left as it
        // was.
        this.enabled = enable;
        meSectionGeomatry.geomatry.kitchenController.SetLocks(gameObject, coverOpen, enable);
    }

    /// <summary>
    /// Applies the station effects.
    /// </summary>
    public virtual void ApplyStationEffects()
    {
    }

    #endregion

    /// <summary>
    /// Foods the process.
    /// </summary>



    #region Process

    public virtual void FoodProcess()
    {
        // The single-item track is checked first. The batch branch runs only when itemOnStation is
        // false.
        if (itemOnStation)
        {
            // While paused, the start time is moved forward by each frame's deltaTime, so both
            // deadlines stay the same distance ahead of Time.time and paused time does not count
            // toward cooking.
            if(meGameController.controller.gameState==meGameController.GameState.Pause)
            {
                currentTime += Time.deltaTime;
            }
            else if (currentTime + stationValues.processTime <= Time.time)
            {
                // isCooked makes the state change, ProcessDone, effects and audio run only once
                // after the cook deadline passes.
                if (!isCooked)
                {
                    item.currentFoodState = meFoodItem.iStates.COOKED;
                    item.pTextureState = meFoodItem.processState.COOKED;
                    item.ProcessDone(processID);
                    // Call for VFX ///



                    if (meGameController.CurrentCusine == EnumCusine.Coastal && (processID == (int)DataConst.enCoastalAppliance.CrabSoup || processID == (int)DataConst.enCoastalAppliance.PrawnSoup))
                    {

                    }
                    else
                    {
                        // This ready effect is skipped only for the Coastal cuisine with processID
                        // 4 or 5; every other station plays it.
                        PlayFoodReady();
                    }

                    isCooked = true;
                    // Add audio for backend processing complete
                    if (sudioInGame!=null)
                    {
                        meAudioController.Instance.PlayLocationAudio(source, sudioInGame.postProcessingClip,true);
                    }
                    // In a tutorial that forbids burning, the no-burn animation plays and isBurnt
                    // is set to true, so the burn check below can never fire. The early return
                    // also skips ItemPhase for this frame.
                    if (meGameController.controller.isInGameTutorial() && !meGameController.controller.tutorialAllowBurning)
                    {
                        progress.AnimateNoBurnTutorial();
                        isBurnt = true;
                        meTutorialHandler.onTutorialStationProcessed();
                        return;
                    }
                }
            }
            else
            {
                // Until the deadline passes, the item is marked COOKING every frame. ItemPhase
                // acts on it only the first time.
                item.currentFoodState = meFoodItem.iStates.COOKING;
            }
            // Burning is checked only in the InGame and TutorialIngame states, so a paused game
            // never burns food.
            if (meGameController.controller.gameState == meGameController.GameState.InGame || meGameController.controller.gameState == meGameController.GameState.TutorialIngame)
            {
                // The food burns once both processTime and burningTime have passed since
                // currentTime, unless the no-burn power-up is active. isBurnt makes this run once
                // per load.
                if (currentTime + stationValues.processTime + stationValues.burningTime <= Time.time && !mePowerUpController.getInstance.isNoBurn && !isBurnt)
                {
                    item.currentFoodState = meFoodItem.iStates.BURENED;
                    item.pTextureState = meFoodItem.processState.BURN;
                    // The burnt effect appears 0.4 units below the station at z -2, and the Spine
                    // "Burnt" animation plays once without looping.
                    Vector3 loc = new Vector3(transform.position.x, transform.position.y - 0.4f, -2);
                    GameObject vfxObj = meVFXController.PlayEffects("BurntFood", loc);
                    vfxObj.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "Burnt", false);
                    isBurnt = true;

                }
 
            }
            // ItemPhase is handed the item's current state every frame and acts only when it
            // differs from itemPhase.
            ItemPhase(item.currentFoodState);
        }
        else if (isMultipleItemOnStation)
        {
            // The batch track keeps the same pause shift and deadlines as the single-item track.
            if (meGameController.controller.gameState == meGameController.GameState.Pause)
            {
                currentTime += Time.deltaTime;
            }
            else 
            if (currentTime + stationValues.processTime <= Time.time)
            {
                if (!isCooked)
                {
                    // On cooking, each batch item's sprite is shown again, having been hidden
                    // while it cooked, and each item is marked COOKED and completes this process.
                    foreach (var v in multipleItems)
                    {
                        v.GetComponent<SpriteRenderer>().enabled = true;
                        v.currentFoodState = meFoodItem.iStates.COOKED;
                        v.pTextureState = meFoodItem.processState.COOKED;
                        v.ProcessDone(processID);
                    }

                    // Call for VFX ///
                        Vector3 loc = new Vector3(transform.position.x, transform.position.y - 0.2f, -2);
                        meVFXController.PlayEffects("FoodReady", loc);
                    isCooked = true;
                    if (sudioInGame != null)
                    {
                        meAudioController.Instance.PlayLocationAudio(source, sudioInGame.postProcessingClip, true);
                    }
                    // Unlike the single-item branch, this tutorial no-burn stop is also skipped
                    // while the no-burn power-up is active.
                    if (meGameController.controller.isInGameTutorial() && !meGameController.controller.tutorialAllowBurning && !mePowerUpController.getInstance.isNoBurn)
                    {
                        progress.AnimateNoBurnTutorial();
                        isBurnt = true;
                        meTutorialHandler.onTutorialStationProcessed();
                        return;
                    }
                }
			}
			else
            {
                if (multipleItems != null && multipleItems.Length > 0)
                    {
						// The sprites are hidden only on the first cooking frame, when element 0
						// is not yet COOKING. After that only element 0 is marked COOKING, and it
						// stands for the batch.
						if (multipleItems[0].currentFoodState != meFoodItem.iStates.COOKING )
                        {
							foreach (var item in multipleItems)
                            {
                                item.GetComponent<SpriteRenderer>().enabled = false;
                            }

                    }
						multipleItems[0].currentFoodState = meFoodItem.iStates.COOKING;
                    }
            }
            if (meGameController.controller.gameState == meGameController.GameState.InGame || meGameController.controller.gameState == meGameController.GameState.TutorialIngame)
            {
                // When the batch burns, every item gets the burnt state and texture. The effect
                // here is placed at z -4 rather than -2.
                if (currentTime + stationValues.processTime + stationValues.burningTime <= Time.time && !mePowerUpController.getInstance.isNoBurn && !isBurnt)
                {
                    if (multipleItems != null && multipleItems.Length > 0)
                    {
                        foreach (meFoodItem obj in multipleItems)
                        {
                            obj.currentFoodState = meFoodItem.iStates.BURENED;
                            obj.pTextureState = meFoodItem.processState.BURN;
                        }

                    }
                    Vector3 loc = new Vector3(transform.position.x, transform.position.y - 0.4f, -4);
                    GameObject vfxObj = meVFXController.PlayEffects("BurntFood", loc);
                    vfxObj.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "Burnt", false);
                    isBurnt = true;

                }
 
            }
            // ItemPhase for the batch is driven by element 0 alone. This is why element 0 is the
            // only item kept in the COOKING state.
            if (multipleItems != null && multipleItems.Length > 0)
            {
                ItemPhase(multipleItems[0].currentFoodState, true);
            }
		}
	}

    /// <summary>
    /// play food ready VFx.
    /// </summary>

	private void PlayFoodReady()
	{
        // The ready effect sits 0.2 units below the station at z -2. FoodProcess uses the same
        // placement for the batch.
        Vector3 loc = new Vector3(transform.position.x, transform.position.y - 0.2f, -2);
        meVFXController.PlayEffects("FoodReady", loc);
	}
    /// <summary>
    /// NoBurnProcess for the food..
    /// </summary>
    public virtual void NoBurnProcess()
    {
        // This is the single-item path of FoodProcess with no burn check, so the food stays COOKED
        // however long it sits. It returns when item is null, even if itemOnStation is set.
        if (item == null)
        {
            return;
        }
        if (itemOnStation)
        {
            if (meGameController.controller.gameState == meGameController.GameState.Pause)
            {
                currentTime += Time.deltaTime;
            }
            else if (currentTime + stationValues.processTime <= Time.time)
            {
                if (!isCooked)
                {
                    item.currentFoodState = meFoodItem.iStates.COOKED;
                    item.pTextureState = meFoodItem.processState.COOKED;
                    item.ProcessDone(processID);
                    // Call for VFX ///

                    if (meGameController.CurrentCusine == EnumCusine.Coastal && (processID == (int)DataConst.enCoastalAppliance.CrabSoup || processID == (int)DataConst.enCoastalAppliance.PrawnSoup))
                    {

                    }
                    else
                    {
                        PlayFoodReady();
                    }

                    isCooked = true;
                    // Add audio for backend processing complete
                    if (sudioInGame != null)
                    {
                        meAudioController.Instance.PlayLocationAudio(source, sudioInGame.postProcessingClip,true);
                    }
                    if (meGameController.controller.isInGameTutorial() && !meGameController.controller.tutorialAllowBurning)
                    {
                        progress.AnimateNoBurnTutorial();
                        isBurnt = true;
                        meTutorialHandler.onTutorialStationProcessed();
                        return;
                    }
                }
            }
            else
            {
                if(item!=null)
                item.currentFoodState = meFoodItem.iStates.COOKING;
            }

            // ItemPhase still runs each frame, so the cooked sprite and cover change happen once,
            // just as they do in FoodProcess.
            ItemPhase(item.currentFoodState);
        }
    }

    #endregion

    /// <summary>
    /// Deparents the station objects.
    /// </summary>
    /// <returns>The station objects.</returns>
    public GameObject[] deparentStationObjects()
    {
        // Every food under the station is detached to the scene root, and their GameObjects are
        // returned in the order GetComponentsInChildren gives them.
        GameObject[] hObj = null;
        meFoodItem[] foodItems = getObjFromStation(true);
        hObj = new GameObject[foodItems.Length];
        for (int i = 0; i < foodItems.Length; i++)
        {
            foodItems[i].gameObject.transform.parent = null;
            hObj[i] = foodItems[i].gameObject;
        }
        return hObj;
    }

    #region UTIL functions

    /// <summary>
    /// Gets the _dependent object to come from station.
    /// </summary>
    /// <returns>The _dependent object from station.</returns>
    protected meFoodItem getDependentObjFromStation()
    {
        // Returns the first food under the station whose dependentItemID is not -1, or null when
        // none has one. SetItemImage() relies on this to find the item whose texture to show.
        meFoodItem[] fItem = getObjFromStation(true);
        foreach (meFoodItem item in fItem)
        {
            if (item.foodItem.dependentItemID != -1)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Gets the object to come from station.
    /// </summary>
    /// <returns>The object from station.</returns>
    public GameObject getObjFromStation()
    {
        // GetComponentInChildren also checks this GameObject itself and returns only active
        // components. Its result is the first such food in the hierarchy.
        if (GetCh<meFoodItem>())
        {
            return GetCh<meFoodItem>().gameObject;
        }
        return null;
    }

    /// <summary>
    /// To get all childs inside the station.
    /// </summary>
    /// <returns>The object from station.</returns>
    /// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
    public meFoodItem[] getObjFromStation(bool isMultiple)
    {
        // Returns null rather than an empty array when no active meFoodItem is under the station.
        // Callers that loop over the result depend on at least one being present.
        if (GetComponentInChildren<meFoodItem>())
        {
            return GetComponentsInChildren<meFoodItem>();
        }
        return null;
    }

    /// <summary>
    /// Gets the _food item from station.
    /// </summary>
    /// <returns>The _food item from station.</returns>
    public meFoodItem getItemFromStation()
    {
        if (GetCh<meFoodItem>())
        {
            return GetCh<meFoodItem>();
        }
        return null;
    }

    #endregion

    #region SetImage functions

    /// <summary>
    /// Sets the item image.
    /// </summary>
    /// <param name="refObj">Reference object.</param>
    /// <param name="image">Image.</param>
    public void SetItemImage(GameObject refObj, Texture2D image)
    {
        // The item's foodItem is copied onto the first food found under refObj, so that object
        // takes on item's data as well as the new sprite. item must not be null.
        objOnThis = GetCh<meFoodItem>(refObj).gameObject;
        GetC<meFoodItem>(objOnThis).foodItem = item.foodItem;


        // Each call creates a new Sprite from the 128 by 128 region at the texture's lower-left
        // corner, with the pivot at the centre, so the texture must be at least that size.
        Sprite newSprite = Sprite.Create(image, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
        objOnThis.GetComponent<SpriteRenderer>().sprite = newSprite;
    }


    /// <summary>
    /// Sets the item image.
    /// </summary>
    /// <param name="refObj">Reference object.</param>
    /// <param name="image">Image.</param>
    /// <param name="thisItem">This item.</param>
    public void SetItemImage(GameObject refObj, Texture2D image,meFoodItem thisItem)
    {
        objOnThis = GetCh<meFoodItem>(refObj).gameObject;
        GetC<meFoodItem>(objOnThis).foodItem = thisItem.foodItem;

        Sprite newSprite = Sprite.Create(image, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
        objOnThis.GetComponent<SpriteRenderer>().sprite = newSprite;
    }

    /// <summary>
    /// Sets the item image.
    /// </summary>
    public void SetItemImage()
    {
        // The dependent food under the station takes its sprite from getDependentTexture2D on its
        // own foodItem. This is how a pair placed in PlaceItemToProcessor shows the combined look.
        objOnThis = getDependentObjFromStation().gameObject;
        Texture2D image = objOnThis.GetComponent<meFoodItem>().foodItem.getDependentTexture2D();


        Sprite newSprite = Sprite.Create(image, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
        objOnThis.GetComponent<SpriteRenderer>().sprite = newSprite;
    }

    /// <summary>
    /// Sets the item image.
    /// </summary>
    /// <param name="refObj">Reference object.</param>
    /// <param name="image">Image.</param>
    /// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
    public void SetItemImage(GameObject refObj, Texture2D image, bool isMultiple)
    {
        // All foods under the station get their own new Sprite built from the same texture. refObj
        // and isMultiple are not read.
        meFoodItem[] foods = getObjFromStation(true);
        for (int i = 0; i < foods.Length; i++)
        {
            Sprite newSprite = Sprite.Create(image, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
            foods[i].GetComponent<SpriteRenderer>().sprite = newSprite;
        }
    }

    #endregion

    #region TransformItem functions

    /// <summary>
    /// Transforms the item.
    /// </summary>
    /// <param name="refObj">Reference object.</param>
    public virtual void TransformItem(GameObject refObj)
    {
        if (refObj == null)
        {
            return;
        }
        // Moves the first food under the station into refObj at local z -0.33 with unit scale.
        // This is how a single cooked item reaches the player's hand.
        GameObject tFood = getObjFromStation();
        if (tFood != null && refObj != null)
        {
            tFood.transform.parent = null;
            tFood.transform.parent = refObj.transform;

            tFood.transform.localPosition = new Vector3(0, 0, -0.33f);
            tFood.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Transforms the item.
    /// </summary>
    /// <param name="refObj">Reference object.</param>
    /// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
    public virtual void TransformItem(GameObject refObj, bool isMultiple)
    {
        if (refObj == null)
        {
            return;
        }
        // Every food under the station moves under refObj at local z -0.33. Unlike the single
        // version, the scale is left as it was.
        meFoodItem[] fItem = getObjFromStation(isMultiple);
        for (int i = 0; i < fItem.Length; i++)
        {
            if (fItem[i] != null && refObj != null)
            {
                fItem[i].transform.parent = null;
                fItem[i].transform.parent = refObj.transform;

                fItem[i].transform.localPosition = new Vector3(0, 0, -0.33f);
            }
        }
    }
    /// <summary>
    /// Transforms the item.
    /// </summary>
    /// <param name="stationObjects">Station objects.</param>
    /// <param name="refObj">Reference object.</param>
    /// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
    public virtual void TransformItem(GameObject[] stationObjects, GameObject refObj, bool isMultiple)
    {
        if (refObj == null)
        {
            return;
        }
        // The given objects are moved under refObj without first being detached to the root. Null
        // entries are skipped.
        for (int i = 0; i < stationObjects.Length; i++)
        {
            if (stationObjects[i] != null && refObj != null)
            {
                stationObjects[i].transform.parent = refObj.transform;
                stationObjects[i].transform.localPosition = new Vector3(0, 0, -0.33f);
            }
        }
    }

    /// <summary>
    /// Transforms the item.
    /// </summary>
    /// <param name="hObj">H object.</param>
    /// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
    /// <param name="isCookedAndBurn">If set to <c>true</c> is cooked and burn.</param>
    public virtual void TransformItem(GameObject[] hObj, bool isMultiple, bool isCookedAndBurn)
    {
        if (hObj == null)
        {
            return;
        }

        // The last element acts as the parent and all earlier ones become its children at local z
        // -0.5. The replace methods place the hand last for this reason, so the station's food
        // ends up in the hand. Example: [foodA, foodB, hand] puts both foods under the hand.
        GameObject parent = hObj[hObj.Length - 1];
        for (int i = 0; i < hObj.Length - 1; i++)
        {
            GameObject go = hObj[i];
            if (parent == null)
            {
                return;
            }
            if (go != null && parent != null)
            {
                go.transform.parent = parent.transform;

                go.transform.localPosition = new Vector3(0, 0, -0.5f);
            }
        }
    }

    /// <summary>
    /// Transforms the item.
    /// </summary>
    /// <param name="combinedObj">Combined object.</param>
    /// <param name="refObj">Reference object.</param>
    /// <param name="image">Image.</param>
    public virtual void TransformItem(GameObject combinedObj, GameObject refObj, Texture2D image)
    {
        // Logic added for combined the item in combo case.

        GameObject parent = combinedObj;
        // The combo dish is detached, given the combo sprite when one is provided, and put under
        // the hand object at local z -0.5. Nothing happens if either object is null.
        if (parent != null && refObj != null)
        {
            parent.transform.parent = null;

            if (image != null)
            {
                Sprite newSprite = Sprite.Create(image, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
                parent.GetComponent<SpriteRenderer>().sprite = newSprite;
            }
            parent.transform.parent = refObj.transform;

            parent.transform.localPosition = new Vector3(0, 0, -0.5f);
        }
    }

    /// <summary>
    /// Transforms the item.
    /// </summary>
    /// <param name="refObj">Reference object.</param>
    /// <param name="fItem">F item.</param>
    /// <param name="texture">Texture.</param>
    public virtual void TransformItem( GameObject refObj, meFoodItem fItem, Texture2D texture)
    {

        // Used to move a carried item onto the station: detach it, optionally swap its sprite,
        // then parent it to refObj at local z -0.5 with unit scale.
        GameObject go = fItem.gameObject;
        if (go != null)
        {
            go.transform.parent = null;

            if (texture != null)
            {
                Sprite newSprite = Sprite.Create(texture, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
                go.GetComponent<SpriteRenderer>().sprite = newSprite;
            }
            go.transform.parent = refObj.transform;
            go.transform.localPosition = new Vector3(0, 0, -0.5f);
            go.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Transforms the item.
    /// </summary>
    /// <param name="fItem">F item.</param>
    public virtual void TransformItem(meFoodItem[] fItem)
    {
        // Each given food is moved back under this station at local z -0.7, which keeps the same
        // stacking depth for the whole batch.
        foreach (meFoodItem fo in fItem)
        {
            GameObject go = fo.gameObject;
            if (go != null)
            {
                go.transform.parent = null;
                go.transform.parent = this.gameObject.transform;
                go.transform.localPosition = new Vector3(0, 0, -0.7f);
            }
        }
    }
    #endregion

    /// <summary>
    /// Determines whether this instance is valid item for station the specified thisItem.
    /// </summary>
    /// <returns><c>true</c> if this instance is valid item for station the specified thisItem; otherwise, <c>false</c>.</returns>
    /// <param name="thisItem">This item.</param>
    public bool isValidItemForStation(meItem thisItem)
    {
        // True only when this station's processID appears in the item's processIds. An empty list
        // always gives false.
        if (thisItem.processIds.Length > 0)
        {
            for (int i = 0; i < thisItem.processIds.Length; i++)
            {
                if (thisItem.processIds[i] == processID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks the item for combo.
    /// </summary>
    /// <returns><c>true</c>, if item for combo was checked, <c>false</c> otherwise.</returns>
    public bool CheckItemForCombo()
    {
        // This check runs on the first food under the station, compared against the container's
        // cooked items. The combo id, the matching item and the combo image are all read from the
        // same generator after this check.
        List<meFoodItem> allDishes = meContainer.Contain.getCookedItems();
        var isCombinationAvailable = meCustomerGenerator.CGenerator.isCombinationAvailable(getItemFromStation(), allDishes);
        if (isCombinationAvailable)
        {
            GameObject combinedObj = meContainer.Contain.CombineDishes(LevelConfigure.getInstance.getComboItem(meCustomerGenerator.CGenerator.getComboID()));
            GameObject cachObj = meContainer.Contain.getCookedItemHand(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId);
            // The combo dish goes into the hand that holds the matching cooked item. The station
            // food is destroyed at once, and so is the matching cooked item.
            TransformItem(combinedObj, cachObj, meCustomerGenerator.CGenerator.getComboImage());
            DestroyStationObjects();
            GameObject thisObj = meContainer.Contain.getCookedItemByID(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId).gameObject;
            DestroyImmediate(thisObj);
            if (meGameController.controller.isInGameTutorial())
            {
                meTutorialHandler.onProcessComplete();
            }

        }
        return isCombinationAvailable;
    }

    /// <summary>
    /// Valdates the station process and try to combine when restation full.
    /// Also checks if dependancy is needed.
    /// </summary>
    /// <returns></returns>
    /// <param name="tItem">T item.</param>
    protected bool CheckForComboProcess(meFoodItem tItem)
    {
        // The combo and burnt paths apply only when the container reports a cooked item,
        // presumably in the player's hands; otherwise the code goes straight to the hand-over or
        // swap logic.
        if (container.getCookedItem() != null)
        {
            // If either the station food or the carried dish is burnt, no combo is tried. The
            // station food goes to a free hand (true), or the call returns false when the hands
            // are full.
            if (item.currentFoodState == meFoodItem.iStates.BURENED || container.getCookedItem().currentFoodState == meFoodItem.iStates.BURENED)
            {
                if (!(meContainer.isPlayerHandsFull()))
                {
                    TransformItem(container.getPlayerHand());
                    return true;
                }
                return false;
            }
            List<meFoodItem> allDishes = container.getCookedItems();
            // The combo dish is built here, before the branch below uses it, so combinedObj is
            // ready when the merge path moves it into the hand.
            isCombining = meCustomerGenerator.CGenerator.isCombinationAvailable(item, allDishes);
            if (isCombining)
            {
                combinedObj = container.CombineDishes(LevelConfigure.getInstance.getComboItem(meCustomerGenerator.CGenerator.getComboID()));
            }
        }
        else
        {
            isCombining = false;
        }


        if (!isCombining)
        {
            // With a free hand, the food moves to it and the single-item track is cleared so
            // FoodProcess stops. The Northen level-1 tutorial also logs a pickup event.
            if (!(meContainer.isPlayerHandsFull()))
            {
                TransformItem(container.getPlayerHand());
                itemOnStation = false;
                item = null;
                progress.StopProgressBar();
                if (meGameController.controller.isInGameTutorial()&&meGameController.CurrentCusine==EnumCusine.Northen && meGameController.CuisineInfo.currentLevel==1)
                {
                    meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Level1_Tutorial_PickupFromTandoor);
                }
                return true;
            }
            else
            {
                // When the hands are full and tItem is given, the carried item is swapped in and
                // the station food moves into the hand through the last-element-as-parent overload
                // of TransformItem. The return is still false.
                if (tItem != null)
                {
                    progress.StopProgressBar();
                    GameObject[] rCheck = ReplaceItemsWithHands(tItem);
                    TransformItem(rCheck, true, true);
                }
                                
                return false;
            }
        }
        else
        {
            // The merge path moves the combo dish into the hand holding the matching dish. It then
            // removes the station food and the matched cooked item at once and empties the
            // station.
            GameObject cachObj = container.getCookedItemHand(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId);
            TransformItem(combinedObj, cachObj, meCustomerGenerator.CGenerator.getComboImage());
            DestroyStationFood();
            GameObject thisObj = container.getCookedItemByID(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId).gameObject;
            DestroyAnyObject(thisObj);
            progress.StopProgressBar();
            itemOnStation = false;
            item = null;
            return true;
        }
    }

    /// <summary>
    /// The batch version of the combo check. It returns true when the food left the station for a
    /// hand or a merge, and false when nothing moved or a swap was done.
    /// </summary>
    protected bool CheckForComboProcess(meFoodItem[] tItem, bool isMultiple)
    {
        if (container.getCookedItem() != null)
        {
            if (item!=null && (item.currentFoodState == meFoodItem.iStates.BURENED || container.getCookedItem().currentFoodState == meFoodItem.iStates.BURENED))
            {
                if (!(meContainer.isPlayerHandsFull()))
                {
                    TransformItem(container.getPlayerHand());
                    return true;
                }
                return false;
            }
            List<meFoodItem> allDishes = container.getCookedItems();
            if (multipleItems != null && multipleItems.Length > 0)
            {
                foreach (meFoodItem fFood in multipleItems)
                {
                    // Only batch items whose nextPID is -1 or 9 are offered for a combo. The first
                    // match builds the combo dish and ends the loop.
                    if (fFood.nextPID == -1 || fFood.nextPID == 9)
                    {
                        isCombining = meCustomerGenerator.CGenerator.isCombinationAvailable(fFood, allDishes);
                        if (isCombining)
                        {
                            combinedObj = container.CombineDishes(LevelConfigure.getInstance.getComboItem(meCustomerGenerator.CGenerator.getComboID()));
                            break;
                        }
                    }

                }
            }
            else if (item != null)
            {
                isCombining = meCustomerGenerator.CGenerator.isCombinationAvailable(item, allDishes);
                if (isCombining)
                {
                    combinedObj = container.CombineDishes(LevelConfigure.getInstance.getComboItem(meCustomerGenerator.CGenerator.getComboID()));
                }
            }

        }
        else
        {
            isCombining = false;
        }

        if (!isCombining)
        {
            if (!(meContainer.isPlayerHandsFull()))
            {
                // With a free hand, every food under the station moves to it and the batch track
                // is cleared.
                TransformItem(container.getPlayerHand(), true);
                isMultipleItemOnStation = false;
                multipleItems = null;
                progress.StopProgressBar();
                return true;
            }
            else
            {
                if (tItem != null && tItem.Length > 0)
                {
                    progress.StopProgressBar();
                    GameObject[] rCheck = ReplaceItemsWithHandsMultiple(tItem);
                    TransformItem(rCheck, true, true);
                }
                

                return false;
            }
        }
        else
        {
            GameObject cachObj = container.getCookedItemHand(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId);
            TransformItem(combinedObj, cachObj, meCustomerGenerator.CGenerator.getComboImage());
            DestroyStationFood();
            GameObject thisObj = container.getCookedItemByID(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId).gameObject;
            DestroyAnyObject(thisObj);
            progress.StopProgressBar();
            itemOnStation = false;
            isMultipleItemOnStation = false;
            item = null;
            multipleItems = null;
            return true;
        }
    }

    /// <summary>
    /// Places the item to processor, adds one item to the station, one by one.
    /// </summary>
    /// <param name="tItem">T item.</param>
    public virtual void PlaceItemToProcessor(meFoodItem tItem)
    {
        // Builds up a two-part load: the station starts cooking only when exactly two foods are
        // under it. Burnt items are refused without any change.
        meFoodItem DependentItem = null;
        meFoodItem[] fItem = null;
        if (tItem.currentFoodState != meFoodItem.iStates.BURENED)
        {
            // The object that held the item is deactivated before the item moves onto the station.
            if (tItem.transform.parent != null)
            {
                tItem.transform.parent.gameObject.SetActive(false);
            }
            TransformItem(this.gameObject, tItem, null);
            meTutorialHandler.onTutorialItemPlaced();

            // item is set only when the incoming food is the dependent one (dependentItemID not
            // -1). That way item ends up as the part that survives the pair.
            if (tItem.foodItem.dependentItemID != -1)
            {
                item = tItem;
                DependentItem = tItem;
            }
            fItem = getObjFromStation(true);
            // With exactly two foods, the cover closes, the timer starts and the non-dependent
            // parts are removed. Destroy is deferred to the end of the frame, but SetItemImage
            // searches for dependent items only, so it still finds the right object.
            if (fItem.Length == 2)
            {
                SetCoverStatus(false);
                itemOnStation = true;
                currentTime = Time.time;
                if(!meGameController.controller.isTrashTutorialRunning())
                {
                    // No progress bar is shown while the trash tutorial runs, but currentTime is
                    // still set, so cooking goes on.
                    progress.ActivateProgressBar(stationValues.processTime);

                }
                DestroyUnusedFromStation(fItem);
                SetItemImage();
            }
            // isCooked and isBurnt are reset even when only one part has been placed so far.
            isCooked = false;
            isBurnt = false;

            if (sudioInGame != null)
            {
                meAudioController.Instance.PlayLocationAudio(source, sudioInGame.processingClip, true);
            }
        }
    }

    /// <summary>
    /// Places the item to processor.
    /// </summary>
    /// <param name="tItem">T item.</param>
    public virtual void PlaceItemToProcessor(List<meFoodItem> tItem)
    {
        meFoodItem DependentItem = null;
        meFoodItem[] fItem = null;

        // Placement is refused when every food already under the station and every food in tItem
        // has dependentItemID -1.
        if (stationAndHandHasDependent(tItem))
        {
            return;
        }

        foreach (meFoodItem highItem in tItem)
        {
            if (highItem.currentFoodState != meFoodItem.iStates.BURENED)
            {
                if (highItem.transform.parent != null)
                {
                    highItem.transform.parent.gameObject.SetActive(false);
                }
                TransformItem(this.gameObject, highItem, null);

            }
        }
        meTutorialHandler.onTutorialItemPlaced();
        fItem = getObjFromStation(true);
        // Cooking starts once there are at least two foods and not all of them are dependent
        // items. AssignCombinationToStation then picks the dependent that goes with a
        // non-dependent base, removes the rest and makes it the new item.
        if(fItem != null && fItem.Length >= 2 && !itemInsideIsOnlyDependent())
        {
            DependentItem = AssignCombinationToStation();
            item = DependentItem;
            SetCoverStatus(false);
            itemOnStation = true;
            currentTime = Time.time;
            isBusy = true;
            if(!meGameController.controller.isTrashTutorialRunning())
            {
                progress.ActivateProgressBar(stationValues.processTime);
            }
            if(item != null)
            {
                // The chosen item's sprite is hidden while it cooks. The COOKED case of ItemPhase
                // shows it again.
                item.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
            DestroyUnusedFromStation(fItem);
            SetItemImage();
        }
        isCooked = false;
        isBurnt = false;
        if (sudioInGame != null)
        {
            meAudioController.Instance.PlayLocationAudio(source, sudioInGame.processingClip, true);
        }
    }

    /// <summary>
    /// Itemss the inside is only dependent.
    /// </summary>
    /// <returns><c>true</c>, if inside is only dependent was itemsed, <c>false</c> otherwise.</returns>
    protected bool itemInsideIsOnlyDependent()
    {
        // True only when at least one food is present and every one has a dependentItemID other
        // than -1. No foods, or any independent food, gives false.
        meFoodItem[] items = getObjFromStation(true);
        bool isDependent = false;
        if(items == null)
        {
            return false;
        }
        foreach(meFoodItem item in items)
        {
            if(item.foodItem.dependentItemID != -1)
            {
                isDependent = true;
            }
            else
            {
                return false;
            }
        }
        return isDependent;
    }

    /// <summary>
    /// Stations the and hand has dependent.
    /// </summary>
    /// <returns><c>true</c>, if and hand has dependent was stationed, <c>false</c> otherwise.</returns>
    /// <param name="tItem">T item.</param>
    protected bool stationAndHandHasDependent(List<meFoodItem> tItem)
    {
        // True only when every food under the station and every food in tItem has dependentItemID
        // -1 and at least one such food exists. A null on either side gives false.
        meFoodItem[] stationItems = getObjFromStation(true);
        bool hasDependentInsideStation = false;
        if(stationItems == null || tItem == null)
        {
            return false;
        }
        foreach(meFoodItem i in stationItems)
        {
            if(i.foodItem.dependentItemID == -1)
            {
                hasDependentInsideStation = true;
            }
            else
            {
                return false;
            }
        }
        foreach(meFoodItem item in tItem)
        {
            if(item.foodItem.dependentItemID == -1)
            {
                hasDependentInsideStation = true;
            }
            else
            {
                return false;
            }
        }
        return hasDependentInsideStation;
    }

    /// <summary>
    /// Assigns the combination to station.
    /// </summary>
    /// <returns>The combination to station.</returns>
    private meFoodItem AssignCombinationToStation()
    {
        meFoodItem[] items = getObjFromStation(true);
        meFoodItem dependentItem = null;
        int dependentID = 0;
        // The base id comes from the last food whose dependentItemID is -1. Example: a base with
        // itemId 7 keeps the food with dependentItemID 7 and destroys all others, the base
        // included. With no match the result is null.
        foreach(meFoodItem i in items)
        {
            if(i.foodItem.dependentItemID == -1)
            {
                dependentID = i.foodItem.itemId;
            }
        }
        for(int i=0; i<items.Length; i++)
        {
            if(dependentID == items[i].foodItem.dependentItemID)
            {
                dependentItem = items[i];
            }
            else
            {
                Destroy(items[i].gameObject);
            }
        }
        return dependentItem;
    }
    /// <summary>
    /// Destroys the unused from station.
    /// </summary>
    /// <param name="itemsInside">Items inside.</param>
    private void DestroyUnusedFromStation(meFoodItem[] itemsInside)
    {
        // Removes every food whose dependentItemID is -1 and leaves the dependent ones on the
        // station. Destroy takes effect at the end of the frame.
        foreach(meFoodItem i in itemsInside)
        {
            if(i.foodItem.dependentItemID == -1)
            {
                Destroy(i.gameObject);
            }
        }
    }

    /// <summary>
    /// Resets the station items.
    /// </summary>
    private void ResetStationItems()
    {
        multipleItems = null;
        isMultipleItemOnStation = true;
        itemOnStation = false;
        item = null;
    }

    /// <summary>
    /// Places the item to station.
    /// </summary>
    /// <param name="tItem">T item.</param>
    public virtual void PlaceItemToStation(meFoodItem[] tItem)
    {
        // A batch is accepted only when the station holds no active food and element 0 is neither
        // cooked nor burnt. The other elements are not checked.
        if (isStationAvailable() && tItem[0].currentFoodState != meFoodItem.iStates.COOKED
            && tItem[0].currentFoodState != meFoodItem.iStates.BURENED)
        {
            if (tItem[0].transform.parent != null)
            {
                tItem[0].transform.parent.gameObject.SetActive(false);
            }
            // The batch moves under the station first. multipleItems then keeps this same array,
            // so later changes to the items show up through either reference.
            TransformItem(tItem);
            meTutorialHandler.onTutorialItemPlaced();
            multipleItems = tItem;
            
            currentTime = Time.time;
            
            isMultipleItemOnStation = true;
            if(!meGameController.controller.isTrashTutorialRunning())
            {
                // Batch loads always get a progress bar covering both the process time and the
                // burn time.
                progress.ActivateProgressBar(stationValues.processTime, stationValues.burningTime);
            }
            SetItemImage(this.gameObject, tItem[0].foodItem.getTexture2D(tItem[0].pTextureState), true);
            isCooked = false;
            isBurnt = false;
            if (sudioInGame != null)
            {
                meAudioController.Instance.PlayLocationAudio(source, sudioInGame.processingClip, true);
            }
        }
    }

    /// <summary>
    /// Places the item to station.
    /// </summary>
    /// <param name="tItem">T item.</param>
    /// <param name="singleProcess">If set to <c>true</c> single process.</param>
    public virtual void PlaceItemToStation(meFoodItem tItem, bool singleProcess)
    {
        // Accepted only on an empty station and for food that is not already cooked or burnt.
        // Anything else leaves the station and the item unchanged.
        if (isStationAvailable()  && tItem.currentFoodState != meFoodItem.iStates.COOKED
           && tItem.currentFoodState != meFoodItem.iStates.BURENED)
        {
            if (tItem.transform.parent != null)
            {
                tItem.transform.parent.gameObject.SetActive(false);
            }
            TransformItem(this.gameObject, tItem, null);
            meTutorialHandler.onTutorialItemPlaced();
            item = tItem;

            itemOnStation = true;
            currentTime = Time.time;
            if(!meGameController.controller.isTrashTutorialRunning())
            {
                // singleProcess shows a bar for the process time only. Otherwise the bar also
                // covers the burn time.
                if (singleProcess)
                {
                    progress.ActivateProgressBar(stationValues.processTime);
                }
                else
                {
                    progress.ActivateProgressBar(stationValues.processTime, stationValues.burningTime);
                }
            }
            // The sprite shown on the station comes from the item's texture for its current
            // pTextureState.
            SetItemImage(this.gameObject, tItem.foodItem.getTexture2D(tItem.pTextureState));
            isCooked = false;
            isBurnt = false;
            SetCoverStatus(false);
            if (sudioInGame != null)
            {
                meAudioController.Instance.PlayLocationAudio(source, sudioInGame.processingClip, true);
            }
            if (meGameController.controller.isInGameTutorial() && meGameController.CurrentCusine == EnumCusine.Northen &&meGameController.CuisineInfo.currentLevel == 1)
            {
                meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Level1_Tutorial_PlacedToTandoor);
            }
        }
    }
    /// <summary>
    /// Changes for the tutorial, set a temp burning.
    /// </summary>
    /// <param name="fItem">F item.</param>
    public void ChangeForTutorial(meFoodItem fItem)
    {
        // Makes both the process and burn times 1 by writing into stationValues itself, so later
        // loads on this station also use them, and marks the given item burnt straight away.
        progress.ActivateProgressBar(1f, 1f);
        stationValues.processTime = 1;
        stationValues.burningTime = 1;
        fItem.currentFoodState = meFoodItem.iStates.BURENED;
        fItem.pTextureState = meFoodItem.processState.BURN;
    }

    #region Replace functions

    /// <summary>
    /// Replaces the items with hands.
    /// </summary>
    /// <returns>The items with hands.</returns>
    /// <param name="tItem">T item.</param>
    public GameObject[] ReplaceItemsWithHands(meFoodItem tItem)
    {
        // The hand is looked up by item id, with a flag and this station's processID. Nothing
        // changes when no hand matches.
        GameObject hasItem = container.getItemHand(tItem.foodItem.itemId, true, processID);

        if (hasItem == null)
        {
            return null;
        }

        GameObject[] switchObj = new GameObject[2];

        // Only uncooked, unburnt items are swapped in. They restart the timer and get a progress
        // bar covering both process and burn time.
        if ((tItem.currentFoodState != meFoodItem.iStates.COOKED
            && tItem.currentFoodState != meFoodItem.iStates.BURENED))  
        {
            // Index 0 is the station's current food and index 1 is the hand. TransformItem(hObj, true,
            // true) then makes the hand the parent, and the old food ends up carried.
            switchObj[0] = getObjFromStation();
            switchObj[0].transform.parent = null;
            switchObj[1] = hasItem;
            TransformItem(this.gameObject, tItem, null);
            itemOnStation = true;
            item = tItem;
            currentTime = Time.time;
            progress.ActivateProgressBar(stationValues.processTime, stationValues.burningTime);
            SetItemImage(this.gameObject, tItem.foodItem.getTexture2D(tItem.pTextureState));
            isCooked = false;
            isBurnt = false;
            return switchObj;
        }
        return null;
    }

    /// <summary>
    /// Collects the item ids in array order, duplicates included. An empty array gives an empty
    /// list.
    /// </summary>
    public List<int> getListIds(meFoodItem[] tItem) {
        List<int> itemIds = new List<int>();
        for(int i=0;i<tItem.Length;i++){
            itemIds.Add(tItem[i].foodItem.itemId);
        }
        return itemIds;
    }

    /// <summary>
    /// Replaces the items with hands multiple.
    /// </summary>
    /// <returns>The items with hands multiple.</returns>
    /// <param name="tItem">T item.</param>
    public virtual GameObject[] ReplaceItemsWithHandsMultiple(meFoodItem[] tItem)
    {
        // The hand is matched against the whole carried set. When none matches, nothing moves.
        GameObject hasItem = container.getItemHand(tItem);
        if (hasItem == null)
        {
            return null;
        }

        meFoodItem[] fItem = getObjFromStation(true);
        List<GameObject> switchObj = new List<GameObject>();
        for(int i = 0; i < fItem.Length; i++)
        {
            switchObj.Add(fItem[i].gameObject);
            switchObj[i].gameObject.transform.parent = null;
        }

        // The hand is added last so the last-element-as-parent TransformItem overload puts all the
        // old station foods into it.
        switchObj.Add( hasItem);
        for (int i =0;i<tItem.Length;i++)
        {
            // The carried items that are not burnt move onto the station before their state is
            // checked. The single-item track is cleared in any case.
            if(tItem[i].currentFoodState != meFoodItem.iStates.BURENED)
            {
                TransformItem(this.gameObject, tItem[i], null);
            }
        }
        item = null;
        itemOnStation = false;
        isCooked = false;
        isBurnt = false;
        // The batch timer, bar and sprite are restarted only when element 0 is neither cooked nor
        // burnt.
        if ((tItem[0].currentFoodState != meFoodItem.iStates.COOKED
            && tItem[0].currentFoodState != meFoodItem.iStates.BURENED))
        {
            multipleItems = new meFoodItem[tItem.Length];
            multipleItems = tItem;
            isMultipleItemOnStation = true;
            currentTime = Time.time;
            progress.ActivateProgressBar(stationValues.processTime, stationValues.burningTime);
            SetItemImage(this.gameObject, tItem[0].foodItem.getTexture2D(tItem[0].pTextureState),multipleItems[0]);
            
        }
        return switchObj.ToArray();
    }

    /// <summary>
    /// Replaces the items with hands multiple.
    /// </summary>
    /// <returns>The items with hands multiple.</returns>
    /// <param name="tItem">T item.</param>
    public virtual GameObject[] ReplaceItemsWithHandsMultiple(meFoodItem tItem)
    {
        // Like the single swap, but the incoming item becomes a one-element batch, so the batch
        // track runs it.
        GameObject hasItem = container.getItemHand(tItem.foodItem.itemId, true);
        if (hasItem == null)
        {
            return null;
        }

        // When the incoming item is cooked or burnt this returns null and the station keeps its
        // foods.
        if ((tItem.currentFoodState != meFoodItem.iStates.COOKED
            && tItem.currentFoodState != meFoodItem.iStates.BURENED))
        {
            meFoodItem[] fItem = getObjFromStation(true);
            List<GameObject> switchObj = new List<GameObject>();
            for(int i = 0; i < fItem.Length; i++)
            {
                switchObj.Add(fItem[i].gameObject);
                switchObj[i].gameObject.transform.parent = null;
            }
            switchObj.Add( hasItem);
            TransformItem(this.gameObject, tItem, null);
            multipleItems = new meFoodItem[1];
            multipleItems[0] = tItem;
            isMultipleItemOnStation = true;
            currentTime = Time.time;
            progress.ActivateProgressBar(stationValues.processTime, stationValues.burningTime);
            SetItemImage(this.gameObject, tItem.foodItem.getTexture2D(tItem.pTextureState),multipleItems[0]);
            isCooked = false;
            isBurnt = false;
            return switchObj.ToArray();
        }
        return null;
    }

    #endregion

    /// <summary>
    /// Boosts the processing time.
    /// </summary>
    /// <param name="boost">Boost.</param>
    public void BoostProcessing(int boost)
    {
        // Nothing happens before SetInitValues has supplied stationValues.
        if (stationValues == null)
        {
            return;
        }
        // A new Upgrades object is filled and swapped in, so the instance passed to SetInitValues
        // keeps its original values.
        Upgrades boostedValues = new Upgrades();
        boostedValues.burningTime = stationValues.burningTime;
        boostedValues.capacity = stationValues.capacity;
        boostedValues.coinGeneration = stationValues.coinGeneration;
        boostedValues.processTime = stationValues.processTime;
        if (stationValues.processTime > 0)
        {
            // Shortens processTime by boost percent and rounds to a whole number. Example: 7 with
            // boost 15 gives 7 × 0.85 = 5.95, rounded to 6. A processTime of 0 or less is left
            // unchanged.
            boostedValues.processTime = Mathf.RoundToInt(boostedValues.processTime * (1.0f - boost * 0.01f));
            stationValues = boostedValues;
        }
    }

    /// <summary>
    /// Gets the cover object.
    /// </summary>
    /// <returns>The cover object.</returns>
    protected GameObject getCoverObject()
    {
        // Only a direct child named exactly "Cover" is found. Without one, SetCover does nothing.
        Transform cover = gameObject.transform.FindChild("Cover");
        if (cover != null)
        {
            return cover.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Sets the cover.
    /// </summary>
    /// <param name="status">If set to <c>true</c> status.</param>
    protected void SetCover(bool status)
    {
        if (coverObj != null)
        {
            coverObj.SetActive(status);
        }
    }

    /// <summary>
    /// Sets the cover status.
    /// </summary>
    /// <param name="isOpen">If set to <c>true</c> is open.</param>
    protected void SetCoverStatus(bool isOpen)
    {
        // A locked station keeps its cover visuals as SetLocks left them.
        if (!enabledStation)
        {
            return;
        }
        if (coverOpen != null)
        {
            coverOpen.SetActive(isOpen);
        }
        if (coverClosed != null)
        {
            coverClosed.SetActive(!isOpen);
        }
    }

    #region ItemPhase

    /// <summary>
    /// Items the phase.
    /// </summary>
    /// <param name="phase">Phase.</param>
    protected virtual void ItemPhase(meFoodItem.iStates phase)
    {
        // Single-track phase handler. It reacts only to a phase that differs from the last one
        // handled.
        if (item == null)
        {
            return;
        }
        if (phase == itemPhase)
        {
            return;
        }
        itemPhase = phase;
        switch (phase)
        {
            case meFoodItem.iStates.COOKING:
                // While cooking, the food's sprite is hidden and the cover shown, so the station
                // itself shows the cooking state.
                meFoodItem station = getItemFromStation();
                station.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                SetCover(true);
                break;
            case meFoodItem.iStates.COOKED:
                meFoodItem stationCooked = getItemFromStation();

                // The food takes the texture its foodItem defines for this processID, is shown
                // again, and the cover is hidden.
                stationCooked.ChangeSprite(stationCooked.foodItem.getTextureForThisProcess(processID));
                stationCooked.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                SetCover(false);
                break;
            case meFoodItem.iStates.BURENED:
                // Burning plays the burn sound and swaps in the level's shared burnt texture.
                meAudioController.Instance.PlayLocationAudio(source, meAudioController.Instance.burnFoodCLip);

                getItemFromStation().ChangeSprite(meLevelController.instance.burnFoodTexture);
                // The burn tutorial starts only for Northen before it has been finished, and only
                // when a hand is free, no trash tutorial is running and the end popup is not
                // shown. isTrashTutorial is set first so a second burn does not start it again.
                if(!meGameController.CuisineInfo.isBurnTutorialFinish && meGameController.CurrentCusine == EnumCusine.Northen 
                    && !meContainer.isPlayerHandsFull() && !UIRoot.root.tutorial.isTrashTutorial && !UIRoot.root.popups.gameInfo.endObject.activeSelf)
                {
                    UIRoot.root.tutorial.isTrashTutorial = true;
                    meGameController.controller.OnFoodBurn(this.gameObject);
                }
                // Every burn is counted and reported to analytics by item name, so item must still
                // be set here.
                meGameController.controller.pluginManager.analytics.ItemBurenCount++;
                meGameController.controller.pluginManager.analytics.reportItemBurn(item.foodItem.itemName);
                break;
        }
    }

    /// <summary>
    /// Items the phase.
    /// </summary>
    /// <param name="phase">Phase.</param>
    /// <param name="isMultiple">If set to <c>true</c> is multiple.</param>
    protected virtual void ItemPhase(meFoodItem.iStates phase, bool isMultiple)
    {
        // The batch handler does only the visual work: sprites and cover. It has no tutorial or
        // analytics hooks.
        if (multipleItems == null)
        {
            return;
        }
        if (phase == itemPhase)
        {
            return;
        }
        itemPhase = phase;
        switch (phase)
        {
            case meFoodItem.iStates.COOKING:
                // Only the cover is shown here; FoodProcess hid the batch sprites itself when
                // cooking began.
                SetCover(true);
                break;
            case meFoodItem.iStates.COOKED:
                foreach (var item in multipleItems)
                {
                    item.ChangeSprite(item.foodItem.getTextureForThisProcess(processID));
                }
                SetCover(false);
                break;
            case meFoodItem.iStates.BURENED:
                meAudioController.Instance.PlayLocationAudio(source, meAudioController.Instance.burnFoodCLip);
                foreach (var item in multipleItems)
                {
                    item.ChangeSprite(meLevelController.instance.burnFoodTexture);
                }
                break; 
        }
    }

    /// <summary>
    /// Destroys the station food.
    /// </summary>
    protected void DestroyStationFood()
    {
        // Used wherever the station must be empty right away, such as game over and merges.
        DestroyStationObjects();
    }

    /// <summary>
    /// Destroys the station objects.
    /// </summary>
    protected void DestroyStationObjects()
    {
        meFoodItem[] fitem = getObjFromStation(true);
        if (fitem != null)
        {
            for (int i = 0; i < fitem.Length; i++)
            {
                // DestroyImmediate removes the objects at once, so a check such as
                // isStationAvailable or getObjFromStation in the same frame no longer finds them.
                DestroyImmediate(fitem[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Destroys the any object.
    /// </summary>
    /// <param name="obj">Object.</param>
    protected void DestroyAnyObject(Object obj)
    {
        DestroyImmediate(obj);
    }

    #endregion

    #region Check functions

    /// <summary>
    /// Determines whether this station is available.
    /// </summary>
    /// <returns><c>true</c> if this instance is station available; otherwise, <c>false</c>.</returns>
    public bool isStationAvailable()
    {
        // Available means no active meFoodItem on this object or under it. Food with a hidden
        // sprite still counts, because its GameObject stays active.
        if (GetComponentInChildren<meFoodItem>())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Determines whether this station is available.
    /// </summary>
    /// <returns><c>true</c> if this instance is station available the specified obj; otherwise, <c>false</c>.</returns>
    /// <param name="obj">Object.</param>
    public bool isStationAvailable(GameObject obj)
    {
        if (obj.GetComponentInChildren<meFoodItem>())
        {
            return false;
        }
        return true;
    }

    #endregion

    #region GetComponent wrappers

    /// <summary>
    /// Gets the Component within the children.
    /// </summary>
    /// <returns>The ch.</returns>
    /// <param name="refObj">Reference object.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    protected T GetCh<T>(GameObject refObj)
    {
        // This is GetComponentInChildren on refObj, so refObj must not be null and only active
        // components are found.
        return refObj.GetComponentInChildren<T>();
    }

    /// <summary>
    /// Gets the Component within the children.
    /// </summary>
    /// <returns>The ch.</returns>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    protected T GetCh<T>()
    {
        return GetComponentInChildren<T>();
    }

    /// <summary>
    /// Gets the Component within object.
    /// </summary>
    /// <returns>The c.</returns>
    /// <param name="refObj">Reference object.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    protected T GetC<T>(GameObject refObj)
    {
        return refObj.GetComponent<T>();
    }

    #endregion
}
