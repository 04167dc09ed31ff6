/*
 * A shop popup with a coin panel and a supply panel, opened through ShowCoinShop or
 * ShowSupplyShop, which toggle the sub-panels, play the In animation and log analytics. Cards are
 * filled by index from parallel data arrays. Purchase clicks are routed by currency type. A
 * rewarded video sets id, names VideoAdCallBack as its callback, and pays out according to id once
 * the ad finishes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIShop : UIBaseProperty {
    [Serializable]
    public class ShopCardData
    {
         public float iPurchaseCost;
         public int iPurchaseQuantity;
        public Sprite icon;
        public string productPrice;
        public products productID;
        public string productDescription;
    }

    public enum window
    {
        DIAMONDSCREEN,
        COINSCREEN,
        SUPPLYSCREEN
    }
    public GameObject coinShopPanel;
	public GameObject supplyShop;
	public ShopCardData[] coinData;
	public UIShopCard[] coinCards;
	public ShopCardData[] SupplyData;
	public UIShopCard[] SupplyCard;
	public bool inVideoPlayMode;
	public GameObject SupplyWatchAd;
	public GameObject SupplyTextTimer;

    window currentWindow;

		public void PlayTapSound()
		{
			meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiButtonTap, false);
		}
    public void ShowCoinShop()
    {
		supplyShop.SetActive(false);
		coinShopPanel.SetActive(true);
		Show();
		meGameController.controller.pluginManager.analytics.onShopOpen("Coin Shop");
	}
	/// <summary>
	/// Does not open at all once unlimited lives are purchased; the watch-ad button shows only when
	/// an ad is available.
	/// </summary>
	public void ShowSupplyShop()
    {
		if (meGameController.playerDaya.isUnlimitedLifePurchased) 
        {
			return;
		}
		supplyShop.SetActive(true);
		coinShopPanel.SetActive(false);
        if (!meGameController.controller.pluginManager.videoAd.IsAdAvailable())
        {
            SupplyWatchAd.SetActive(false);
        }
		else{
            SupplyWatchAd.SetActive(true);
		}
		Show();
		meGameController.controller.pluginManager.analytics.onShopOpen("Supply Shop");
    }

    public override void Show()
    {
        base.Show();
        animatorRoot.GetComponent<Animator>().SetTrigger("In");
    }

    public override void ShowRoot()
    {
        base.ShowRoot();
        animatorRoot.GetComponent<Animator>().SetTrigger("In");
    }


    /// <summary>
    /// Hide runs 0.5 s later so the Out animation can finish.
    /// </summary>
    public void OnClose()
    {
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource,UIRoot.root.uiAudio.uiPopupOut,false);
        animatorRoot.GetComponent<Animator>().SetTrigger("Out");
		Invoke ("Hide", 0.5f);
	}
	public void OnUpgradeBasketPurchased(){
		RefreshSupplyShop ();
	}
    /// <summary>
    /// Refreshes both card sets and returns this so callers can chain further calls.
    /// </summary>
    public UIShop CoinShop()
    {
        RefreshCoinShop();
        RefreshSupplyShop();
        currentWindow = window.COINSCREEN;
        meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Shop_Coins);
        return this;
    }

	/// <summary>
	/// Called by name on the shop's GameObject. Play mode is cleared for every status, but the
	/// reward is given only when the status is ADD_FINISHED.
	/// </summary>
	public void VideoAdCallBack(meVideoAdcontroller.videoAdStatus status){
		inVideoPlayMode = false;
		if(status == meVideoAdcontroller.videoAdStatus.ADD_FINISHED){
			SuccessVideoAdPlay();
			Debug.Log("Video ads Success Log "+id);
		}
	}
	/// <summary>
	/// Selects the reward in SuccessVideoAdPlay: 1 gives 10 supplies, 3 gives 1000 coins, and any
	/// other value gives nothing.
	/// </summary>
	int id;
	public void SuccessVideoAdPlay()
    {
		if(id == 1)
        {
			meGameController.CuisineInfo.adsWatchedForSupplies++;
			// The third argument carries supplies and the first carries coins, as the purchase
			// paths below also use.
			meGameController.UpdateCurrencyAndUI(0,0,10,0);
			UIRoot.root.popups.infopopup.ShowGeneralRewardPopUp(UIDailyBonusType.SUPPLIES,10,"REWARD!", "Congratulations! Here's your reward! ").Show();
			meGameController.controller.pluginManager.analytics.setEarnedEvent(EventName.Supplies_Earned, "10",""+meGameController.playerDaya._coins,"Video Ads Offer" ,""+LevelConfigure.getInstance.currentLevel.levelNumber, ""+(int)meGameController.CurrentCusine);
		}
		else if(id == 3)
        {
			meGameController.UpdateCurrencyAndUI(1000,0,0,0);
			UIRoot.root.popups.infopopup.ShowGeneralRewardPopUp(UIDailyBonusType.COINS,1000,"REWARD!", "Congratulations! Here's your reward! ").Show();
		}
	}
	public void OnVidAdButtonCoin(){
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.playButtonTap, false);
		inVideoPlayMode = true;
		id = 1;
		meGameController.controller.pluginManager.videoAd.ShowRewardedAd(UIRoot.root.shop.gameObject,"VideoAdCallBack",UIVideoRewardType.SUPPLIES);
	}

	public void RefreshCoinShop()
    {
		RefreshThisShop(coinCards,coinData, UIShopCard.ShopCurrencyType.COIN);
	}

	/// <summary>
	/// Cards and data are paired by index, so data needs at least as many entries as cards or an
	/// IndexOutOfRangeException is thrown.
	/// </summary>
	public void RefreshThisShop(UIShopCard[] cards , ShopCardData[] data , UIShopCard.ShopCurrencyType type)
    {
		for(int i =0; i < cards.Length;i++)
        {
			cards[i].SetShopCard(type,data[i]);
		}
	}

	public void RefreshSupplyShop()
    {
		for(int i =0; i < SupplyCard.Length;i++)
        {
			SupplyCard[i].SetShopCard(UIShopCard.ShopCurrencyType.SUPPLY,SupplyData[i]);
		}
	}

	/// <summary>
	/// Supplies are granted straight from quantity; cost is only logged here and in the coin path.
	/// </summary>
	public void OnPurchaseButtonClick(UIShopCard.ShopCurrencyType typ,float cost,int quantity)
    {
		Debug.Log("Purchase Button of type "+typ+" for cost "+cost+" and quantity "+quantity);

		if(typ ==  UIShopCard.ShopCurrencyType.COIN)
        {
			ValidateCoinPurchase(cost,quantity);
		}
		if(typ ==UIShopCard.ShopCurrencyType.SUPPLY)
        {
			meGameController.UpdateCurrencyAndUI(0, 0, quantity, 0);
			ShowSucessMsg(quantity + " supplies");
		}
	}

	/// <summary>
	/// Adds quantity coins and raises onUpgradeDone; the analytics event records the coin balance
	/// after the addition.
	/// </summary>
	public void ValidateCoinPurchase(float cost,int quantity)
    {
		meGameController.UpdateCurrencyAndUI(quantity,0,0,0);
		ShowSucessMsg(quantity+" coins");
		Events.onUpgradeDone.Invoke ();
		meGameController.controller.pluginManager.analytics.setEarnedEvent(EventName.Coins_Earned, ""+quantity,""+meGameController.playerDaya._coins,"IAP" ,""+LevelConfigure.getInstance.currentLevel.levelNumber, ""+(int)meGameController.CurrentCusine);
	}

	void ShowSucessMsg(string CurrenyNQuantity)
    {
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource,UIRoot.root.uiAudio.uiRewardShow,false);
        UIRoot.root.popups.infopopup.ShowLayOverinfo("PURCHASE SUCCESSFUL", "Congratulations! You have successfully purchased " +CurrenyNQuantity);
    }

}
