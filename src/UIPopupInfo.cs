/*
 * One dialog reused for plain messages, confirmations, reward displays and a special gift
 * sequence. Each setup method writes the header, message, button label, reward slots and yes/no
 * callback targets into shared fields. Most setups return this without opening, so the caller
 * opens the popup; ShowLayOverinfo and ShowDailyBonusPossibility open it themselves. OnOkButton
 * and OnCloseButton read those fields, send the stored method names, play the outro and hide after
 * 0.4 s. The gift path runs ShowSpecialReward, then ShowSpecialRewardPopup on tap, a timed
 * coroutine, the supply fly-to-HUD effect, and ContinueOut, which grants 50 supplies.
 */
using UnityEngine;
using UnityEngine.UI;
using meUI;
using System.Collections;
using Spine.Unity;
using System;

public class UIPopupInfo : UIMonoProperty
{
	public GameObject refPoint;

	public Text txHeader;
	public Text txMessage;
	public Text txokbtn;
	public Sprite spDimaond;
	public Sprite spCoins;
	public Sprite spSupply;
	public GameObject videoAdBlock;
	public DailyBonusCount[] bonus;
	public UIDailyBonusReward[] UIbonus;
	public GameObject dialogBlock;
	public GameObject rewardBlock;
	public string dailyBonusMessage;
	public string rewardMessage;
	/// <summary>
	/// These targets persist until a later setup overwrites them. Setups that leave the yes target
	/// untouched rely on the OK label, because OnOkButton never sends the yes method while the
	/// label reads OK.
	/// </summary>
	GameObject yesObj = null;
	GameObject noObj = null;
	string yesMethodName = null;
	string noMethodName = null;
	public string GenerelHeader;
	public string GenerelMsg;
	/// <summary>
	/// Only ShowLayOverinfo sets this, so OnCloseButton turns off the shared back panel only when
	/// this popup turned it on.
	/// </summary>
	bool isBackPanelOn = false;

	public GameObject AnimationPrefeb;

    public GameObject giftBoxParticle;

    public GameObject rewardSupplyIcon;


    public GameObject supplyiconRoot;

    public GameObject suplyTextFeedback;
    public GameObject supplyTextHeading;

    public GameObject backEffectRoot;

    public Button SpecialGiftButton;
    /// <summary>
    /// True from ShowSpecialReward until ContinueOut; other code reads it through
    /// isUIAnimationPlaying.
    /// </summary>
    private bool isSpecialGiftAnimationPlaying = false;

	public GameObject watchAdButton;
    public GameObject generalPopUpButton;

    public SkeletonGraphic giftBoxSkeletonAnimation;
	
		
	public bool isUIAnimationPlaying()
    {
        return isSpecialGiftAnimationPlaying;
    }
	
	public override void Show()
	{
		base.Show();		
		root.GetComponent<Animator>().SetTrigger("In");	
    }

	public void ShowInfo(string header,string msg){
		txHeader.text = header;
		txMessage.text = msg;
	}
	public void ShowLayOverinfo(string header,string msg)
	{
		UIRoot.root.popups.backPanel.SetActive(true);
		isBackPanelOn = true;
		dialogBlock.SetActive (true);
		rewardBlock.SetActive (false);
		txHeader.text = header;
		txMessage.text = msg;
		txokbtn.text = "OK";
		yesObj = null;
		yesMethodName = null;
		noObj = null;
		noMethodName = null;
        watchAdButton.SetActive(false);
        generalPopUpButton.SetActive(true);
        Show ();
	}

	/// <summary>
	/// UIbonus slot i shows bonus[i], so bonus needs at least as many entries as UIbonus, and a
	/// zero count hides its slot. Example: {COINS,100},{DIAMONDS,0} shows coins as X 100 and hides
	/// slot 1.
	/// </summary>
	public void ShowDailyBonusPossibility(){
		dialogBlock.SetActive (true);
		rewardBlock.SetActive (true);
		for (int i = 0; i < UIbonus.Length; i++) {
			UIbonus [i].root.SetActive (bonus [i].count > 0);
			UIbonus [i].icon.sprite = GetIconSprite (bonus [i].type);
			UIbonus [i].txCount.text = "X "+bonus [i].count;
		}

		videoAdBlock.SetActive (false);
		txHeader.text = GenerelHeader;
		txMessage.text =  GenerelMsg;
		txokbtn.text = "OK";
		yesObj = null;
		yesMethodName = null;
		noObj = null;
		noMethodName = null;
        watchAdButton.SetActive(false);
        generalPopUpButton.SetActive(true);
        Show ();
	}

