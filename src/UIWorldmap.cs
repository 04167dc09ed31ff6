/*
 * Drives the world-map menu of cuisine cards: each show or hide refreshes which cards are
 * introduced, their star counts and the unlock info of the coming-soon panels. When the level
 * controller reports a cuisine being unlocked, a timed coroutine and two chained Invoke callbacks
 * play its unlock animation, sharing the card through currentCard and the sprite through
 * unlockedSprite. Whether the first-time tutorial starts depends on the first cuisine's saved
 * upgrade data. Picking a card stores the cuisine, loads its geometry and opens level select after
 * a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

public class UIWorldmap : UIBaseProperty
{
	/// <summary>
	/// Inspector-assigned card set; index i lines up with introducedSprite[i], the level
	/// controller's cuisine index i and the star arrays read in SetStarsValue.
	/// </summary>
	public Text txStarsCollectdND;
	public GameObject CardNorthen;
	public GameObject settingsButton;
	public GameObject moreFromEvlara;
	public Cards[] card;
	public Sprite[] introducedSprite;
	public Sprite unlockedSprite;
	public ScrollRect scrolRect;
	Cards currentCard;
	/// <summary>
	/// Indexed by card id minus one in OnCardSelectPlay, so card id 1 plays element 0.
	/// </summary>
	public Animator[] cardButtonAnim = new Animator [4];
	public UIComingSoon[] moreLevels;

	/// <summary>
	/// Set while a tutorial points the player at a card; read through isGuidingPlayerforCard and
	/// cleared on every hide.
	/// </summary>
	bool isGuidingPlayertoCard;

	void UpdateMoreCsuineDetails()
	{
		int totalstars = meGameController.controller.getTotalStars();
		for(int i = 0; i<moreLevels.Length; i++)
		{
			moreLevels[i].SetCuisineUnlocksInfo(totalstars);
		}
	}
    
    /// <summary>
    /// Locks the scroll view and the first card before showing the map, so the player cannot move
    /// away while the unlock sequence plays.
    /// </summary>
    public void TriggerNewCuisineUnlock(int index)
    {
		UIRoot.root.ClearNavigations ();
        scrolRect.enabled = false;
        card[0].btn.interactable = false;
		Show();
        StartCoroutine(ShowCardCoroutine(index));
    }
	
	/// <summary>
	/// Hide and HideRoot reset the same state, so the map always reopens scrollable with only
	/// introduced cards clickable.
	/// </summary>
	public override void Hide()
	{
		base.Hide();
		settingsButton.SetActive(false);
		moreFromEvlara.SetActive (false);
		scrolRect.enabled = true;
		ChangeWorldMapCards(true);
		isGuidingPlayertoCard = false;
	}

	public override void HideRoot()
	{
		base.HideRoot();
		settingsButton.SetActive (false);
		moreFromEvlara.SetActive (false);
		scrolRect.enabled = true;
		ChangeWorldMapCards(true);
		isGuidingPlayertoCard = false;
	}

    /// <summary>
    /// Timeline from the start: buttons off at once, settings hidden at 0.5s, lock animation at
    /// 0.7s, sprite swap at about 1.7s, card enabled at about 3.2s, then at about 3.7s the spine
    /// graphic is hidden and the tutorial pointer starts.
    /// </summary>
    IEnumerator ShowCardCoroutine(int index)
    {
        SetInteractableCards(false);
        StartCoroutine(EnableSettings(false));
        // Must be set before PlayCardEffects runs, because that callback reads this field rather
        // than taking the sprite as an argument.
        unlockedSprite = introducedSprite[index];

        yield return new WaitForSeconds(0.7f);
        currentCard = card[index];
        PlayUnlockingAnimation(card[index]);
        card[index].btn.gameObject.GetComponentInChildren<UIComingSoon>().DisableRefObjects();
        yield return new WaitForSeconds(3);
        card[index].unlockGraphics.gameObject.SetActive(false);
        card[index].btn.interactable = true;
        StartCoroutine(EnableSettings(true));
        isGuidingPlayertoCard = true;
        StartPointingTutorial(index);
        // Refreshes every card so the newly introduced one keeps its sprite and star display.
        SetCardDetails();
        card[index].btn.interactable = true;
    }
	     
    void PlayUnlockingAnimation( Cards card)
    {
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiCuisineUnlock,false);
        card.anim.enabled = false;
        card.lockObject.GetComponent<Animator>().SetTrigger("Play");
        // Invoke looks methods up by name, so renaming PlayCardEffects or EnableCardAfterEffect
        // silently stops the unlock sequence.
        Invoke("PlayCardEffects",1);
    }

    void PlayCardEffects()
    {
        currentCard.btn.gameObject.GetComponent<Image>().sprite = unlockedSprite;
        currentCard.btnImage.sprite = unlockedSprite;
        currentCard.unlockGraphics.gameObject.SetActive(true);
        currentCard.unlockGraphics.AnimationState.SetAnimation(0,"animation",false);
        currentCard.anim.enabled = true;
        currentCard.lockObject.SetActive(false);
        Invoke("EnableCardAfterEffect",1.5f);
    }

    void EnableCardAfterEffect()
    {
        currentCard.EnableCard(true);
    }

	public bool isUserCameFirst()
	{
		// A player counts as new when the first cuisine has no upgrade data yet, either null or an
		// empty array.
		if (meGameController.playerDaya.CuisinData [0].itemsUpgrade == null || meGameController.playerDaya.CuisinData [0].itemsUpgrade.Length == 0)
			return true;
		return false;

	}

	public bool isGuidingPlayerforCard()
	{
		return isGuidingPlayertoCard;
	}
	public void IncreaseTutFocus(){
		UIRoot.root.tutorial.IncreaseRectangularSize (1.3f);
	}

	public void StartPointingTutorial()
	{
        TutorialController.Instance.StartUITutorial(11);
    }

	public void StartPointingTutorial(int index)
	{
		// Only indices 1 to 3 have a pointing tutorial; any other index leaves the scroll view and
		// tutorial untouched.
		if(index == 1){
            scrolRect.enabled = false;
            TutorialController.Instance.StartUITutorial(12);
		}else if(index == 2){
            scrolRect.enabled = false;
            TutorialController.Instance.StartUITutorial(14);
		}else if(index == 3){
            scrolRect.enabled = false;
            TutorialController.Instance.StartUITutorial(15);
		}
	}

    void SetInteractableCards(bool value)
    {
		for (int i = 0; i < card.Length; i++)
        {
            card[i].btn.interactable = value;
        }
    }

    public override void Show()
    {
        SetInteractableCards(false);
		base.Show ();
        UpdateMoreCsuineDetails();
        root.GetComponent<Animator>().SetTrigger("In");
        // Zero means no cuisine is being unlocked; otherwise card setup is left to
        // ShowCardCoroutine, started further down.
        int index = meLevelController.instance.isNewCuisineUnlocking();
        if (index == 0)
        {
            SetCardDetails();
        }
        SetStarsValue();
        meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Main_Menu);
		if (isUserCameFirst ()) {
			isGuidingPlayertoCard = true;
            scrolRect.enabled = false;
            StartPointingTutorial ();
            meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.MainMenu_Tutorial_Started);
		}


        int ind = meLevelController.instance.isNewCuisineUnlocking();
        if (ind != 0)
        {
            StartCoroutine(ShowCardCoroutine(ind));
        }
        StartCoroutine(EnableSettings(true));
        // Combo offer fires on every interval-th session for returning players, e.g. interval 5
        // with counter 10 shows the shop; the counter is reset only if the matching combo is still
        // unbought.
        if (!isUserCameFirst() && meGameController.playerDaya.sessionCounter != 0 && meGameController.playerDaya.sessionCounter % meGameController.controller.intervalForComboOffer == 0)
        {
            if(UIRoot.root.comboShop.isDiwaliUpdate && !meGameController.playerDaya.isDiwaliComboPurchased)
            {
                meGameController.playerDaya.sessionCounter = 0;
                UIRoot.root.comboShop.ComboShop().ShowComboShop();
            }
            else if(!UIRoot.root.comboShop.isDiwaliUpdate && !meGameController.playerDaya.isCombo1Purchased)
            {
                meGameController.playerDaya.sessionCounter = 0;
                UIRoot.root.comboShop.ComboShop().ShowComboShop();
            }
            
        }

        UIRoot.root.dailyChallange.ShowDailyButton();
    }

	public void SetCardDetails(){
		for (int i = 0; i < card.Length; i++) {
			// Introduced cards get their sprite, stars and click enabled; others are disabled with
			// stars hidden, though their sprite is left as it is.
			if (meLevelController.instance.isCuisineAlreadyIntrduced (i)) {
                card[i].StarsRoot.SetActive(true);
                card[i].btn.gameObject.GetComponent<Image>().sprite = introducedSprite[i];
                card[i].btnImage.sprite = introducedSprite[i];
                card[i].EnableCard(true);
                card[i].lockObject.SetActive(false);
			} else {
                card[i].StarsRoot.SetActive(false);
                card[i].EnableCard(false);
			}
		}
	}
    public override void ShowRoot()
    {
        SetInteractableCards(false);
        base.ShowRoot();
        UpdateMoreCsuineDetails();
        root.GetComponent<Animator>().SetTrigger("In");
        int index = meLevelController.instance.isNewCuisineUnlocking();
        if (index == 0)
        {
            SetCardDetails();
        }
        SetStarsValue();
        StartCoroutine(EnableSettings(true));
        meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Main_Menu);
        if (isUserCameFirst())
        {
            isGuidingPlayertoCard = true;
            scrolRect.enabled = false;
            StartPointingTutorial();
            meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.MainMenu_Tutorial_Started);
        }

		// Unlike Show, settings are enabled first and then disabled when an unlock runs; both
		// coroutines wait the same 0.5s.
		int ind = meLevelController.instance.isNewCuisineUnlocking();
		if (ind != 0) {
			
			StartCoroutine (ShowCardCoroutine (ind));
			StartCoroutine(EnableSettings(false));
		}

        UIRoot.root.dailyChallange.ShowDailyButton();
    }

    /// <summary>
    /// The half-second delay runs after the "In" trigger, so the settings and more-games buttons
    /// appear once the map animates in.
    /// </summary>
    IEnumerator EnableSettings(bool isEnable)
	{
		yield return new WaitForSeconds (0.5f);
		settingsButton.SetActive(isEnable);
		moreFromEvlara.SetActive (isEnable);

	}

	 void SetStarsValue()
	{		
		for (int i = 0; i < card.Length; i++)
		{
			// Shows current over maximum stars for each cuisine, e.g. 12 earned of 30 gives
			// "12/30".
			card[i].txStars.text = meGameController.playerDaya.iCurrentStars[i] + "/" + meLevelController.instance.iCusineMaxStars[i];
		}
	}	

	/// <summary>
	/// Serializable so each card's references are assigned in the inspector.
	/// </summary>
	[System.Serializable]
	public class Cards
	{
		public Text txStars;
		public Button btn;
		public Animator anim;
		public bool isUnlocked;
		public Image btnImage;
		public SkeletonGraphic unlockGraphics;
        public GameObject StarsRoot;
        public GameObject lockObject;
        /// <summary>
        /// Keeps the unlocked flag, button state and star display in step.
        /// </summary>
        public void EnableCard(bool isActive)
        {
            isUnlocked = isActive;
            btn.interactable = isActive;
            StarsRoot.SetActive(isActive);
        }

		public void EnableCardBtn(bool isactive){
			btn.interactable = isactive;
		}
	}

    public void OnCardSelectPlay(int cardid)
    {
		ChangeWorldMapCards (false);
		settingsButton.SetActive (false);
		moreFromEvlara.SetActive (false);
        scrolRect.enabled = true;
        // The card id is cast directly to the cuisine enum, so button ids must match enum values.
        meGameController. CurrentCusine = (EnumCusine)cardid;
        LoadCusineGeomatry();
        root.GetComponent<Animator>().SetTrigger("Out");
        bool canInvoke = true; 
        cardButtonAnim[cardid-1].SetTrigger ("tapButton");
		// For the Northen cuisine level select opens only once the play-button tutorial is
		// finished; otherwise no transition is scheduled here.
		if (meGameController.CurrentCusine == EnumCusine.Northen) {
			canInvoke = UIRoot.root.tutorial.isPlayButtonTutorialFinished ();
		}
		if(canInvoke)
			Invoke("TransitionToStats",0.5f);   
		meAudioController.Instance.PlayLocationAudio (UIRoot.root.UiAudioSource, meAudioController.Instance.uiPopupOut,false);
        UIProgressiveStoryController.instance.CheckForPStory(PStoryType.CusineStart);
    }

    void LoadCusineGeomatry()
    {
        meGameController.controller.LoadCusineGeomatry();
    }
    void TransitionToStats()
    {
        UIRoot.root.levelSelect.Show();
    }

    public void OnHideSettings()
	{
		UIRoot.root.popups.settings.OnHide();
	}

	public void OnSettingsButton()
	{
		UIRoot.root.popups.settings.Show ();
	}

    public void OnVideoAdButn()
    {
       
    }

	/// <summary>
	/// Passing true enables only the cards whose cuisine is already introduced; passing false
	/// disables all of them.
	/// </summary>
	void ChangeWorldMapCards(bool value){
		for (int i = 0; i < card.Length; i++)
		{
			card[i].btn.interactable = value && meLevelController.instance.isCuisineAlreadyIntrduced(i);
		}
	}

	/// <summary>
	/// Opens the external store developer page in the browser or store app.
	/// </summary>
	public void MoreFromEvlara(){
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

}
