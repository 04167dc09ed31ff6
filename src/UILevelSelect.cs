/*
 * Drives a level-selection screen whose levels are grouped into day pages of twelve cards, paged
 * through a ScrollSnapRect. Start collects the cards from each day object in order. Each show runs
 * OnActiveTransition and Init, which set the current level, number the cards from 1, paint each
 * card's sprite and stars from CuisineInfo.levels and, after a short delay, move the scroller to
 * the current level's day. The card after the last completed level is unlocked by a coroutine.
 * Picking a card stores the selected day, loads the level and opens the pre-level screen after a
 * delay, while onPressingBack blocks picks during back or market exits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class UILevelSelect : UIBaseProperty
{
	
	public GameObject panel;
	public Sprite[] cardImageSprite;
	public GameObject[] dayObjs;


	public RuntimeAnimatorController starsAnimator;
	
	public GameObject levelUnloackShine;
	public GameObject levelUnloackRing;

	private ScrollSnapRect rectSnap;
	
	
	public Button leftButton;
	public Button rightButton;
	
	public Button market;
	public Button home;

	public Text daysLebelDisplay ;
	public Text cuisineLebelDisplay;

	private int totalDays = 5;
	/// <summary>
	/// Cards under each day object; also the divisor that maps a level number to a page.
	/// </summary>
	private int totalLevelsInDays = 12;

	/// <summary>
	/// Cuisine seen at the last ShowRoot; a change resets globalPageIndex to the first page. Only
	/// ShowRoot updates it.
	/// </summary>
	private EnumCusine lastCuisine;
	/// <summary>
	/// One-based day written into CuisineInfo.day when a level is picked.
	/// </summary>
	private int currentDaysSelected = 1;

	private int dayIndex;
	[Serializable]
	public class UILevel{
		public string name;
		public int starsEarned;
		public int levelNumber;
	}
	
	public int CurrentDaysSelected{
		set{
			currentDaysSelected = value;

			LevelInfoUpdate();
		}
	}

	int lastLevelCompleted;
	public int LastLevelCompleted{
		get{
			return lastLevelCompleted;
		}
		set{
			lastLevelCompleted = value;
		}
	}

	/// <summary>
	/// Page last reached with the next or previous buttons; Hide and HideRoot snap the scroller
	/// back to it.
	/// </summary>
	private int globalPageIndex;

	
	public void Hide(){
		UIRoot.root.hand.Disablehand();
		base.Hide();
		rectSnap.SetPageToPos (globalPageIndex);
	}

	public void HideRoot(){
		UIRoot.root.hand.Disablehand();
		
		base.HideRoot();
		rectSnap.SetPageToPos (globalPageIndex);
	}

	 /// <summary>
	 /// Set by back and market actions so OnLevelSelect ignores taps during the exit;
	 /// OnActiveTransition clears it on the next show.
	 /// </summary>
	 bool onPressingBack;

	/// <summary>
	/// Leaves only the current day's object active; the scroller must be cached here before any
	/// show or hide touches it.
	/// </summary>
	void Start () {
				rectSnap = panel.GetComponent<ScrollSnapRect>();
		rectSnap.OnStart();
		SetLevelCards ();
		DeactivateRest (getCurrentDay ());

		dayIndex = getCurrentDay ();
	}
	List<UILevelCard> levelCards;
	bool isNewLevel;
	/// <summary>
	/// Cards are added day by day, child by child, so list index i holds level i+1; day 1, child 0
	/// is index 12, level 13. Each day object needs at least totalLevelsInDays children.
	/// </summary>
	void SetLevelCards(){
		levelCards = new List<UILevelCard> ();
			for (int i = 0; i < dayObjs.Length; i++) {
				for (int j=0; j<totalLevelsInDays; j++) {
					var cardObject = dayObjs [i].transform.GetChild (j).gameObject;
					levelCards.Add (cardObject.GetComponent<UILevelCard>());

				}
			}
	}


	
	/// <summary>
	/// Market and home stay disabled until the next OnActiveTransition; the pre-level screen opens
	/// 0.5 s later, after the Out animation.
	/// </summary>
	public void OnLevelSelect (UILevelCard obj) {
		if(onPressingBack)
			return;
		market.interactable = false;
		home.interactable = false;
		meGameController.CuisineInfo.day = currentDaysSelected;
		obj.LoadLevel();
				
		animatorRoot.GetComponent<Animator>().SetTrigger("Out");
		Invoke("TransitPreLevelSelect",0.5f);
		UIRoot.root.hand.Disablehand();
		meAudioController.Instance.PlayLocationAudio (UIRoot.root.UiAudioSource, meAudioController.Instance.uiButtonTap);
	}

	/// <summary>
	/// Loads by explicit day and level without a card, resets star scores and raises onLevelLoad
	/// before the same delayed pre-level transition.
	/// </summary>
	public void LoadLevel (int day,int level) {
		meGameController.CuisineInfo.day = day;
		meGameController.CuisineInfo.currentLevel = level;
		LevelConfigure.getInstance.LoadLevel(level);
		MeCoinCounter.InitiateStarScores();
		Events.onLevelLoad();
		Invoke("TransitPreLevelSelect",0.5f);

	}

	/// <summary>
	/// Reached only through Invoke by name, so renaming it breaks both callers without a compile
	/// error.
	/// </summary>
	void TransitPreLevelSelect(){
		UIRoot.root.preLevelSelect.ShowScreen();
		meCustomerGenerator.CGenerator.CheckForUrgentCustomer = false;
	}



	public void OnClose () {
		meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiPopupOut);
		animatorRoot.GetComponent<Animator>().SetTrigger("Out");
		Invoke("Hide",0.5f);
		UIRoot.root.hand.Disablehand();
	}

	/// <summary>
	/// Plays OutAlt instead of Out and hides after 0.5 s.
	/// </summary>
	public void OnBackButton(){
		onPressingBack = true;
		meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiPopupOut);
		animatorRoot.GetComponent<Animator>().SetTrigger("OutAlt");
		Invoke("Hide",0.5f);
		UIRoot.root.hand.Disablehand();

		Debug.Log ("On Level Selection back button");
	}
	public void OnMarket(){
		onPressingBack = true;

		UIRoot.root.OpenMarket();

	}
	/// <summary>
	/// Below 10 supplies, unless the extra supplies were already given, the reward popup shows
	/// instead and the screen stays closed.
	/// </summary>
	public override void Show () {

		if (meGameController.playerDaya._supplies < 10 && !meGameController.playerDaya.isExtra50SuppliesGivn) {
			UIRoot.root.popups.infopopup.ShowSpecialReward();
			return;
		}
		if(lastCuisine != meGameController.CurrentCusine){
			globalPageIndex = 0;
		}
		base.Show();
		animatorRoot.GetComponent<Animator>().SetTrigger("In");
		
		rectSnap.stopLearp();




		OnActiveTransition ();
		UIRoot.root.dailyChallange.ShowDailyButton ();
		
	}
	/// <summary>
	/// Refreshes cards and page, re-enables market and home, clears the back flag and reports the
	/// screen to analytics.
	/// </summary>
	void OnActiveTransition () {
		int currentDay = getCurrentDay ();
		Init ();
		
		
		CheckButtonState (currentDay);
		rectSnap.SetPageToPos (currentDay);
		market.interactable = true;
		home.interactable = true;
			onPressingBack = false;
		meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Level_Selection_Screen);
	}
	
	
	
	public override void ShowRoot () {

		if (meGameController.playerDaya._supplies < 10 && !meGameController.playerDaya.isExtra50SuppliesGivn) {
			UIRoot.root.popups.infopopup.ShowSpecialReward();
			return;
		}

		
		if(lastCuisine != meGameController.CurrentCusine){
			globalPageIndex = 0;
			lastCuisine = meGameController.CurrentCusine;
		}
		
		base.ShowRoot();
		animatorRoot.GetComponent<Animator>().SetTrigger("In");


		
		rectSnap.stopLearp();
		
		
		OnActiveTransition ();
		UIRoot.root.dailyChallange.ShowDailyButton ();
	}
	
	
	/// <summary>
	/// Skips the supplies check and base.ShowRoot, activating root directly with the InAlt
	/// animation.
	/// </summary>
	public void ShowRootReverse(){
		root.SetActive(true);
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn);
		animatorRoot.GetComponent<Animator>().SetTrigger("InAlt");
		
		rectSnap.stopLearp();
		
		OnActiveTransition ();
	
	}
	
	public void ShowRootReverseOut(){
		root.SetActive(true);
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn);
		animatorRoot.GetComponent<Animator>().SetTrigger("OutAlt");
	
		OnActiveTransition ();
	}

	public void ReportGpgPop(){
	}
	/// <summary>
	/// SetPagePosition waits 0.2 s so it runs after the cards have been refreshed.
	/// </summary>
	public void Init () {
		Debug.Log ("Level init called");
		ActivateNextLevelToPlay ();
		SetLevels ();
		Invoke("SetPagePosition",0.2f);
		cuisineLebelDisplay.text = meGameController.controller.GetCuisineName();
		
	}

	/// <summary>
	/// Returns a zero-based page. When iMaxLevelSuccessPlayed is 96 for Coastal or 60 otherwise, it
	/// returns 7 or 4 directly, since 96/12 = 8 and 60/12 = 5 would pass MaxDays.
	/// </summary>
	int getCurrentDay(){
		if (meGameController.CurrentCusine == EnumCusine.Coastal) {

			if( meGameController.controller.iMaxLevelSuccessPlayed() == 96){
				return 7;
			}else
				return GetDaysNumber;
		}else{
			if(meGameController.controller.iMaxLevelSuccessPlayed() == 60 ){
				return 4;
			}else
				return GetDaysNumber;
		}


			
	}


	/// <summary>
	/// Also copies currentLevel into LastLevelCompleted. Integer division: level 25 gives 25/12 =
	/// 2, the third page; level 11 gives 0.
	/// </summary>
	int GetDaysNumber{
		get{
			return (LastLevelCompleted = meGameController.CuisineInfo.currentLevel)/totalLevelsInDays;
		}
	}

	/// <summary>
	/// Index of the last page, not a count: Coastal has pages 0 to 7.
	/// </summary>
	int MaxDays{
		get{
			if(meGameController.CurrentCusine == EnumCusine.Coastal){
				return 7;
			}
			else	
				return 4;
		}
	}

	/// <summary>
	/// True when the highest successful level is a multiple of 12, zero included: 24 gives true, 25
	/// false.
	/// </summary>
	bool isLastDayJustFinished(){
		return meGameController.controller.iMaxLevelSuccessPlayed()%totalLevelsInDays==0?true:false;
	}

	/// <summary>
	/// Right after a day is finished the scroller lerps to the new page after 0.4 s instead of
	/// jumping.
	/// </summary>
	void SetPagePosition () {
		int tDay = getCurrentDay ();
		ActivateDayObject (tDay);
	
		if (isLastDayJustFinished()) {
			Invoke("StarFeedbackOnLevel",0.4f);
		} else {
			rectSnap.SetPageToPos (tDay);
		}
		
		CheckButtonState (tDay);
	


	}

	void StarFeedbackOnLevel(){
		rectSnap.LerpPageToPos (getCurrentDay ());
	}
	public void ActivateDayObject (int dayIndex) {
		dayObjs [dayIndex].SetActive (true);
		DeactivateRest (dayIndex);
	}

	public void DeactivateRest (int activeIndex) {
		for (int i=0; i<dayObjs.Length; i++) {
			if (i != activeIndex)
				dayObjs [i].SetActive (false);
		}
	}

	/// <summary>
	/// Runs 0.8 s after a page change, leaving only the page the scroller landed on active.
	/// </summary>
	void DeactivateOnReach(){
	
		DeactivateRest (rectSnap._CurrentPage);
	}




	/// <summary>
	/// Numbers cards in list order with two digits, "01", "02" and so on.
	/// </summary>
	void SetLevels () {
		int i = 1;
		foreach (UILevelCard card in levelCards) {
			card.currentLevel = i;
			card.levelText.text =  i.ToString ("00");
			i++;
			
			UpdateLevels(card);
			
		}
	}
	/// <summary>
	/// The card after this level becomes the one unlocked in UpdateLevels.
	/// </summary>
	void ActivateNextLevelToPlay () {
		int iLevel = meGameController.controller.iMaxLevelSuccessPlayed();
		meGameController.CuisineInfo.currentLevel = iLevel;

	}


	/// <summary>
	/// Advances only while the page is below MaxDays; from Coastal page 6 it moves to 7 and the
	/// right button is disabled.
	/// </summary>
	public void OnNextButton () {
		int nextDayIndex = rectSnap._CurrentPage;

		UIRoot.root.hand.Disablehand();
		meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiButtonTap);
		
		LevelInfoUpdate ();

		if (nextDayIndex < MaxDays ) {
			nextDayIndex++;
			globalPageIndex = nextDayIndex;
			ActivateDayObject (nextDayIndex);

			Invoke ("DeactivateOnReach", 0.8f);
		}
		CheckButtonState (nextDayIndex);


	}

	/// <summary>
	/// Moves back only from pages above 0, mirroring OnNextButton.
	/// </summary>
	public void OnPreviousButton () {
		int nextDayIndex = rectSnap._CurrentPage;

		UIRoot.root.hand.Disablehand();
		
		
		meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiButtonTap);

		LevelInfoUpdate ();

		if (nextDayIndex > 0) {
			nextDayIndex--;
			globalPageIndex = nextDayIndex;
			ActivateDayObject (nextDayIndex);


			Invoke ("DeactivateOnReach", 0.8f);
		}
		
		CheckButtonState (nextDayIndex);
		
		
	}


	/// <summary>
	/// Page 0 disables left, page MaxDays disables right, any other page enables both.
	/// </summary>
	void CheckButtonState (int tDayIndex) {
		if (tDayIndex == 0) {
			leftButton.interactable = false;
			rightButton.interactable = true;
		} else if (tDayIndex == MaxDays ) {
			leftButton.interactable = true;
			rightButton.interactable = false;
		} else {
			leftButton.interactable = true;
			rightButton.interactable = true;
		}
	}
	
	/// <summary>
	/// Page is zero-based, label one-based: page 2 shows DAY 3.
	/// </summary>
	public void LevelInfoUpdate () {

		
		currentDaysSelected = rectSnap._CurrentPage + 1;//returning the current selected day for the level select to load into
		
		daysLebelDisplay.text = "DAY " + currentDaysSelected;
	}


	
	/// <summary>
	/// Every card starts with sprite 0; later steps may replace it.
	/// </summary>
	void  UpdateLevels (UILevelCard card) {
		
		card.ChangeImage(cardImageSprite[0]);
		
		// levels holds one record per played level, indexed level-1; cards past its count get
		// sprite 3 and zero stars.
		if(meGameController.CuisineInfo.levels != null && meGameController.CuisineInfo.levels.Count >= card.currentLevel){
			// Only the last recorded level, when flagged new, animates its stars; clearing the
			// flag makes this happen once, and isNewLevel stretches the unlock delay to 2 s.
			if(meGameController.CuisineInfo.levels[card.currentLevel-1].isNewLevel == true && meGameController.CuisineInfo.levels.Count == card.currentLevel){
				isNewLevel = true;
				card.SetStarsAnimation(meGameController.CuisineInfo.levels[card.currentLevel-1].levelStars);
				meGameController.CuisineInfo.levels[card.currentLevel-1].isNewLevel = false;
			}else{
				card.SetStars(meGameController.CuisineInfo.levels[card.currentLevel-1].levelStars);

			}
			
			UpdateLevelRing(card,meGameController.CuisineInfo.levels[card.currentLevel-1].isLevelObjCompleted,meGameController.CuisineInfo.levels[card.currentLevel-1].levelStars);
			
		
		}else{
			card.ChangeImage(cardImageSprite[3]);
			card.SetStars (0);
		}
		
		// The card right after currentLevel unlocks: with currentLevel 14, card 15.
		if (card.currentLevel == meGameController.CuisineInfo.currentLevel + 1) {
			card.ResetStars();
			card.ChangeImage(cardImageSprite[3]);
			
			if(isNewLevel){
				StartCoroutine(ActivateNext(card,2f));
			}else{

				StartCoroutine(ActivateNext(card,.4f));
			}
		}
		
		
		
	}

	/// <summary>
	/// Compares iMaxLevelPlayed, not the successful maximum, with each cuisine's final level;
	/// unlisted cuisines count as unfinished.
	/// </summary>
	bool isCurrentCuisineFinished(){
		int maxLevelPlayed = meGameController.controller.iMaxLevelPlayed();
		
		switch(meGameController.CurrentCusine){
			
		case EnumCusine.Northen:
			return maxLevelPlayed==60?true:false;
		case EnumCusine.Southern:
			return maxLevelPlayed==60?true:false;
		case EnumCusine.Coastal:
			return maxLevelPlayed==96?true:false;
		case EnumCusine.IndoChiense:
			return maxLevelPlayed==95?true:false;
			
		}
		
		return false;
	}


	/// <summary>
	/// Clears isNewLevel first so later unlocks use the short delay; shine and ring are placed over
	/// the card before the wait.
	/// </summary>
	IEnumerator ActivateNext (UILevelCard card, float time) {
		isNewLevel = false;
		levelUnloackShine.transform.localPosition = new Vector3(card.transform.localPosition.x,card.transform.localPosition.y,-34);
		levelUnloackRing.transform.localPosition = card.transform.localPosition + new Vector3(0,5,0);
		
		yield return new WaitForSeconds (time); 
		
		
		meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiLevelFlash);
		
		// The shine is skipped once the cuisine's final level has been played.
		if(!isCurrentCuisineFinished()){
			levelUnloackShine.SetActive (true);
		}else{
			levelUnloackShine.SetActive(false);
		}
		
		card.ChangeImage(cardImageSprite[0]);
		card.ChangeCardStatus(true);
		
		
		// The shine shows for 0.3 s before it is hidden.
		yield return new WaitForSeconds (0.3f);
		
		
		
		levelUnloackShine.SetActive (false);
		// The hand hint appears on Northen level 3 only if the screen is still open when the
		// coroutine resumes.
		if(card.currentLevel == 3 && meGameController.CurrentCusine == EnumCusine.Northen && root.activeSelf){

			UIRoot.root.hand.SetHandObject(card.gameObject);
			
		}
		if(card.currentLevel == 3){
			ReportGpgPop();
		}
		// Cloud sync runs after each unlock, only once cloud data has been downloaded.
		if(meGameController.controller.pluginManager.gpsController.isClouddataDownloaded){
			meGameController.controller.pluginManager.gpsController.handleCloudSyncIfInGame();
		}
		

		
	}
	

	
	/// <summary>
	/// Three stars with the objective done give sprite 2, three stars alone sprite 1, anything else
	/// sprite 0.
	/// </summary>
	void UpdateLevelRing (UILevelCard card,bool objectiveCompleted,int levelStars) {
		if (objectiveCompleted && levelStars == 3) {

			card.ChangeImage(cardImageSprite[2]);
			
		} else if (levelStars == 3) {
			
			card.ChangeImage(cardImageSprite[1]);

		} else {

			card.ChangeImage(cardImageSprite[0]);
		}
		
	}


	
}