	/// <summary>
	/// Single-callback form: clears any no callback and plays no sound. The yes method fires only
	/// if btnMsg is not OK.
	/// </summary>
	public UIPopupInfo ShowGeneralInfo(string header,string msg,string btnMsg, GameObject yesTarget,string method){
		dialogBlock.SetActive (true);
		rewardBlock.SetActive (false);
		txHeader.text = header;
		txMessage.text = msg;
		txokbtn.text = btnMsg;
		yesObj = yesTarget;
		yesMethodName = method;
		noObj = null;
		noMethodName = null;
        watchAdButton.SetActive(false);
        generalPopUpButton.SetActive(true);
        return this;
	}

	//Show General
	public UIPopupInfo ShowGeneralInfo(string header,string msg,string btnMsg, GameObject yesObj1,string yesMethod, GameObject nobj,string nomethod){
		dialogBlock.SetActive (true);
		rewardBlock.SetActive (false);
		txHeader.text = header;
		txMessage.text = msg;
		txokbtn.text = btnMsg;
		yesObj = yesObj1;
		yesMethodName = yesMethod;
		noObj = nobj;
		noMethodName = nomethod;
		UIRoot.root.PlayLocationAudio (UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiRewardShow, false);
        watchAdButton.SetActive(false);
        generalPopUpButton.SetActive(true);
        return this;
	}

