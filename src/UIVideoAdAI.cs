/*
 * Runs the rewarded-video offer popup for coins, supplies and power-ups. isVideoAdOffer decides
 * whether an offer applies, and the offer or watch buttons set currentType and iQuantity.
 * TriggerVideo asks the ad plugin to call VideoAdCallBack here by name, and SuccessVideoAdPlay
 * grants the reward. For coins that cover an upgrade, referenceCard points at the card, which is
 * flagged and told to retry.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVideoAdAI : meUI.UIMonoProperty
{
	public Text txHeader;
	public Image currencyImage;
	public Text txCurrency;

	public Sprite spSupply;
	public Sprite spCoin;
	public Sprite spDiamond;
	public Sprite spPowerUp;

	/// <summary>
	/// How far short the balance may be for an ad offer to still apply.
	/// </summary>
	public int	iDiamondLimit;
	public int	iSupplyLimit;
	public int	iCoinLimit;
	public int	iCoolDownTime;
	public int iMinLevel;
	public UIVideoRewardType currentType;

	public int iQuantity;

	private bool inVideoPlayMode;

	/// <summary>
	/// Card whose coin shortfall started the offer; ShowVideoAdOffer clears it, so a generic offer
	/// shows a reward popup instead.
	/// </summary>
	public GameObject referenceCard;

	public GameObject	offerPage;

	[HideInInspector]public bool isCoinsNeeded;
	[HideInInspector]public bool isDiamondsNeeded;

	[HideInInspector]public int coinsNeeded;
	[HideInInspector]public int diamondsNeeded;


	public void Show()
	{
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn);
		
		base.Show();
		root.GetComponent <Animator>().SetTrigger ("In");
	}

	/// <summary>
	/// Plays the out animation and hides 0.4 s later so it can finish.
	/// </summary>
	public void OnClose()
	{
		root.GetComponent <Animator>().SetTrigger ("Out");
		Invoke ("Hide", 0.4f);
	}

	public void Hide()
	{
		if(root.activeSelf)
		{
			base.Hide();
		}
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut);
	}

	public void OnCloseButton()
	{
		if (currentType == UIVideoRewardType.COINS) 
		{
			UIRoot.root.shop.CoinShop ().ShowCoinShop ();
		} 
		Hide();
	}

	/// <summary>
	/// Forces the coin type but keeps iQuantity from the caller, then starts the ad 0.5 s after
	/// hiding.
	/// </summary>
	public void OnWatchNowButton()
	{
		currentType = UIVideoRewardType.COINS;
		Hide();
		Invoke("TriggerVideo",0.5f);
	}

	/// <summary>
	/// Supplies offers always grant a fixed 10.
	/// </summary>
	public void WatchVideoForSupplies()
	{
		currentType = UIVideoRewardType.SUPPLIES;
		iQuantity = 10;
		Hide();
		Invoke("TriggerVideo",0.5f);
	}

	void TriggerVideo()
	{
		meGameController.controller.pluginManager.videoAd.ShowRewardedAd(UIRoot.root.popups.VidAdAi.gameObject, "VideoAdCallBack",currentType);
	}

	/// <summary>
	/// Grants the reward after 1 s without showing an ad.
	/// </summary>
	public void PlayRewardedVideo()
	{
		inVideoPlayMode = true;
		Invoke ("SuccessVideoAdPlay", 1.0f);
	}

	public void VideoAdCallBack(meVideoAdcontroller.videoAdStatus status)
	{
		if(status == meVideoAdcontroller.videoAdStatus.ADD_FINISHED)
		{
			SuccessVideoAdPlay();
		}
	}

	/// <summary>
	/// Supplies are always added with a reward popup; coins either go to the referenced card, which
	/// retries its upgrade, or show a reward popup.
	/// </summary>
	public void SuccessVideoAdPlay()
	{
		inVideoPlayMode = false;

		if (currentType == UIVideoRewardType.SUPPLIES) 
		{
			meGameController.UpdateCurrencyAndUI (0, 0, iQuantity, 0);
			UIRoot.root.popups.infopopup.ShowGeneralRewardPopUp (UIDailyBonusType.SUPPLIES, iQuantity, "REWARD!", "Congratulations! Here's your reward! ").Show ();
		}
		else if (currentType == UIVideoRewardType.COINS) 
		{

			meGameController.UpdateCurrencyAndUI (iQuantity, 0, 0, 0);
			if (referenceCard != null) {
				referenceCard.GetComponent<UIUpgradeCard>().IsInsufficentCoinsAddedViaVideos = true;
				referenceCard.GetComponent<UIUpgradeCard> ().OnUpgradeButton ();
			}
			else {
				UIRoot.root.popups.infopopup.ShowGeneralRewardPopUp (UIDailyBonusType.COINS, iQuantity, "REWARD!", "Congratulations! Here's your reward! ").Show ();
			}
		}
	}

	//----------------------------A.I For Games---------------------
	public void ShowVideoAdOffer(UIVideoRewardType type,int quantity)
	{

		// Only the coin and power-up types set the header and icon; other types keep the previous
		// visuals.
		referenceCard = null;
		if(type == UIVideoRewardType.COINS)
		{
			offerPage.SetActive(false);
			txHeader.text = "SPECIAL OFFER!";
			currencyImage.sprite = spCoin;
		}
		else if(type == UIVideoRewardType.POWERUP)
		{
			offerPage.SetActive(false);
			txHeader.text = "SPECIAL OFFER!";
			currencyImage.sprite = spPowerUp;
		}

		txCurrency.text = "X "+ quantity;
		currentType = type;
		iQuantity = quantity;
		Show();
	}

	/// <summary>
	/// Requires iMinLevel levels played and an ad ready, then passes when balance plus limit covers
	/// the amount; 300 needed, 200 coins and limit 150 gives true. Types other than coins and
	/// supplies return false.
	/// </summary>
	public bool isVideoAdOffer(UIVideoRewardType offerType ,int requiredAmount)
	{
		if (meGameController.CuisineInfo.totalLevelPlayed < iMinLevel)
		{
			return false;
		}

		if(!meGameController.controller.pluginManager.videoAd.IsAdAvailable())
		{
			return false;
		}

		if(offerType == UIVideoRewardType.COINS)
		{
			if(requiredAmount - (meGameController.playerDaya._coins+iCoinLimit) <= 0)
			{
				return true;
			}
			return false;
		}
		else if(offerType == UIVideoRewardType.SUPPLIES)
		{
			if(requiredAmount - (meGameController.playerDaya._supplies+iSupplyLimit) <= 0)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	public void ShowSupplyOffer()
	{
		UIRoot.root.shop.CoinShop ().ShowSupplyShop ();
	}
	/// <summary>
	/// Shows the coin offer for the stored shortfall only when coins are short and the offer check
	/// passes.
	/// </summary>
	public void ShowUpgradeCardOffer()
	{
		if (isCoinsNeeded)
		{
			if (isVideoAdOffer (UIVideoRewardType.COINS, coinsNeeded))
			{
				ShowVideoAdOffer (UIVideoRewardType.COINS, coinsNeeded);
				return;
			}
		}
	}
}
