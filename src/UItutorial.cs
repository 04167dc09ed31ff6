/*
 * Drives a tutorial overlay that steps through an ordered array of targets. World objects get a
 * circular focus placed by converting camera viewport points to canvas coordinates. UI elements
 * get a rectangular focus and a one-shot button listener. meTutorialHandler events tie the steps
 * together: a completed process advances activeIndex through TriggerNextTutorial, and running past
 * the end raises onTutorialFinish and hides the overlay. While the in-game tutorial runs, a status
 * poll every 0.2 seconds hides the focus whenever the player or customers are busy. Helpers at the
 * end start the first two levels from the play-button flow.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;

public class UItutorial : MonoBehaviour
{
    public GameObject root;
    public RectTransform circularFocus;
    public RectTransform rectangularFocus;
    public RectTransform CanvasRect;
    public Camera cam;
    /// <summary>
    /// Ordered tutorial targets. activeIndex selects the current one, and market tutorials may
    /// rebuild this array partway through.
    /// </summary>
    public GameObject[] arryObjects;
    private int activeIndex;
    /// <summary>
    /// Chooses the path in SetTo. True means the UI path: rectangular focus, button listener and
    /// dialog taken from CurrentUITutorialData. False means the world-object path with the circular
    /// focus.
    /// </summary>
    private bool isUItutorial;
    GameObject tempObjectListener;
    /// <summary>
    /// Kept so that ProceedTutorialProcess can remove the same delegate instance; a freshly created
    /// delegate would not match and would stay attached.
    /// </summary>
    UnityEngine.Events.UnityAction buttonListener;
    /// <summary>
    /// Holds the last in-game dialog so SetTo only rewrites the text when it changes.
    /// </summary>
    string lastDialogString = string.Empty;
    [Header("Tutorial Dialog")]
    public GameObject dialogbox;
    public Text txDialog;
    public GameObject arrowObj;
    /// <summary>
    /// Last target passed to SetTo or TapAndHoldSetTo. OnTutorialStationProcessed reads it to
    /// choose its message.
    /// </summary>
    private GameObject tempStationObj;

    [Header("For tutorial block background")]
    public GameObject tutorialBackPanel;
    public GameObject[] rectangleCorners;
    public GameObject tapAndHoldSlider;
    [Header("Curent UI Tutorial Data")]
    public TutorialController.TutorialData CurrentUITutorialData;

    public bool isTrashTutorial;

    /// <summary>
    /// Paired with OnDisable so that each enable adds exactly one handler per event. Repeated
    /// enables therefore never stack handlers.
    /// </summary>
    private void OnEnable()
    {
        meTutorialHandler.onTutorialStart += OnTutorialStart;
        meTutorialHandler.onTutorialFinish += OnTutorialFinish;
        meTutorialHandler.onProcessComplete += OnProcessComplete;
        meTutorialHandler.onTutorialStationProcessed += OnTutorialStationProcessed;
        meTutorialHandler.onTutorialItemPlaced += OnTutorialItemPlaced;
    }
    private void OnDisable()
    {
        meTutorialHandler.onTutorialStart -= OnTutorialStart;
        meTutorialHandler.onTutorialFinish -= OnTutorialFinish;
        meTutorialHandler.onProcessComplete -= OnProcessComplete;
        meTutorialHandler.onTutorialStationProcessed -= OnTutorialStationProcessed;
        meTutorialHandler.onTutorialItemPlaced -= OnTutorialItemPlaced;
    }

    /// <summary>
    /// FinishTutorial raises onTutorialFinish, which also runs this object's own OnTutorialFinish
    /// while it is subscribed. Only after that is the index reset and the overlay hidden.
    /// </summary>
    public void FinishTutorial()
    {
        meTutorialHandler.onTutorialFinish();

        activeIndex = 0;
        Hide();
    }

    void OnTutorialStart()
    {

    }
    void OnTutorialItemPlaced()
    {
        // Hides the dialog and arrow until OnTutorialStationProcessed shows them again.
        dialogbox.SetActive(false);
        arrowObj.SetActive(false);
    }

    void OnTutorialStationProcessed()
    {
        arrowObj.SetActive(true);

        // A food item under the station picks the message. If nextPID is -1, the item's name is
        // shown with the "ready" text. A burnt state gets the tandoor message, and anything else
        // gets the generic pick-up text. A customer location falls back to the usual in-game text.
        if (tempStationObj.GetComponentInChildren<meFoodItem>() != null)
        {
            if (tempStationObj.GetComponentInChildren<meFoodItem>().nextPID == -1)
            {
                SetDialogText(tempStationObj.GetComponentInChildren<meFoodItem>().name + " is ready, let's pick it up!");
            }
            else if (tempStationObj.GetComponentInChildren<meFoodItem>().pTextureState == meFoodItem.processState.BURN)
            {
                SetDialogText("Tap on the tandoor station to pick up the burnt item...");
            }
            else
                SetDialogText("Tap to pick up the dish...");
        }
        else if (tempStationObj.GetComponent<meCustomerLocation>())
        {
            SetDialogText(GetDialogValueInGame(tempStationObj));
        }
    }

    void OnTutorialFinish()
    {
        // The soup flags must be set before StartLevelAfterTutorial runs below, so these two
        // checks keep that order.
        if (!isUItutorial && meGameController.controller.gameState == meGameController.GameState.TutorialIngame)
        {
            CheckifSoupTutorialFinished();
        }
        if (!isUItutorial && meGameController.controller.gameState == meGameController.GameState.TutorialIngame)
        {
            UIRoot.root.preLevelSelect.StartLevelAfterTutorial();
        }
        // Turns back on the market scrolling that GenerateElementsForMarketTut disabled while a
        // card was highlighted.
        UIRoot.root.market.applianceMarket.GetComponent<ScrollRect>().enabled = true;
        UIRoot.root.market.decorMarket.GetComponent<ScrollRect>().enabled = true;
        UIRoot.root.market.foodMarket.GetComponent<ScrollRect>().enabled = true;
    }
    void CheckifSoupTutorialFinished()
    {
      // This only applies to the Coastal cuisine. A flag is marked done only when the soup station
      // in kitchen collider entry 4 or 3 has iActiveLvl equal to the current level's number.
      if (meGameController.CurrentCusine== EnumCusine.Coastal)
      {
        GameObject tempPrownObj = meKitchenControllerBase.instance.stationsColliders[4].obj;
        if(tempPrownObj.GetComponent<meSoupStation>().iActiveLvl == LevelConfigure.getInstance.currentLevel.levelNumber)
        {
          meGameController.CuisineInfo.isPrwanSoupTutorialFinished = true;
        }
        GameObject tempCrabObj =meKitchenControllerBase.instance.stationsColliders[3].obj;
        if(tempCrabObj.GetComponent<meSoupStation>().iActiveLvl== LevelConfigure.getInstance.currentLevel.levelNumber)
        {
          meGameController.CuisineInfo.isCrabSoupTutorialFinished = true;
        }
      }


    }
    void OnProcessComplete()
    {
        TriggerNextTutorial();
    }
    void Awake()
    {
        // The camera is found by object name; getLocalPos needs it to project world targets.
        cam = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    public bool isInUITutorial()
    {
        return isUItutorial;
    }

    void CheckTutorialStatus()
    {
        // While the player is moving or any customer is eating or drinking, the focus and dialog
        // are hidden and the blocking back panel is shown. Otherwise the focus returns, the click
        // flag is reset and the dialog is placed again on every tick.
        if (meGameController.controller.isInGameTutorial() && (PlayerController.Player.isMove || meCustomerGenerator.CGenerator.isCustomerEating() || meCustomerGenerator.CGenerator.isCustomerDrinking()))
        {
            circularFocus.gameObject.SetActive(false);
            tutorialBackPanel.SetActive(true);
            dialogbox.SetActive(false);
        }
        else
        {
            circularFocus.gameObject.SetActive(true);
            TutorialDarkObject.isClickedOnObject = false;
            tutorialBackPanel.SetActive(false);
            SetDialogBoxPosition();
        }
    }
    /// <summary>
    /// Starts the in-game path. objList must hold at least one object, because entry 0 is focused
    /// at once.
    /// </summary>
    public void StartTutorial(List<GameObject> objList)
    {
        rectangularFocus.gameObject.SetActive(false);
        circularFocus.gameObject.SetActive(true);
        TutorialDarkObject.isClickedOnObject = false;
        arrowObj.SetActive(true);
        isUItutorial = false;
        activeIndex = 0;
        arryObjects = objList.ToArray();
        Show();
        SetTo(arryObjects[activeIndex]);
    }

    public void StartTheInvoke()
    {
        // A float.Epsilon delay runs the first poll almost at once. Unlike Show, nothing is
        // cancelled first, and the in-game tutorial state is not checked.
        InvokeRepeating("CheckTutorialStatus", float.Epsilon, 0.2f);

    }
    /// <summary>
    /// Starts the UI path. The targets are copied from each DataUnit's obj, and DataUnit must be
    /// non-empty because entry 0 is used at once. The first unit's actions run right after it is
    /// shown.
    /// </summary>
    public void StartUITutorial(TutorialController.TutorialData tut)
    {
        rectangularFocus.gameObject.SetActive(true);
        circularFocus.gameObject.SetActive(false);
        arrowObj.SetActive(true);
        CurrentUITutorialData = tut;
        isUItutorial = true;
        activeIndex = 0;
        arryObjects = new GameObject[tut.DataUnit.Length];
        for (int i = 0; i < tut.DataUnit.Length; i++)
        {
            arryObjects[i] = tut.DataUnit[i].obj;
        }
        Show();
        SetTo(tut.DataUnit[0].obj);
        ReportActionsOnTutUnit();
    }

    //for tap and hold tutorial
    public void StartTapAndHoldTutorial(GameObject orderobj)
    {
        root.SetActive(true);
        rectangularFocus.gameObject.SetActive(false);
        circularFocus.gameObject.SetActive(true);
        arrowObj.SetActive(true);
        // Track 0 loops the "HoldTap" animation on the Spine pointer. hideTapAndHoldTurorial
        // switches it back to "HandTap".
        arrowObj.GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, "HoldTap", true);
        isUItutorial = true;
        activeIndex = 0;
        TapAndHoldSetTo(orderobj);
        UIRoot.root.tutorial.tapAndHoldSlider.SetActive(true);
    }
    public void hideTapAndHoldTurorial()
    {
        // Marks the tap-and-hold step done. OnProcessComplete then advances activeIndex through
        // whatever arryObjects holds at this point.
        meGameController.playerDaya.isTapAndHoldTuorialfinished = true;
        circularFocus.gameObject.SetActive(false);
        root.SetActive(false);
        OnProcessComplete();
        UIRoot.root.preLevelSelect.ChangeStateToInGame();
        arrowObj.GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, "HandTap", true);
        UIRoot.root.tutorial.tapAndHoldSlider.SetActive(false);
    }
    /// <summary>
    /// Uses fixed text and moves the circular focus onto the world object without checking the UI
    /// flag.
    /// </summary>
    public void TapAndHoldSetTo(GameObject obj)
    {
        tempStationObj = obj;
        string toBeSet = "Tap and hold on the order to remember it's recipe.";
        SetDialogText(toBeSet);
        Vector2 loalPosition = getLocalPos(obj);

        SetTransform(loalPosition);
        SetDialogBoxPosition();
    }
    public void SetTo(GameObject obj)
    {
        tempStationObj = obj;
        if (!isUItutorial)
        {
            if (UIRoot.root.tutorial.isTrashTutorial)
            {
                // During a trash tutorial, the BoxCollider of kitchen collider entry 6 is turned
                // on so that object can be tapped.
                meSectionGeomatry.geomatry.kitchenController.stationsColliders[6].obj.GetComponent<BoxCollider>().enabled = true;
            }
            string toBeSet = GetDialogValueInGame(obj);
            // With identical text the dialog keeps its current visibility, so a box hidden by
            // OnTutorialItemPlaced stays hidden.
            if (lastDialogString != toBeSet)
            {
                SetDialogText(toBeSet);
                lastDialogString = toBeSet;
            }
            Vector2 loalPosition = getLocalPos(obj);
            SetTransform(loalPosition);
        }
        else
        {
            // A null UI target skips the listener and focus placement, so that step shows only its
            // dialog.
            if (obj != null)
            {
                SetUIpositionAndListener(obj);
            }
            SetDialogText(GetDialogValueUI());
        }
        SetDialogBoxPosition();
    }

    public string GetDialogValueUI()
    {
        // This is only valid while a UI tutorial is loaded and activeIndex is within DataUnit.
        return CurrentUITutorialData.DataUnit[activeIndex].dialog;
    }
    public string GetDialogValueInGame(GameObject obj)
    {
        // A null result makes SetDialogText hide the dialog box.
        if (obj == null) return null;
        // The first matching component wins, so order matters. For example, a tandoor with a burnt
        // food item hits the burnt check before the plain tandoor text.
        if (obj.GetComponent<meRawItemPlate>() != null)
        {
            return "Tap to pick " + obj.GetComponentInChildren<meFoodItem>().foodItem.rawItemName + "...";
        }
        else if (obj.GetComponent<meTandoor>() != null && obj.GetComponentInChildren<meFoodItem>() != null && obj.GetComponentInChildren<meFoodItem>().currentFoodState == meFoodItem.iStates.BURENED)
        {
            return "Tap on the tandoor station to pick up the burnt item...";
        }
        else if (obj.GetComponent<meTandoor>() != null)
        {
            return "Tap to place on Tandoor...";
        }
        else if (obj.GetComponent<meCustomerLocation>() != null)
        {
            if (!obj.GetComponent<meCustomerLocation>().customerCoins.activeSelf)
            {
                return "Tap the customer's order to serve.";
            }
            else
            {
                return "Served! Now collect the coins and vacate the seat for the next customer!";
            }

        }
        else if (obj.GetComponent<meFryer>() != null)
        {
            // A fryer in any cuisine other than these two returns nothing here. It falls through
            // to the chain below, which starts a separate if.
            if (meGameController.CurrentCusine == EnumCusine.Northen)
            {
                return "Tap to place it on Kadhai";
            }
            else if (meGameController.CurrentCusine == EnumCusine.Southern)
            {
                return "Tap to place on Kadhai Station...";
            }

        }
        if (obj.GetComponent<meChopper>() != null)
        {
            return "Place it on the board for chopping...";
        }
        else if (obj.GetComponent<meChoppedContainer>() != null)
        {
            return meChopper.RawName + " is chopped, let's pick them up!";
        }
        else if (obj.GetComponent<meMasalaContainer>() != null)
        {
            return meMasalaMix.RawName + " is mixed with masala, let's pick them up!";
        }
        else if (obj.GetComponent<meMasalaMix>() != null)
        {
            return "Place it on Masala to spice it up!";
        }
        else if (obj.GetComponent<meDrinkStation>() != null)
        {
            return "Tap to pick " + DrinkName() + "...";
        }
        else if (obj.GetComponent<meDustbin>() != null)
        {
            return "Tap on the bin to trash it.";
        }
        else if (obj.GetComponent<mePowerUpTableStation>() != null)
        {
            return "Tap to pick up the item...";
        }
        else if (obj.GetComponent<meWarming>() != null)
        {
            return "You can place ready items on warming station forever!";
        }
        else if (obj.GetComponent<meIdli>() != null)
        {
            return "Place in Idli Processor.";
        }
        else if (obj.GetComponent<meChatniStation>() != null)
        {
            return "Tap to add Chutney and Sambar to your item...";
        }
        else if (obj.GetComponent<meTawa>() != null)
        {
            return "Tap to place on Tawa Station...";
        }
        else if (obj.GetComponent<meDosa>() != null)
        {
            return "Tap to place it in Dosa Processor...";
        }
        else if (obj.GetComponent<meAppam>() != null)
        {
            return "Tap to place it in Appam Processor...";
        }
        else if (obj.GetComponent<meKadhai>() != null)
        {
            return "Tap to place it in Kadhai Station...";
        }
        else if (obj.GetComponent<meSoupStation>() != null)
        {
            return "Tap to place it on soup station...";
        }
        else if (obj.GetComponent<meSaladAndRiceStation>() != null && obj.name== "SaladStation")
        {
            return "Tap to pick salad topping...";
        }
        else if (obj.GetComponent<meSaladAndRiceStation>() != null && obj.name == "RiceStation")
        {
            return "Tap to pick rice topping...";
        }
        else if (obj.GetComponent<meDippingStation>() != null && obj.name == "RedSauceStation")
        {
            return "Tap to dip in white sauce...";
        }
        else if (obj.GetComponent<meDippingStation>() != null && obj.name== "BlackSauceStation")
        {
            return "Tap to dip in black sauce...";
        }
        else if (obj.GetComponent<meDippingContainer>() != null)
        {
          return "Tap to pick up from dipping container...";
        }
        else if(obj.name=="refObj")
        {
            return "Tap to pick soup...";
        }
        // Reached when no component or name above matches the target.
        return "Report the Bug fo Tutorial, if you get this!";
    }
    private string DrinkName()
    {
        // Other cuisines return null, which C# concatenation treats as empty text in the drink
        // message.
        if (meGameController.CurrentCusine == EnumCusine.Northen)
        {
            return "Lassi";
        }
        else if (meGameController.CurrentCusine == EnumCusine.Southern)
        {
            return "Coffee";
        }
        return null;
    }
    void SetDialogBoxPosition()
    {
        // Uses whichever focus is active. Focus coordinates are centred on the canvas, so y > 0
        // means the upper half. For example, a focus at y = 120 anchors the dialog to the bottom
        // middle with a bottom pivot, and y = -120 anchors it to the top.
        RectTransform focusRect = circularFocus.gameObject.activeSelf ? circularFocus : rectangularFocus;

        if (focusRect.anchoredPosition.y > 0)
        {
            dialogbox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0);
            dialogbox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0);
            dialogbox.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0);
        }
        else
        {
            dialogbox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
            dialogbox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
            dialogbox.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
        }
    }

    void SetDialogText(string text)
    {
        // Null text hides the box instead of showing an empty one.
        dialogbox.SetActive(text != null);
        txDialog.text = text;
    }

    void TriggerNextTutorial()
    {
        // Example with three targets: completions move the index to 1, then 2, then 3. At 3 the
        // finish event fires, the index returns to 0 and the overlay hides.
        activeIndex++;

        if (arryObjects.Length <= activeIndex)
        {
            meTutorialHandler.onTutorialFinish();
            activeIndex = 0;
            Hide();
        }
        else
        {

            // This must run before SetTo, because it may rebuild arryObjects that SetTo reads at
            // activeIndex.
            GenerateElementsForMarketTut();

            arrowObj.SetActive(true);
            SetTo(arryObjects[activeIndex]);
            ReportActionsOnTutUnit();
        }
    }
    public void ForceFinishTutorial()
    {
        // Does the same steps as FinishTutorial.
        meTutorialHandler.onTutorialFinish();
        activeIndex = 0;
        Hide();
    }

    [Header("Dynamic upgrade card for market tutro")]
    string upgradeCardName = null;
    int lenghtFor;
    bool isMatchFound;
    void GenerateElementsForMarketTut()
    {
        // This acts only on the second step, and only when the first target was one of the three
        // market tab buttons. Each tab sets the card name and the new sequence length. It also
        // stops that tab's ScrollRect so the highlighted card cannot scroll away, and
        // OnTutorialFinish turns scrolling back on.
        if (activeIndex == 1)
        {
            if (arryObjects[0] == UIRoot.root.market.applianceBtn.gameObject)
            {
                upgradeCardName = "Tandoor";
                lenghtFor = 3;
                ResetUpgradeLocation();
                UIRoot.root.market.applianceMarket.GetComponent<ScrollRect>().enabled = false;
            }
            else if (arryObjects[0] == UIRoot.root.market.decorbutn.gameObject)
            {
                upgradeCardName = "Table";
                lenghtFor = 2;
                ResetUpgradeLocation();
                UIRoot.root.market.decorMarket.GetComponent<ScrollRect>().enabled = false;
            }
            else if (arryObjects[0] == UIRoot.root.market.foodbutn.gameObject)
            {
                upgradeCardName = "Paneer";
                lenghtFor = 2;
                ResetUpgradeLocation();
                UIRoot.root.market.foodMarket.GetComponent<ScrollRect>().enabled = false;
            }
        }
    }

    void ResetUpgradeLocation()
    {
        // Rebuilds the targets from the stored card name and length.
        SetObjectsforUpgradeName(upgradeCardName, lenghtFor);
    }


    void TempSkipTutorial()
    {
        // Does the same steps as FinishTutorial.
        meTutorialHandler.onTutorialFinish();
        activeIndex = 0;
        Hide();
    }
    private void SetObjectsforUpgradeName(string upgradename, int length)
    {
        isMatchFound = false;
        GameObject firstObj = arryObjects[0];
        // The array is replaced at the given length, and only the first target is kept.
        arryObjects = new GameObject[length];
        arryObjects[0] = firstObj;
        List<UIUpgradeCard> applyCard = new List<UIUpgradeCard>();
        applyCard.AddRange(UIRoot.root.market.AppliancesCards);
        applyCard.AddRange(UIRoot.root.market.DecorCards);
        applyCard.AddRange(UIRoot.root.market.FoodCards);
        UIUpgradeCard uiCard = null;
        // Only active cards are considered, matched by their displayed name. If several match, the
        // last one found wins.
        foreach (UIUpgradeCard card in applyCard)
        {
            if (card.gameObject.activeSelf)
            {

                if (card.txName.text == upgradename)
                {
                    isMatchFound = true;
                    uiCard = card;

                }
            }

        }
        // With no match, entry 1 stays null, and SetTo then skips the listener for that step.
        if (uiCard != null)
        {
            arryObjects[1] = uiCard.btButton.gameObject;
        }

        // Example: "Tandoor" with length 3 gives tab button, card button, close button. "Table"
        // with length 2 stops after the card button.
        if (length > 2)
        {
            arryObjects[2] = UIRoot.root.market.closeBtn.gameObject;
        }
    }
    private void ReportActionsOnTutUnit()
    {
        // Actions belong only to UI tutorial data and run in array order for the current unit.
        if (!isUItutorial)
            return;
        if (CurrentUITutorialData.DataUnit[activeIndex].actions.Length == 0)
            return;

        for (int i = 0; i < CurrentUITutorialData.DataUnit[activeIndex].actions.Length; i++)
        {
            ProcessAction(CurrentUITutorialData.DataUnit[activeIndex].actions[i]);
        }
    }
    void ProcessAction(TutorialController.TutorialAction action)
    {

        if (action.Action == TutorialController.ActionObjectType.CustomMethod)
        {
            // Calls the method whose name is in Process on any component of the object.
            action.obj.SendMessage(action.Process);
        }
        else if (action.Action == TutorialController.ActionObjectType.ActiveState)
        {
            // Process "1" activates the object and any other number deactivates it. int.Parse
            // throws on text that is not a number.
            action.obj.SetActive((int.Parse(action.Process) == 1));
        }
        else if (action.Action == TutorialController.ActionObjectType.Image)
        {
            // Here the sense is reversed: "0" enables the Image and any other number disables it.
            action.obj.GetComponent<Image>().enabled = (int.Parse(action.Process) == 0);
        }
        else if (action.Action == TutorialController.ActionObjectType.Text)
        {
            action.obj.GetComponent<Text>().text = action.Process;
        }
    }
    void SetTransform(Vector2 pos)
    {
        // Casting to int truncates toward zero, so 12.7 becomes 12 and -3.9 becomes -3.
        circularFocus.anchoredPosition = new Vector2(((int)pos.x), ((int)pos.y));
    }
    void SetTransformOnUI(GameObject obj)
    {
        RectTransform currentobjvectPostion = obj.GetComponent<RectTransform>();
        // Adds 40 units to each axis of the target's size and then matches its world position. An
        // "UpgradeButton" instead gets a fixed size and local position, and its pointer is moved
        // 60 units lower.
        rectangularFocus.sizeDelta = currentobjvectPostion.sizeDelta + new Vector2(40, 40);
        rectangularFocus.transform.position = obj.transform.position;


        if (obj.name == "UpgradeButton")
        {
            rectangularFocus.sizeDelta = new Vector2(260, 375);
            rectangularFocus.localPosition = new Vector2(-195, 5);
            rectangularFocus.transform.Find("Pointer_Spine").localPosition = new Vector3(8.7f, -12.3f, 0) - new Vector3(0, 60, 0);
        }
        else
        {
            rectangularFocus.transform.Find("Pointer_Spine").localPosition = new Vector3(8.7f, -12.3f, 0);
        }
    }

    public void IncreaseRectangularSize(float imultiplayer)
    {
        // Scales both axes by the same factor. For example, 1.5 turns 200x100 into 300x150.
        rectangularFocus.sizeDelta = imultiplayer * rectangularFocus.sizeDelta;
    }

    /// <summary>
    /// Finds the rect's centre from its position, size and pivot on each axis separately.
    /// </summary>
    Vector3 getPositionWithoutPivote(RectTransform rect)
    {

        return new Vector3(
           getPositionWithoutPivote(rect.transform.position.x, rect.sizeDelta.x, rect.pivot.x),
           getPositionWithoutPivote(rect.transform.position.y, rect.sizeDelta.y, rect.pivot.y),
           0
        );
    }
    float getPositionWithoutPivote(float rectVal, float size, float pivote)
    {
        // This only handles pivots of exactly 0, 0.5 or 1, and any other pivot returns 0. Example:
        // position 100, size 50 and pivot 0 gives 125.
        if (pivote == 0)
            return rectVal + size / 2f;
        else if (pivote == 0.5f)
            return rectVal;
        else if (pivote == 1)
            return rectVal - size / 2f;
        else return 0;

    }

    void SetUIpositionAndListener(GameObject objUI)
    {
        if (objUI != null && objUI.GetComponent<Button>())
        {
            // A new delegate is stored in buttonListener each time, replacing the previous
            // reference.
            buttonListener = delegate { ProceedTutorialProcess(objUI); };
            objUI.GetComponent<Button>().onClick.AddListener(buttonListener);
        }

        tempObjectListener = objUI;
        SetTransformOnUI(objUI);


        targetOject = objUI;

        // After half a second the rectangle is placed again on the same target, which picks up any
        // later move of it.
        Invoke("SetransformAgain", 0.5f);

    }
    void ProceedTutorialProcess(GameObject tObj)
    {
        // Detaching first means further clicks on this button do not advance the tutorial again.
        tObj.GetComponent<Button>().onClick.RemoveListener(buttonListener);
        if (tObj.name == "UpgradeButton" || tObj.name == "buttonDeliver")//must be the last tutorial.
        {
            meGameController.CuisineInfo.listUiTutorialID.Add(CurrentUITutorialData.id);
        }
        // The "TutRef" object re-enables pre-level interaction and is then hidden.
        if (tObj.name == "TutRef")
        {
            UIRoot.root.preLevelSelect.SetInterractable();
            tObj.SetActive(false);
        }
        // This event reaches OnProcessComplete, which moves on to the next step.
        meTutorialHandler.onProcessComplete();
    }
    [Header("For dynamic position transform")]
    GameObject targetOject;
    void SetransformAgain()
    {
        // Runs from the delayed Invoke and does nothing once no target is set.
        if (targetOject != null)
            SetTransformOnUI(targetOject);
    }
    Vector3 getLocalPos(GameObject sceneObject)
    {
        // Viewport coordinates of 0..1 are scaled to canvas size and shifted so that (0,0) is the
        // canvas centre. For example, a 1080x1920 canvas with viewport (0.5, 0.75) gives (0, 480).
        Vector2 worldPos = cam.WorldToViewportPoint(sceneObject.transform.position);
        return new Vector2((worldPos.x * CanvasRect.sizeDelta.x) - CanvasRect.sizeDelta.x * 0.5f,
           (worldPos.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f));
    }

    public void Show()
    {
        root.SetActive(true);
        // Cancelling first keeps a single repeating status poll even when Show is called again.
        CancelInvoke("CheckTutorialStatus");
        if (meGameController.controller.isInGameTutorial())
        {
            InvokeRepeating("CheckTutorialStatus", float.Epsilon, 0.2f);
        }
    }

    public void Hide()
    {
        // Hiding also clears the tutorialAllowBurning flag on the game controller.
        meGameController.controller.tutorialAllowBurning = false;
        root.SetActive(false);
        CancelInvoke("CheckTutorialStatus");
        tutorialBackPanel.SetActive(false);
    }


    public bool isDisableStartButtons()
    {
        if (meGameController.CurrentCusine != EnumCusine.Northen)  //this function is working for northen only;
            return false;
        // This returns true only when the current level is at most 2 and fewer than two levels
        // have been played successfully. Both other branches return false.
        if (meGameController.CuisineInfo.currentLevel <= 2 && meGameController.controller.iMaxLevelSuccessPlayed() < 2)
        {
            return true;
        }
        else
        if (meGameController.controller.iMaxLevelSuccessPlayed() >= 2)
        {
            return false;
        }
        else
            return false;
    }

    public void LeveltoLoadNext()
    {
        // Loads the level after the highest one played, passing 1 as the first argument.
        int missionLevel = meGameController.controller.iMaxLevelPlayed() + 1;
        UIRoot.root.levelSelect.LoadLevel(1, missionLevel);
    }

    // Tutorial  For level select is mandatory for play one and play two for 1st and 2nd day North Indian shouldnt have mission exchange items in this tutorial
    public bool isPlayButtonTutorialFinished()
    {
        // At 0 or 1 successful levels, the matching level action is scheduled after one second and
        // false is returned. Any other count returns true.
        int maxLevelSuccessPlayed = meGameController.controller.iMaxLevelSuccessPlayed();
        if (maxLevelSuccessPlayed >= 2)//Actual tutorial shold start if the first two days is already played
        {
            return true;
        }
        else if (maxLevelSuccessPlayed == 0)
        {
            if (meGameController.CurrentCusine == EnumCusine.Northen)
            {
                meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Northern_delight_select);
            }

            Invoke("LevelOneAction", 1f);
            return false;
        }
        else if (maxLevelSuccessPlayed == 1)
        {
            Invoke("LevelTwoAction", 1f);
            return false;
        }
        else
        {
            //Actual Tutorial
            return true;
        }
    }
    //Play Button Tutorials

    public void LevelOneAction()
    {
        // Sets up day and level 1 directly, initialises star scores and fires onLevelLoad before
        // the shared load steps. The analytics calls send the cuisine's enum value as text.
        meGameController.CuisineInfo.day = 1;
        meGameController.CuisineInfo.currentLevel = 1;
        LevelConfigure.getInstance.LoadLevel(1);  //other cuisines cant go directly to the 3rd Day
        MeCoinCounter.InitiateStarScores();
        Events.onLevelLoad();
        UIRoot.root.backGround.SetActive(false);
        LoadLevelFromTutorial();
        meGameController.controller.pluginManager.analytics.setLevelStart(((int)meGameController.CurrentCusine) + "", "1", "0", "No");
        meGameController.controller.pluginManager.analytics.setmarketUpgradeRemaining(((int)meGameController.CurrentCusine) + "", "1");
        meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Gameplay_Screen);
        UIRoot.root.worldMap.Hide();
    }
    public void LevelTwoAction()
    {
        // Level two goes through the level-select loader instead of the direct setup used for
        // level one.
        UIRoot.root.levelSelect.LoadLevel(1, 2);
        meGameController.controller.pluginManager.analytics.setLevelStart(((int)meGameController.CurrentCusine) + "", "2", "0", "No");
        meGameController.controller.pluginManager.analytics.setmarketUpgradeRemaining(((int)meGameController.CurrentCusine) + "", "2");
        meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Gameplay_Screen);
        UIRoot.root.worldMap.Hide();
    }
    public void LoadLevelFromTutorial()
    {
        // Plays the in-game start music before the shared steps run.
        UIRoot.root.PlayOneShot(meAudioController.Instance.inGameBackgroundMusicStart);// to play sound while start level after stack is full
        CommonLevelLoadActions(1);
    }
    public void CommonLevelLoadActions(int currentLevel)
    {
        // Process ids and start info are refreshed first. Then either the tutorial setup starts,
        // when a new-item tutorial is ahead, or the level starts directly.
        meSectionGeomatry.geomatry.kitchenController.UpdateProcessIdsActive();
        UIRoot.root.popups.gameInfo.SetStartInfo();
        if (UIRoot.root.preLevelSelect.IsNewItemTutorialAhead())
        {
            meGameController.controller.StartTutorialSetup();
        }
        else
        {
            UIRoot.root.preLevelSelect.StartLevelAfterTutorial();
        }


    }
}