	/// <summary>
	/// Same as the two-callback form, but shows watchAdButton in place of the general button.
	/// </summary>
	public UIPopupInfo ShowGeneralInfoForVideoAd(string header, string msg, string btnMsg, GameObject yesObj1, string yesMethod, GameObject nobj, string nomethod)
	{
		dialogBlock.SetActive(true);
		rewardBlock.SetActive(false);
		txHeader.text = header;
		txMessage.text = msg;
		txokbtn.text = btnMsg;
		yesObj = yesObj1;
		yesMethodName = yesMethod;
		noObj = nobj;
		noMethodName = nomethod;
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiRewardShow, false);
		watchAdButton.SetActive(true);
        generalPopUpButton.SetActive(false);
        return this;
	}

	/// <summary>
	/// Shows the video-ad block with every reward slot hidden; the header and message keep whatever
	/// the last setup wrote.
	/// </summary>
	public UIPopupInfo ShowVideoAdUnavailable(){
		dialogBlock.SetActive (true);
		rewardBlock.SetActive (true);
		for (int i = 0; i < UIbonus.Length; i++) {
			UIbonus [i].root.SetActive (false);
		}
		videoAdBlock.SetActive (true);
        watchAdButton.SetActive(false);
        generalPopUpButton.SetActive(true);
        txokbtn.text = "OK";
		return this;
	}


	/// <summary>
	/// The reward variants use only slot 0 and hide the others. This one keeps the previous header
	/// and writes rewardMessage, while the daily variant below uses GenerelHeader and
	/// dailyBonusMessage.
	/// </summary>
	public UIPopupInfo ShowRewardPopUp(UIDailyBonusType type, int count){
		dialogBlock.SetActive (true);
		rewardBlock.SetActive (true);
		for (int i = 0; i < UIbonus.Length; i++) {
			UIbonus [i].root.SetActive (false);
		}
		UIbonus[0].icon.sprite = GetIconSprite (type);
		UIbonus[0].txCount.text = "X "+count;
		UIbonus [0].root.SetActive (true);
		videoAdBlock.SetActive (false);
		txokbtn.text = "OK";
		txMessage.text = ""+rewardMessage;
		UIRoot.root.PlayLocationAudio (UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiRewardShow, false);
        watchAdButton.SetActive(false);
        generalPopUpButton.SetActive(true);
        return this;
	}

	public UIPopupInfo ShowDailyRewardPopUp(UIDailyBonusType type, int count)
	{
		txHeader.text = GenerelHeader;
		dialogBlock.SetActive(true);
		rewardBlock.SetActive(true);
		for (int i = 0; i < UIbonus.Length; i++)
		{
			UIbonus[i].root.SetActive(false);
		}
		UIbonus[0].icon.sprite = GetIconSprite(type);
		UIbonus[0].txCount.text = "X " + count;
		UIbonus[0].root.SetActive(true);
		txokbtn.text = "OK";
		txMessage.text = "" + dailyBonusMessage;
		videoAdBlock.SetActive(false);
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiRewardShow, false);
        watchAdButton.SetActive(false);
        generalPopUpButton.SetActive(true);
        return this;
	}

	/// <summary>
	/// The caller supplies the header and body. The no callback is cleared, but any yes callback is
	/// kept, and the OK label stops it from firing.
	/// </summary>
	public UIPopupInfo ShowGeneralRewardPopUp(UIDailyBonusType type, int count, string header, string body)
	{
		Debug.Log("Getting called");
		noObj = null;
		noMethodName = null;
		dialogBlock.SetActive(true);
		rewardBlock.SetActive(true);
		videoAdBlock.SetActive(false);
		for (int i = 0; i < UIbonus.Length; i++)
		{
			UIbonus[i].root.SetActive(false);
		}
		UIbonus[0].icon.sprite = GetIconSprite(type);
		UIbonus[0].txCount.text = "X " + count;
		UIbonus[0].root.SetActive(true);
		txokbtn.text = "OK";
		txMessage.text = "" + body;
		txHeader.text = "" + header;
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiRewardShow, false);
        watchAdButton.SetActive(false);
        generalPopUpButton.SetActive(true);
        return this;
	}

    /// <summary>
    /// Clears both callbacks and labels the button CLAIM, so OnOkButton passes the label check,
    /// finds yesObj null and only closes.
    /// </summary>
    public UIPopupInfo ShowSpecialRewardPopUp(UIDailyBonusType type, int count, string header, string body)
    {
        yesObj = null;
        yesMethodName = null;
        noObj = null;
        noMethodName = null;
        dialogBlock.SetActive(true);
        rewardBlock.SetActive(true);
        videoAdBlock.SetActive(false);
        for (int i = 0; i < UIbonus.Length; i++)
        {
            UIbonus[i].root.SetActive(false);
        }
        UIbonus[0].icon.sprite = GetIconSprite(type);
        UIbonus[0].txCount.text = "X " + count;
        UIbonus[0].root.SetActive(true);
        txokbtn.text = "CLAIM";
        txMessage.text = "" + body;
        txHeader.text = "" + header;
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiRewardShow, false);
        watchAdButton.SetActive(false);
        generalPopUpButton.SetActive(true);
        return this;
    }

    public void ShowSpecialReward()
    {
        isSpecialGiftAnimationPlaying = true;
        // Needs a BlurOptimized component on Camera.main; without one, GetComponent returns null
        // and setting enabled throws.
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        AnimationPrefeb.SetActive(true);
        giftBoxSkeletonAnimation.Initialize(true);
        // Loops the GiftBox animation on track 0 until ShowSpecialRewardPopup replaces it with
        // Tap.
        giftBoxSkeletonAnimation.AnimationState.SetAnimation(0, "GiftBox", true);
        suplyTextFeedback.SetActive(true);
        suplyTextFeedback.GetComponent<Text>().text = "TAP TO OPEN";
        supplyTextHeading.SetActive(true);
        backEffectRoot.SetActive(true);
    }

    public void ShowSpecialRewardPopup()
    {
        // Disabled so that a second tap cannot start the coroutine twice.
        SpecialGiftButton.interactable = false;
        giftBoxSkeletonAnimation.AnimationState.SetAnimation(0, "Tap", false);
        StartCoroutine(StartGiftboxAnimation());
    }

     /// <summary>
     /// Waits 0.5, 0.7, 0.75 and 2.5 s, 4.45 s in all, before the supply flight. WaitForSeconds
     /// uses scaled time, so a timeScale of 0 stalls it.
     /// </summary>
     IEnumerator StartGiftboxAnimation()
    {
        suplyTextFeedback.GetComponent<Text>().text = "HERE IS A GIFT OF 50 SUPPLIES";
        suplyTextFeedback.SetActive(true);
        supplyTextHeading.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        backEffectRoot.SetActive(false);
        giftBoxParticle.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        supplyiconRoot.SetActive(true);
        yield return new WaitForSeconds(0.75f);
        // Reinitializing resets the skeleton before the one-shot Out animation plays.
        giftBoxSkeletonAnimation.Initialize(true);
        giftBoxSkeletonAnimation.AnimationState.SetAnimation(0, "Out", false);
        giftBoxParticle.SetActive(false);
        yield return new WaitForSeconds(2.5f);
        suplyTextFeedback.SetActive(false);
        StartSupplyToHUD();
    }


    private void StartSupplyToHUD()
    {

        StartCoroutine(SupplyToHUD());


    }

    /// <summary>
    /// Any type other than coins, diamonds or supplies returns null, which leaves the icon without
    /// a sprite.
    /// </summary>
    Sprite GetIconSprite(UIDailyBonusType currncy){
		if (currncy == UIDailyBonusType.COINS) {
			return spCoins;
		} else if (currncy == UIDailyBonusType.DIAMONDS) {
			return spDimaond;
		} else if (currncy == UIDailyBonusType.SUPPLIES) {
			return spSupply;
		}
		return null;
	}

	public void OnCloseButton()
    {
		// The no callback runs only when both its target and its method name are set.
		if (noObj != null && noMethodName != null) {
			noObj.SendMessage (noMethodName);
		}
		if (isBackPanelOn) {
			isBackPanelOn = false;
			UIRoot.root.popups.backPanel.SetActive (false);
		}
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut, false);
    }

	public void OnOkButton()
    {
		// The yes callback is skipped whenever the label reads exactly OK, so a confirmation needs
		// a custom btnMsg.
		if (txokbtn.text != "OK") {
            if (yesObj!= null)
            {
                Debug.Log("On Watch Ads " + yesMethodName);
                yesObj.SendMessage(yesMethodName);
            }

        }

        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut, false);
	}
    IEnumerator SupplyToHUD()
    {
        // Spawns five supply icons 0.15 s apart, each flying from the reward icon to the HUD
        // supply image, then waits 1 s, about 1.75 s in all before ContinueOut.
        int couinter = 5;
        while (couinter > 0)
        {
            GameObject cObj = meVFXController.PlayEffects("supply", rewardSupplyIcon.transform.position);
            cObj.GetComponent<UIFlyToPos>().FlyToPos(rewardSupplyIcon.transform.position, UIRoot.root.hud.worldHud.supplyImage, 3);
            couinter--;
            yield return new WaitForSeconds(0.15f);
        }
        yield return new WaitForSeconds(1f);
        ContinueOut();
    }

    private void ContinueOut()
    {
        // The 50 passed here matches the 50 supplies announced in the gift text, and
        // isExtra50SuppliesGivn records that the grant was made.
        meGameController.UpdateCurrencyAndUI(0, 0, 50, 0);
        meGameController.playerDaya.isExtra50SuppliesGivn = true;
        AnimationPrefeb.SetActive(false);
        giftBoxParticle.SetActive(false);
        supplyiconRoot.SetActive(false);
        isSpecialGiftAnimationPlaying = false;
        UIRoot.root.levelSelect.Show();
    }

    /// <summary>
    /// Inspector data read by ShowDailyBonusPossibility and paired with UIbonus by index.
    /// </summary>
    [Serializable]
	public class DailyBonusCount{
		public UIDailyBonusType type;
		public int count; 
	}

	/// <summary>
	/// The parts of one reward slot: its container, icon and count text.
	/// </summary>
	[Serializable]
	public class UIDailyBonusReward{
		public GameObject root;
		public Image icon;
		public Text txCount;
	}

}
