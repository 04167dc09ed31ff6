/*
 * UIRoot is a scene singleton that holds every UI panel, plays menu and UI sounds, and runs the
 * startup sequence. Start fades in menu music, schedules the logo and loading screen after 1.6
 * seconds, and subscribes to the loading-complete and story-complete events. When loading
 * finishes, the intro story plays on first run; otherwise OnVideoEndCallback goes straight to the
 * world map. A back-navigation stack lives in NavigationSequence: AddNavigations hides the current
 * top before pushing, and the Escape key is routed through BackButtonPressed with a one-second
 * lockout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using System.IO;

public class UIRoot : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, or by Init through a scene search; other classes reach every panel through it,
    /// so it is null for code that runs before either.
    /// </summary>
    public static UIRoot root;

	public UIHUD hud;
	public UIDailyChallange dailyChallange;
	public UIPopups popups;
	public UIWorldmap worldMap;
	public UILevelSelect levelSelect;
	public UILoadingScreen loadingScreen;
	public UIPreLevelSelect preLevelSelect;
	public UIResultScreen resultScreen;
    public UIMarket market;
    public UIShop shop;
    public UIShopCombo comboShop;
    public UIPopupCoinOffer coinOffer;
	public GameObject backGround;
	public UItutorial tutorial;
	public UICredits credit;
	public UIhand hand;
	public UIGameQuit gameQuitPanel;
	public UISplash splash;
	public UIRateUs rateUs;
	public UIDailyChallengePopUp dailyChallenges;
	public UIProgressiveStoryController progressiveStory;
    public NavigationSequence navigations;
    public UIAudio uiAudio;

    [System.Serializable]
    public class UIAudio
    {
        public AudioClip menuAudioClip;
        public AudioClip storyAudioClip;
        public AudioClip playButtonTap;
        public AudioClip splashScreen;
        public AudioClip uiPopupIn;
        public AudioClip uiPopupOut;
        public AudioClip uiRewardShow;
        public AudioClip uiCuisineUnlock;
    }
	/// <summary>
	/// Fetched in Start from the AudioSource on this GameObject, so it is null before Start.
	/// </summary>
	private AudioSource uiAudioSource;
	private GameObject storyPanel;
	public AudioSource UiAudioSource {
		get{ return uiAudioSource;}
	}

    /// <summary>
    /// Read through meGameController.controller on every access, so that controller must exist
    /// before any audio method here is called.
    /// </summary>
    public FadingAudioSource globalAudio
    {
        get
        {
            return meGameController.controller.globalAudio;
        }
    }
    /// <summary>
    /// Does nothing when either the clip or the source is null; mute is re-read from the SFX
    /// setting on each call, so toggling SFX applies from the next sound played.
    /// </summary>
    public void PlayLocationAudio(AudioSource Lsource, AudioClip clip, bool inLoop = false)
    {
        if (clip != null && Lsource != null)
        {
            Lsource.mute = meGameController.playerDaya.isSFXDisabled;
            Lsource.loop = inLoop;
            Lsource.PlayOneShot(clip);
        }
    }
   
    /// <summary>
    /// Reapplies the music-mute setting before handing the clip to the global music source's Fade.
    /// </summary>
    public void PlayOneShot(AudioClip clip)
    {
        MuteBackgroundAudio(meGameController.playerDaya.isMusicDisabled);
        globalAudio.Fade(clip, 0.5f, true);
    }
    public void FadeInVolume(float volumeLevel)
    {
        globalAudio.Fade(volumeLevel, true);
    }
    public void StopMenuMusic() 
    {
		globalAudio.Stop();
    }

	public void MuteBackgroundAudio(bool mute)
    {
		globalAudio.Source.mute = mute;
	}
	public void MuteSFXAudio(bool mute){
		UiAudioSource.mute = mute;
	}


    /// <summary>
    /// Set true on Escape and cleared one second later by ResetBackButton; while true, further
    /// Escape presses are ignored.
    /// </summary>
    public bool isbackButtonWorking;

	public bool isAnimationPlaying;

	private bool permissionchecked;

	public bool marketCallUI;

    void OnGUI()
    {
    }

	IEnumerator LoadFromServer()
	{
		string url = "http://203.0.113.10:8080/GameServices/cards/";
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			ParseIAPCards(www.data);
		}
		else
		{
			Debug.Log("ERROR: " + www.error);
		}
	}
	private void ParseIAPData(string jsonString)
	{
		IAP ICP = new IAP();
		ICP = JsonUtility.FromJson<IAP>(jsonString);
		Debug.Log (ICP.productId);
	}
	[System.Serializable]
	public class IAP
	{
		public string productId ;
		public string productName	;
		public int productQtyValue	;
		public int productQtyPerIncrease;
		public int productPrice	;
		public int productDisPrice;
		public string productTag;
		public IAP() 		
		{
			 productId = string.Empty ;
			 productName	 = "Default";
			productQtyValue	 = 100;
			productQtyPerIncrease	 = 0;
			productPrice	 = 10;
			productDisPrice		= 0;
			productTag = "Common";

		}
	}
	[System.Serializable]
	public class Cards
	{
		public List<IAP> cards = new List<IAP>();
	}
	private void ParseIAPCards(string jsonString)
	{
		Cards Alldata = new Cards();
		Alldata =  JsonUtility.FromJson<Cards>(jsonString);
	}
		
    private void LoadStoryData()
    {
        Debug.Log("Load data");
        storyPanel = Resources.Load("Story/MainStory") as GameObject;
        storyPanel = Instantiate(storyPanel);
    }
	
	public GameObject storyTextPanel;

    public bool isDeveloperOverrideMode;

    #region Panel Animations
    
	//animations
    public void PlayCoinToHUD(Vector3 startLocation)
    {
        StartCoroutine(CoinToHUD(startLocation));
    }
    public void PlayHUDtoSupply(Transform endPoint)
    {
        StartCoroutine(HUDtoSupply(endPoint));
    }
    /// <summary>
    /// Waits 0.5 s, then spawns five coins 0.15 s apart, each with a sound and HUD feedback, flying
    /// to the HUD coin reference; spawns fall at 0.5, 0.65, 0.8, 0.95 and 1.1 s.
    /// </summary>
    IEnumerator CoinToHUD(Vector3 location)
    {
        yield return new WaitForSeconds(0.5f);
        int couinter = 5;
        while (couinter > 0)
        {
            meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiCoinReward, false);
            GameObject cObj = meVFXController.PlayEffects("Coin_ToHUD", location);
            cObj.GetComponent<UIFlyToPos>().FlyToPos(location, hud.worldHud.coinRef);
            hud.PlayFeedback(1);
            couinter--;
            yield return new WaitForSeconds(0.15f);
        }
    }

    /// <summary>
    /// Unlike CoinToHUD there is no initial delay: five supply effects start 0.1 s apart at the HUD
    /// supply image and fly to endPoint.
    /// </summary>
    IEnumerator HUDtoSupply(Transform endPoint)
    {
        int couinter = 5;
        while (couinter > 0)
        {
            meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiCoinReward, false);
            GameObject cObj = meVFXController.PlayEffects("supply", hud.worldHud.supplyImage.transform.position);
            cObj.GetComponent<UIFlyToPos>().FlyToPos(hud.worldHud.supplyImage.transform, endPoint);
            couinter--;
            yield return new WaitForSeconds(0.1f);
        }
    }
	#endregion
    #region Damn backButton
    void Update()
		{

				// The reset is scheduled before the handler runs, so the lock clears even when
				// BackButtonPressed returns early.
				if (Input.GetKeyDown(KeyCode.Escape) && !isbackButtonWorking && !meGameController.controller.isInGameTutorial())
				{
					isbackButtonWorking = true;
					Invoke ("ResetBackButton", 1f);
					BackButtonPressed();
				}

		}

    void ResetBackButton()
    {
        isbackButtonWorking = false;
    }

    void BackButtonPressed()
	{
        // A back press does nothing while the tutorial, rate-us, progressive story or cloud-sync
        // popup is up, or while the info popup is animating.
        if (tutorial.isTrashTutorial ||tutorial.root.activeSelf||
			rateUs.root.activeSelf || 
			UIProgressiveStoryController.instance.root.activeSelf || popups.infopopup.isUIAnimationPlaying())
		{return;}

		if (UIRoot.root.popups.cloudSyncPopup.root.activeSelf)
		{return;}

		// There is no return here, so the checks below still run in the same press.
		if(resultScreen.root.activeSelf)
		{
			resultScreen.OnBackButtonPressed ();
		}
		if(credit.root.activeSelf )
		{
			credit.OnClose();		
			return;
		}
		if(popups.isClosingAnyPopup())
		{
			return;
		}
		// Back on the world map opens the quit panel instead of navigating, unless the map is
		// guiding the player to a card.
		if (worldMap.root.activeSelf)
		{
			if(worldMap.isGuidingPlayerforCard())
			{
				return;
			}
			worldMap.Hide();
			gameQuitPanel.Show();
			return;
		}
			
		if(gameQuitPanel.root.activeSelf)
		{
			gameQuitPanel.Hide();
			return;
		}

		// In the ToIdle or End state, with no back panel or tutorial focus showing, the top of the
		// navigation stack is closed via OnClose. A top that is a UIPreLevelSelect falls through
		// to its own handler below. In the Northen cuisine this branch runs only once
		// iMaxLevelSuccessPlayed() exceeds 1; at a value of 1 it falls through.
		if((meGameController.controller.gameState == meGameController.GameState.ToIdle 
			||     meGameController.controller.gameState == meGameController.GameState.End ) 
		   	&& !UIRoot.root.popups.backPanel.activeSelf 
			&& !UIRoot.root.tutorial.rectangularFocus.gameObject.activeInHierarchy)
		{
			if(meGameController.CurrentCusine != EnumCusine.Northen || meGameController.controller.iMaxLevelSuccessPlayed() > 1)
			{
				if(navigations.LastRoot != null
					&& navigations.LastRoot.gameObject.GetComponent<UIPreLevelSelect>() == false)
				{
					navigations.LastRoot.SendMessage("OnClose");
					return;
				}
			}

		}
		// Neither check returns, so both handlers run in one press if both panels are active.
		if (UIRoot.root.preLevelSelect.root.activeSelf && !UIRoot.root.tutorial.isDisableStartButtons())
		{	
			UIRoot.root.preLevelSelect.OnBackButton();
		}
		if (levelSelect.root.activeSelf)
		 {
			levelSelect.OnBackButton();
		 }


	}
    #endregion
    void Awake()
    {
        root = this;
    }

		/// <summary>
		/// Lets callers fill root by searching the scene when Awake has not yet run.
		/// </summary>
		public static void Init()
		{
			root = FindObjectOfType<UIRoot>();
		}


		/// <summary>
		/// Keeps the screen from sleeping. PlayLogo and StartLoading are both scheduled for 1.6 s,
		/// and the navigation stack starts empty here.
		/// </summary>
		void Start ()
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			uiAudioSource = GetComponent<AudioSource>();
			globalAudio.Fade(uiAudio.menuAudioClip,0.5f,true);
			loadingScreen.EnablePlay(false);
			Invoke ("PlayLogo", 1.6f);
			Invoke ("StartLoading", 1.6f);
				navigations.rootObjs = new System.Collections.Generic.List<GameObject>();
				MuteBackgroundAudio(meGameController.playerDaya.isMusicDisabled) ;
				MuteSFXAudio(meGameController.playerDaya.isSFXDisabled) ;
				// These subscriptions are removed in OnDisable.
				Events.onStoryComplete += OnStoryComplete;
				UIProgressbar.onLoadingComplete += OnLoadingComplete;

			// The SDK is initialised only once; both callbacks passed to it have empty bodies.
			if (!FB.IsInitialized) 
            {
                // Initialize the Facebook SDK
                FB.Init(Callback,OnGameHide);

            } 			

		}
        private void Callback()
        {

       }
        private void OnGameHide(bool isOnHide)
		{
		}



		void OnDisable(){			
			Events.onStoryComplete -= OnStoryComplete;
			UIProgressbar.onLoadingComplete -= OnLoadingComplete;

		}
		/// <summary>
		/// Appends the message with no added newline to Logs.txt under persistentDataPath;
		/// AppendAllText creates the file if it is absent.
		/// </summary>
		void CreateOrAppendLogs(string message)
		{
			string path = Application.persistentDataPath + "/" + "Logs.txt";
			File.AppendAllText(path, message);
		}

		void OnLoadingComplete()
		{
			DisableLoading();
		}
		void OnStoryComplete(){
			OnVideoEndCallback();
		}

		/// <summary>
		/// Plays only the play-button tap sound.
		/// </summary>
		public void PlayCommingSoon()
		{
			PlayLocationAudio(root.UiAudioSource,uiAudio.playButtonTap,false);
		}

	public void ClearNavigations()
	{
		navigations.rootObjs = new System.Collections.Generic.List<GameObject>();
	}
	public void OpenMarket()
	{ 
		meAudioController.Instance.PlayLocationAudio(root.UiAudioSource, meAudioController.Instance.uiButtonTap, false);
		market.Show();
		backGround.SetActive(true);
	}
	/// <summary>
	/// A panel already on the stack is moved to the top instead of duplicated; if it is already the
	/// top, nothing happens. Example: [A,B] plus A removes A to give [B], sends HideRoot to B, then
	/// pushes to give [B,A].
	/// </summary>
	public void AddNavigations(GameObject obj)
	{

		if(navigations.rootObjs.Contains(obj))
		{
			if(obj == navigations.LastRoot)
			{
				return;
			}
			navigations.rootObjs.Remove(obj);
		}
		if(navigations.LastRoot != null)
		{
			navigations.LastRoot.SendMessage("HideRoot");
		}
        navigations.Add(obj);
    }
	/// <summary>
	/// Appends to at the end rather than in from's place, and sends no show or hide messages.
	/// </summary>
	public void ReplaceNavigationFromTo(GameObject from, GameObject to)
	{
		navigations.rootObjs.Remove(from);
		navigations.rootObjs.Add(to);
	}

	/// <summary>
	/// Resets the stack to [worldMap, gameobj], so backing out of gameobj returns to the world map.
	/// </summary>
	public void ReplaceNavigationToWorldMap(GameObject gameobj)
	{
		navigations.rootObjs.Clear();
		navigations.rootObjs.Add(root.worldMap.gameObject);
		navigations.rootObjs.Add(gameobj);
	}

	public void RemoveNavigation(GameObject gameobj)
	{
		navigations.rootObjs.Remove(gameobj);
	}

	void StartLoading()
	{
		loadingScreen.Show();
	}


	/// <summary>
	/// On a first run the story prefab is instantiated here, ahead of OnStartMenuPlayButton;
	/// DestroyStoryPanel removes it later.
	/// </summary>
	void PlayLogo()
	{
		PlayLocationAudio(root.UiAudioSource,uiAudio.splashScreen,false);
		loadingScreen.AnimateLogo();
			if(!meGameController.playerDaya.isStoryPlayed)
				LoadStoryData();
	}
		
	void DisableLoading()
	{
		OnStartMenuPlayButton();
		meGameController.UpdateCurrencyAndUI(0,0,0,0);
	}

	

	/// <summary>
	/// On first run this hides the loading UI and background and starts the story with its music;
	/// otherwise it goes straight to OnVideoEndCallback.
	/// </summary>
	public void OnStartMenuPlayButton()
	{
        if (!meGameController.playerDaya.isStoryPlayed)
        {
			globalAudio.Fade(uiAudio.storyAudioClip,0.5f,true,true);
            storyTextPanel.SetActive(true);
            HideLoadingBar();
            backGround.SetActive(false);
            meMainStory.Instance.PlayStory();
            UIStory.StartStoryText();
        }
        else {
            OnVideoEndCallback();
        }
	}
	void HideLoadingBar()
	{
		loadingScreen.Hide();
		loadingScreen.priyaCharacter.SetActive(false);
		loadingScreen.logoObject.gameObject.SetActive(false);
	}



	/// <summary>
	/// Shared end point for the story and for the skip path. Marking the story played makes later
	/// launches skip it. Authentication is attempted only when not logged in and the cloud-sync
	/// warning has never been shown.
	/// </summary>
	public void OnVideoEndCallback()
	{
		DestroyStoryPanel();
	    backGround.SetActive(true);
		HideLoadingBar();
        meGameController.playerDaya.isStoryPlayed = true;
        storyTextPanel.SetActive(false);
        UIBGScale.instance.SetMainBG();
        root.hud.worldHud.Show();
		worldMap.Show();
		root.dailyChallange.ShowDailyButton();
		if(!meGameController.playerDaya.isLogedInGPS && !meGameController.playerDaya.isCloudSyncWarningShown)
		{	
			meGameController.controller.pluginManager.gpsController.AuthenticateUserForGPS();
		}
	}

	void DestroyStoryPanel()
	{
  
			// Clip names are compared so that menu music already playing is not faded in again.
			if(globalAudio.Clip.name != uiAudio.menuAudioClip.name)
			globalAudio.Fade(uiAudio.menuAudioClip,0.5f,true,true);
        if (storyPanel != null)
            DestroyImmediate(storyPanel);
    }
}


/// <summary>
/// Holds the loading screen's play button, Spine logo and character objects.
/// </summary>
[System.Serializable]
public class UILoadingScreen : meUI.UIProperty{

	public GameObject playObject;
	public Spine.Unity.SkeletonAnimation logoObject;
	public GameObject priyaCharacter;

	/// <summary>
	/// The Pop trigger is set even when the button is being disabled.
	/// </summary>
	public void EnablePlay(bool enable)
	{
		playObject.SetActive(enable);
		playObject.GetComponent<Animator>().SetTrigger("Pop");
	}
	public void AnimateLogo()
	{
		// Plays LogoFXAnim once, without looping, on Spine track 0.
		logoObject.state.SetAnimation(0,"LogoFXAnim",false);
	}
}


[System.Serializable]

public class NavigationSequence
{
	/// <summary>
	/// Name of the object popped by the last RemoveThisAndOpenLastPopUp; SendMessageToRoot reads it
	/// to choose the message.
	/// </summary>
	private string lastObjectRemoved = string.Empty;
	public List<GameObject> rootObjs;
	public void Add(GameObject obj)
	{
		rootObjs.Add(obj);
	}
	/// <summary>
	/// The top of the stack is the list's last element, or null when the list is empty.
	/// </summary>
	public GameObject LastRoot
	{
		get{ 
			if(rootObjs.Count < 1)
				return null;
			return rootObjs[rootObjs.Count -1];
		}
	}
	/// <summary>
	/// Searches from the bottom of the stack, so it returns the earliest active root, not the top.
	/// </summary>
	public GameObject getActiveRoots()
	{
		for (int i = 0; i < rootObjs.Count;i++)
		{
			if(rootObjs[i].activeSelf)
				return rootObjs[i];
		}
		return null;
	}
	/// <summary>
	/// Pops the top and re-shows the new top. Example: [A,B,C] removes C and sends a message to B;
	/// an empty stack does nothing.
	/// </summary>
	public void RemoveThisAndOpenLastPopUp()
	{
		lastObjectRemoved = string.Empty;
		if(LastRoot != null){
			lastObjectRemoved = LastRoot.name;
			rootObjs.Remove(LastRoot);
		}
		if(LastRoot != null)
		{
			SendMessageToRoot(LastRoot);
        }
	}

	/// <summary>
	/// Sends ShowRootReverse instead of ShowRoot when the popped object was named
	/// UIPreLevelSelection.
	/// </summary>
	void SendMessageToRoot(GameObject lastObj)
	{
		//this fix for showing we hide this ui while going back
		if(lastObjectRemoved == "UIPreLevelSelection")
		{
			LastRoot.SendMessage("ShowRootReverse");
			return;
		}
		LastRoot.SendMessage("ShowRoot");
	}
}
