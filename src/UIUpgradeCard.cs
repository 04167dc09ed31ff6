/*
 * Drives one market upgrade card that can show an appliance, a food item or a decor piece. One of
 * the three SetCurrent...Info methods loads the card's data, level and price. A press then pays
 * with coins or a rewarded video, raises the saved level and plays the upgrade effects. About a
 * second later UpdateUpgradeOnSlot reloads the card from the cached data and the new level.
 * Enumtype, iCurrent, iCoinCost and the animation object carry state between these steps. Every
 * enabled card also recomputes its coin colour and watch-ad button whenever any upgrade finishes,
 * through Events.onUpgradeDone.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradeCard : MonoBehaviour
{
	/// <summary>
	/// Show and Hide toggle only this object, not the card's own gameObject.
	/// </summary>
	public GameObject root;
	public Text txName;
	public Text txDetail;
	public Text txCoinCost;
	public Text txUpgradeStatus;
	public Image imIconMain;
	public Image imIconNotify;

	/// <summary>
	/// Exactly one of these two is active, chosen by SetisUpgradedViaAd.
	/// </summary>
	public GameObject objVidAdBtn;
	public GameObject objCoinPurchase;

	/// <summary>
	/// CheckFullyUpgraded keeps these two in opposite states.
	/// </summary>
	public GameObject objFullUpgraded;
	public GameObject objNoFullUpgraded;

	public Button btButton;

	public RectTransform imageBG;
	public GameObject TutorialPoint;

	/// <summary>
	/// Animation object reparented under this card by SetAnimation; a card destroys a previously
	/// held one when it is handed a different one.
	/// </summary>
	public GameObject objAnimation;
	/// <summary>
	/// When true the next level costs a rewarded video instead of coins, and OnUpgradeButton routes
	/// to the ad.
	/// </summary>
	bool isUpgradedViaAd;

	/// <summary>
	/// Shown only when coins fall short but the shortfall fits within the ad coin limit and an ad
	/// is ready.
	/// </summary>
	public GameObject watchAdbutton;

	/// <summary>
	/// Set by SetRecommended; chooses the market bookkeeping call in ReportCardUpgrade and lets the
	/// card hide itself after upgrading.
	/// </summary>
	private bool isRecommendedTile;
	private bool isFullyUpgraded;

	private MarketCard dataAppliance;
	private meRawItem dataFood;
	private UIDecorUpgrades dataDecor;

	/// <summary>
	/// Selects which of the three data fields the save, effect and reload steps use.
	/// </summary>
	private UpgradeCardType Enumtype;

	private int iCoinCost;
	/// <summary>
	/// Level currently shown; iMax is the last index of the upgrades array.
	/// </summary>
	private int iCurrent;
	private int iMax;
	private int ID;

	private int iCapacity;

	/// <summary>
	/// Set by the ad popup when a video topped up coins for this card; sent to analytics as Yes or
	/// No on the next coin upgrade.
	/// </summary>
	bool isInsufficentCoinsAddedViaVideos;
	public bool IsInsufficentCoinsAddedViaVideos { get { return isInsufficentCoinsAddedViaVideos; } set { isInsufficentCoinsAddedViaVideos = value; } }

	/// <summary>
	/// Refreshes the coin colour on enable so it matches the balance at that moment.
	/// </summary>
	void OnEnable()
	{
		Events.onUpgradeDone += OnUpgradeDone;
        SetColorCoinText(iCoinCost);

	}

	/// <summary>
	/// Unsubscribing here stops disabled cards from receiving upgrade notifications.
	/// </summary>
	void OnDisable()
	{
		Events.onUpgradeDone -= OnUpgradeDone;

	}

	/// <summary>
	/// Runs on every enabled card whenever any card finishes an upgrade, re-checking affordability
	/// against the new balance; during the UI tutorial with max level played 2 it also logs a
	/// tutorial screen event.
	/// </summary>
	void OnUpgradeDone()
	{
		SetColorCoinText (iCoinCost);
        if(UIRoot.root.tutorial.isInUITutorial()&& meGameController.controller.iMaxLevelPlayed() == 2)
        {
            Debug.Log("Reporting analytics for market tutorial Tutorial_TandoorUpgrade_Select");
            meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Tutorial_TandoorUpgrade_Select);
        }
        
    }

	/// <summary>
	/// Sets both the payment mode and the ad top-up flag to the same value, shows the matching
	/// button and swaps the card background sprite.
	/// </summary>
	void SetisUpgradedViaAd(bool vlue)
	{
		
		isInsufficentCoinsAddedViaVideos = vlue;
		isUpgradedViaAd = vlue;

		objVidAdBtn.SetActive(vlue);
		objCoinPurchase.SetActive(!vlue);
		if(vlue)
		{
			GetComponent<Image>().sprite = UIRoot.root.market.videoAdsCard; 
		}
		else
		{
			GetComponent<Image>().sprite = UIRoot.root.market.PreminumCard; 
		}
	}

	public int GetID()
	{
		return ID;
	}

	public void SetCardType(UpgradeCardType type)
	{
		Enumtype = type;
	}

	bool GetisUpgradedViaAd()
	{
		return isUpgradedViaAd;
	}
	

    public void DestroyAnimationObject()
    {
        if (objAnimation != null)
        {
            DestroyObject(objAnimation);
        }
    }

	/// <summary>
	/// Drops the currently held animation object before loading, then returns false if the
	/// appliance is already at its last level.
	/// </summary>
	public bool SetCurrentAppliance(MarketCard card, int iCurrentLevel, GameObject objAnimation)
	{

        DestroyAnimationObject();
     
		return SetCurrentApplianceInfo(card, iCurrentLevel,  objAnimation); 
        
       
	}
    
    
    /// <summary>
    /// The max is upgrades.Length-1, so an array of 4 gives levels 0 to 3 and level 3 counts as
    /// fully upgraded. Otherwise details, price and payment mode come from entry iCurrent+1, the
    /// next level to buy.
    /// </summary>
    bool SetCurrentApplianceInfo(MarketCard card, int iCurrentLevel, GameObject objAnimation)
	{
		// Hidden here; CheckFullyUpgraded shows it again when the card is maxed.
		imageBG.gameObject.SetActive(false);
		Enumtype 		= UpgradeCardType.ApplianceUpgrade;
		dataAppliance 	= card;
		ID				= dataAppliance.id;

		SetName				(dataAppliance.stName);
		SetCurrentnMax		(iCurrentLevel, dataAppliance.upgrades.Length-1);
		SetMainIcon			(dataAppliance.spImage);

		// When maxed, the passed animation object is destroyed and no entry iCurrent+1 is read,
		// since that index would be past the array end.
		if (CheckFullyUpgraded())
		{
            DestroyObject(objAnimation);
            return false;
            
           
        }
		SetDetails			(dataAppliance.upgrades[iCurrent+1].CardType);
		SetAnimation		(objAnimation);
		// SetCurrentCapacity reads dataAppliance, so it is called only on this appliance path.
		SetCurrentCapacity	();
		SetisUpgradedViaAd 	(dataAppliance.upgrades[iCurrent+1].isVidAdUpgrade);

		// Video-paid levels skip SetCoins, so iCoinCost keeps its previous value.
		if (!isUpgradedViaAd)
		{
			SetCoins			(dataAppliance.upgrades[iCurrent+1].icost);
		}

		return true;
	}

	public bool SetCurrentFoodInfo(meRawItem rawitem, int iCurrentLevel, GameObject objAnimation)
	{
		imageBG.gameObject.SetActive(true);
		Enumtype 	= UpgradeCardType.FoodUpgrade;
		dataFood 	= rawitem;
		ID			= dataFood.rawItemId;

		SetName			(dataFood.rawItemName);
		SetCurrentnMax	(iCurrentLevel, dataFood.levelUpgrade.Length-1);

		// A stored level equal to the array length is one past the last index. The saved level is
		// decremented in the controller and the card reloaded one lower, keeping
		// levelUpgrade[iCurrentLevel] in range; length 5 and level 5 becomes 4, shown as 4/4 and
		// fully upgraded.
		if(dataFood.levelUpgrade.Length == iCurrentLevel)
		{
			meGameController.controller.GetItemUpgrade(dataFood.rawItemId).upgradeLevel--;
			SetCurrentnMax(--iCurrentLevel, dataFood.levelUpgrade.Length-1);
		}

		SetMainIcon	(dataFood.levelUpgrade[iCurrentLevel].upgradeTexture);

		// A different incoming animation object replaces the one held before, which is destroyed
		// so the card never keeps two.
		if (this.objAnimation != null && this.objAnimation != objAnimation)
		{
			DestroyObject(this.objAnimation);
		}

		if (CheckFullyUpgraded())
		{
			DestroyObject(objAnimation);
			return false;
		}

		// Food cards always show the more-coins detail.
		SetDetails	(Enum_Market_Card_Detail.MoreCoinsOnServe);
		SetAnimation(objAnimation);
		SetisUpgradedViaAd (dataFood.levelUpgrade[iCurrent+1].isUpgradableViaVid);
		if (!isUpgradedViaAd)
		{
			SetCoins	(dataFood.levelUpgrade[iCurrent+1].upgradeCost);
		}
		return true;
	}

	/// <summary>
	/// Unlike food there is no clamp here, so iCurrentLevel has to be a valid index of
	/// decor.upgrades.
	/// </summary>
	public bool SetCurrentDecorInfo(UIDecorUpgrades decor, int iCurrentLevel, GameObject objAnimation)
	{
		Enumtype		= UpgradeCardType.DecorUpgrade;
		dataDecor		= decor;
		ID				= (int)dataDecor.type;

		SetName				(dataDecor.DecorName);
		SetCurrentnMax		(iCurrentLevel, dataDecor.upgrades.Length-1);
		SetMainIcon			(dataDecor.upgrades[iCurrent].iconSprite);

		if (this.objAnimation != null && this.objAnimation != objAnimation)
		{
			DestroyObject(this.objAnimation);
		}

		if (CheckFullyUpgraded())
		{
			DestroyObject(objAnimation);
			return false;
		}
		// Shown only for non-maxed decor here; CheckFullyUpgraded shows it in the maxed case.
		imageBG.gameObject.SetActive(true);
		SetDetails			(Enum_Market_Card_Detail.IncreaseCustomerPatience);
		SetAnimation		(objAnimation);
		SetisUpgradedViaAd (dataDecor.upgrades[iCurrent+1].isUpgradableViaVid);
		if (!isUpgradedViaAd)
		{
			SetCoins			(dataDecor.upgrades[iCurrent+1].coinCost);
		}
		return true;
	}

	void SetName(string name)
	{
		txName.text = name;
	}

	void SetMainIcon(Sprite sp)
	{
		imIconMain.sprite = sp;
	}

	/// <summary>
	/// Wraps the texture in a new sprite covering only its lower-left 128 by 128 pixels, with a
	/// centred pivot.
	/// </summary>
	void SetMainIcon(Texture2D sp)
	{
		Sprite iconSp = Sprite.Create(sp,new Rect(0, 0, 128, 128),new Vector2(0.5f,0.5f));

		imIconMain.sprite = iconSp;
	}

	/// <summary>
	/// Writes the level as current/max, for example 2/5, caches both and marks the card fully
	/// upgraded only on exact equality.
	/// </summary>
	void SetCurrentnMax(int curent, int max)
	{
		txUpgradeStatus.text = curent + "/" + max;
		iCurrent = curent;
		iMax = max;
		
		isFullyUpgraded = curent == max;
	}

	/// <summary>
	/// A detail kind not listed leaves the previous text in place, while the notify icon is always
	/// fetched from the market for the given kind.
	/// </summary>
	void SetDetails(Enum_Market_Card_Detail detail)
	{
		if (detail == Enum_Market_Card_Detail.UnlockAdditionalStaion)
		{
			txDetail.text = "Unlock additional slot";
		}
		else if (detail == Enum_Market_Card_Detail.MoreCoinsOnServe)
		{
			txDetail.text = "More coins on serving";
		}
		else if (detail == Enum_Market_Card_Detail.SpeedUpCooking)
		{
			txDetail.text = "Increase process speed";
		}
		else if (detail == Enum_Market_Card_Detail.IncreaseCustomerPatience)
		{
			txDetail.text = "Increase all customers' patience";
		}
		else if (detail == Enum_Market_Card_Detail.BurnTime)
		{
			txDetail.text = "Delay food burning";
		}

		SetNotifyIcon(UIRoot.root.market.GetNotifySprite(detail));
	}

	void SetNotifyIcon(Sprite sp)
	{
		imIconNotify.sprite = sp;
	}

	/// <summary>
	/// Null is ignored, and an object already parented to this card is left as is without being
	/// recorded in objAnimation. Otherwise it is moved under this card and placed over imageBG.
	/// Scale is reset to 1 because SetParent keeps world scale by default.
	/// </summary>
	void SetAnimation(GameObject objAnim)
	{
		if (objAnim == null)
		{
			return;
		}

		if (objAnim.transform.parent == this.transform)
		{
			return;
		}

		objAnim.transform.SetParent(this.transform);
		objAnimation = objAnim;

		objAnimation.GetComponent<RectTransform>().localPosition = imageBG.localPosition;
		objAnimation.GetComponent<RectTransform>().sizeDelta = imageBG.sizeDelta;
		objAnimation.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}

	/// <summary>
	/// Capacity is the number of appliance levels from 0 through iCurrent whose type unlocks a
	/// station; unlock types at indices 1 and 3 with iCurrent 2 give 1. If the animation object has
	/// its own capacity component, the one on imageBG is destroyed and imageBG hidden so only one
	/// shows the count.
	/// </summary>
	public void SetCurrentCapacity()
	{
		if (objAnimation != null &&
			objAnimation.GetComponent<Market_UpgradeCapacity>() &&
			imageBG.GetComponent<Market_UpgradeCapacity>()
		)
		{
			Destroy(imageBG.GetComponent<Market_UpgradeCapacity>());
			imageBG.gameObject.SetActive(false);
		}

		iCapacity = 0;
		for (int i = 0; i < dataAppliance.upgrades.Length;i++)
		{
			if (i <= iCurrent && dataAppliance.upgrades[i].CardType == Enum_Market_Card_Detail.UnlockAdditionalStaion)
			{
				iCapacity += 1;
			}
		}

		if (objAnimation != null &&
			objAnimation.GetComponent<Market_UpgradeCapacity>()
			)
		{
			objAnimation.GetComponent<Market_UpgradeCapacity>().Capacity = iCapacity;
		}
	}

	/// <summary>
	/// The cached price is what hasEnoughCurrencyToUpgrade, Validate and the colour check compare
	/// against.
	/// </summary>
	void SetCoins(int value)
	{
		iCoinCost = value;
		txCoinCost.text = value.ToString();

		SetColorCoinText(value);
	}

	/// <summary>
	/// Enough coins gives white text and no ad button; a shortfall covered by the ad coin limit
	/// with an ad ready shows the ad button; anything else turns the price red. Cost 500, coins 400
	/// and limit 150 show the ad button.
	/// </summary>
	void SetColorCoinText(int value)
	{
		if (meGameController.playerDaya._coins >= value)
		{
			watchAdbutton.SetActive(false);
			txCoinCost.color = Color.white;
		} 
		else if (((meGameController.playerDaya._coins + UIRoot.root.popups.VidAdAi.iCoinLimit) >= value) && (meGameController.controller.pluginManager.videoAd.IsAdAvailable()))
		{
			watchAdbutton.SetActive(true);
			txCoinCost.color = Color.white;
		} else
		{
			watchAdbutton.SetActive (false);
			txCoinCost.color = Color.red;
		}
	}

	/// <summary>
	/// When maxed it also sets the panel text and reveals imageBG.
	/// </summary>
	bool CheckFullyUpgraded()
	{
		objFullUpgraded.SetActive(isFullyUpgraded);
		objNoFullUpgraded.SetActive(!isFullyUpgraded);

		if (objFullUpgraded.activeSelf)
		{
			objFullUpgraded.GetComponentInChildren<Text>().text = "Fully Upgraded!";
			imageBG.gameObject.SetActive(true);
		}

		return isFullyUpgraded;
	}

	public void SetRecommended()
	{
		isRecommendedTile = true;
	}

	/// <summary>
	/// The ad plugin calls VideoAdCallBack on this gameObject by name, so that method's name and
	/// signature are tied to this string.
	/// </summary>
	public void OnVideoAdButton()
	{
		meGameController.controller.pluginManager.videoAd.ShowRewardedAd(gameObject, "VideoAdCallBack",UIVideoRewardType.UPGRADE);
	}

	/// <summary>
	/// Only a finished ad grants the upgrade; the other listed statuses show an info popup and any
	/// other status does nothing.
	/// </summary>
	public void VideoAdCallBack(meVideoAdcontroller.videoAdStatus status)
	{

		if(status == meVideoAdcontroller.videoAdStatus.INTERNET_NOT_AVAILABEL)
		{
			UIRoot.root.popups.infopopup.ShowGeneralInfo("Network Connection Error!", "There is no internet connection available.", "OK", null, null).Show();
		}
		else if(status == meVideoAdcontroller.videoAdStatus.ADD_FAILED)
		{
			UIRoot.root.popups.infopopup.ShowGeneralInfo("Video Failed!", "Sorry! the video playback has failed, Please try again.", "OK", null, null).Show();
		}
		else if (status == meVideoAdcontroller.videoAdStatus.ADD_SKIPED)
		{
			UIRoot.root.popups.infopopup.ShowGeneralInfo("Video Skipped", "Please watch the full video to get reward.", "OK", null, null).Show();
		}
		else if(status == meVideoAdcontroller.videoAdStatus.ADD_NOT_AVAILABEL)
		{
			UIRoot.root.popups.infopopup.ShowGeneralInfo("No Ads Available!", "There are no ads available at this moment, please try again later", "OK", null, null).Show();
		}
		else if(status ==  meVideoAdcontroller.videoAdStatus.ADD_FINISHED)
		{
		   SucessVideoAdPlay ();
		}
	

	}
		


	/// <summary>
	/// Same order as the coin path but with no charge or item-upgrade analytics; iCurrent is
	/// advanced after saving so the effects read the new level's art.
	/// </summary>
	public void SucessVideoAdPlay()
	{
		meGameController.CuisineInfo.adsWatchedForUpgrades++;
		ReportCardUpgrade();
		UpdateUpgradeLevel ();
		iCurrent++;
		TriggerUpdateAfterEffect();
		RecommendedActions();
		meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiMarketItemUpgrade);
	}

	public void OnUpgradeButton()
	{
		// Video-paid levels never charge coins here; the press starts the ad instead.
		if (isUpgradedViaAd)
		{
			OnVideoAdButton();
			return;
		}

		if (hasEnoughCurrencyToUpgrade())
		{
			// Disabled at once so a second press cannot pay again before UpdateUpgradeOnSlot
			// re-enables it.
			objCoinPurchase.GetComponent<Button>().interactable = false;
			ReportCardUpgrade();
			UpdateUpgradeLevel();

			// Advanced after saving and before charging and effects, so analytics, flip images and
			// the later reload all use the new level.
			iCurrent++;

			Validate();
			TriggerUpdateAfterEffect();
			RecommendedActions();

			meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiMarketItemUpgrade);

			meGameController.controller.pluginManager.analytics.setItemUpgradeEvent(Enumtype.ToString(), isRecommendedTile == true ? "Yes" : "No",
				txName.text, iCurrent.ToString(),
				LevelConfigure.getInstance.currentLevel.levelNumber.ToString(), 
				""+(int)meGameController.CurrentCusine,
				isInsufficentCoinsAddedViaVideos == true? "Yes" : "No");
			
		} else
		{
			DisplayWarningMessage();
		}

	}

	/// <summary>
	/// Advances iCurrent and runs the effects and reload without saving a level or charging coins.
	/// </summary>
	public void UpdateDuplicateCard()
	{
		iCurrent++;
		TriggerUpdateAfterEffect();
		RecommendedActions();
	}

	bool hasEnoughCurrencyToUpgrade()
	{
		return (meGameController.playerDaya._coins >= iCoinCost);
	}

	/// <summary>
	/// Charges the cached price; analytics are sent only for a positive cost and report the balance
	/// after the charge.
	/// </summary>
	void Validate()
	{
		meGameController.UseCurrency(iCoinCost, 0, 0, 0);
		if(iCoinCost > 0)
		{
			meGameController.controller.pluginManager.analytics.setCoinsSpent(iCoinCost.ToString() , meGameController.playerDaya._coins.ToString(), "Upgrade_"+txName.text, ""+iCurrent,""+LevelConfigure.getInstance.currentLevel.levelNumber,""+(int)meGameController.CurrentCusine);

		}
	}

	/// <summary>
	/// Locks both buttons, moves the particle effect 3 units back on z from the card's capacity
	/// display, image or animation object, and starts it after 0.3 s. It then tells the market to
	/// wait and reloads the card after 1 s. Food and decor flip the capacity image to the art of
	/// the new iCurrent level.
	/// </summary>
	void TriggerUpdateAfterEffect()
	{
		objCoinPurchase.GetComponent<Button>().interactable = false;
		btButton.interactable 	= false;

		Market_UpgradeCapacity capacity = GetComponentInChildren<Market_UpgradeCapacity>();

		if (Enumtype == UpgradeCardType.FoodUpgrade)
		{
			if (capacity != null)
			{
				capacity.FlipImage(dataFood.levelUpgrade[iCurrent].upgradeTexture);

				UIRoot.root.market.upgradeEffect.transform.position = capacity.transform.position + new Vector3(0.0f,0.0f,-3.0f);
			}
			else
			{
				Image img = GetComponentInChildren<Image>();
				UIRoot.root.market.upgradeEffect.transform.position = img.transform.position + new Vector3(0.0f,0.0f,-3.0f);
			}

			Invoke("PlayEffectsDelay",0.3f);
		}
		else if (Enumtype == UpgradeCardType.DecorUpgrade)
		{
			if (capacity != null)
			{
				capacity.FlipImage(dataDecor.upgrades[iCurrent].iconSprite);
				UIRoot.root.market.upgradeEffect.transform.position = capacity.transform.position + new Vector3(0.0f,0.0f,-3.0f);
			}
			else
			{
				Image img = GetComponentInChildren<Image>();
				UIRoot.root.market.upgradeEffect.transform.position = img.transform.position + new Vector3(0.0f,0.0f,-3.0f);
			}

			Invoke("PlayEffectsDelay",0.3f);
		}
		else if (Enumtype == UpgradeCardType.ApplianceUpgrade)
		{
			UIRoot.root.market.upgradeEffect.transform.position = objAnimation.transform.position + new Vector3(0.0f,0.0f,-3.0f);
			Invoke("PlayEffectsDelay",0.3f);

			// An unlock-station level plays the capacity animation, any other level the plain
			// upgrade animation.
			if (dataAppliance.upgrades[iCurrent].CardType == Enum_Market_Card_Detail.UnlockAdditionalStaion && objAnimation != null && objAnimation.GetComponent<Market_UpgradeCapacity>())
			{
				objAnimation.GetComponent<Market_UpgradeCapacity>().UpgradeCapacityAnimation();
			}
			else
			{
				objAnimation.GetComponent<Market_UpgradeCapacity>().UpgradeAnimation();
			}
		}

		UIRoot.root.market.WaitTillUpgrade();
		Invoke("UpdateUpgradeOnSlot",1.0f);
	}

	/// <summary>
	/// The effect starts 0.3 s after the upgrade and is hidden 1.3 s later.
	/// </summary>
	void PlayEffectsDelay()
	{
		UIRoot.root.market.upgradeEffect.SetActive(true);
		UIRoot.root.market.upgradeEffect.GetComponent<ParticleSystem>().Play();
		Invoke("DisableUpgradeEffects",1.3f);
	}

	void DisableUpgradeEffects()
	{
		UIRoot.root.market.upgradeEffect.SetActive(false);
	}

	/// <summary>
	/// For the Coastal RedDipping appliance the next ID is raised too, keeping the two appliances
	/// at the same level.
	/// </summary>
	void UpdateUpgradeLevel()
	{
		if (Enumtype == UpgradeCardType.ApplianceUpgrade)
		{
			meGameController.controller.IncrementApplianceUpgrade (ID);
			if(meGameController.CurrentCusine == EnumCusine.Coastal && ID == (int)DataConst.enCoastalAppliance.RedDipping)
			{
				meGameController.controller.IncrementApplianceUpgrade (ID+1);
			}
		}
		else if (Enumtype == UpgradeCardType.FoodUpgrade)
		{
			meGameController.controller.IncrementFoodUpgrade(ID);
		}
		else if (Enumtype == UpgradeCardType.DecorUpgrade)
		{
			meGameController.controller.IncrementDecorUpgrade(ID);
		}
	}

	/// <summary>
	/// Reloads from the cached data and iCurrent, ignoring the load's return value. A recommended
	/// tile hides itself when its item is no longer recommended, also refreshing the recommend
	/// window, or when it is still recommended but now maxed.
	/// </summary>
	public void UpdateUpgradeOnSlot() 
	{
		if (Enumtype == UpgradeCardType.FoodUpgrade)
		{
			SetCurrentFoodInfo(dataFood, iCurrent, objAnimation);
		}
		else if (Enumtype == UpgradeCardType.DecorUpgrade)
		{
			SetCurrentDecorInfo(dataDecor, iCurrent, objAnimation);
		}
		else if (Enumtype == UpgradeCardType.ApplianceUpgrade)
		{
			SetCurrentApplianceInfo(dataAppliance, iCurrent, objAnimation);
		}

		if (isRecommendedTile)
		{
			if (UIRoot.root.market.isIDStillRecommended(ID, Enumtype))
			{
				if (isFullyUpgraded)
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				gameObject.SetActive(false);
				UIRoot.root.market.SetRecommendWindowStatus();
			}
		}

		objCoinPurchase.GetComponent<Button>().interactable = true;
		btButton.interactable 	= true;
		UIRoot.root.market.UpgradeDone();

		// Fired only while this card is still active, so a tile that just hid itself sends no
		// notification; the daily task counts in either case.
		if (gameObject != null && gameObject.activeSelf)
		{
			Events.onUpgradeDone();		
		}

		AssignTask.instance.checkDailyTask(DailyTaskName.upgradeDone,1);
		
	}

	/// <summary>
	/// Recommended tiles report the given ID with its type; other cards report only the ID.
	/// </summary>
	public void ReportCardUpgrade ()
	{
		if (isRecommendedTile)
		{
			UIRoot.root.market.UpdateGivenID (ID, Enumtype);
		}
		else
		{
			UIRoot.root.market.UpdateRecommendedID (ID);
		}
	}

	public void Show ()
	{
		root.SetActive (true);
	}

	public void Hide ()
	{
		root.SetActive (false);
	}

	/// <summary>
	/// Only for recommended tiles: locks every active recommended card and unlocks them after 1.6
	/// s, which is after the 1 s reload.
	/// </summary>
	public void RecommendedActions()
	{
		if (!isRecommendedTile) 
		{
			return;
		} 

		foreach (UIUpgradeCard item in UIRoot.root.market.RecommendedCards) 
		{
			if (item.gameObject.activeSelf) 
			{
				item.btButton.interactable 	= false;
			}
		}
		Invoke("RefreshRecommended", 1.6f);
	}

	public void RefreshRecommended()
	{
		foreach (UIUpgradeCard item in UIRoot.root.market.RecommendedCards) 
		{
			if (item.gameObject.activeSelf) 
			{
				item.btButton.interactable 	= true;
			}
		}
	}

	/// <summary>
	/// Fills the ad popup's shortfall fields. When coins are short it offers a watch-ad popup if
	/// isVideoAdOffer passes for the full price, else a shop popup. Cost 500 with 380 coins gives
	/// 120, which becomes the reward amount. referenceCard is set to this card, so the reward
	/// retries OnUpgradeButton.
	/// </summary>
	void DisplayWarningMessage()
	{
		int coins = CoinsNeeded();
		bool isCoinsNeeded = isCoinNeeded();
		UIRoot.root.popups.VidAdAi.isCoinsNeeded = isCoinsNeeded;
		UIRoot.root.popups.VidAdAi.coinsNeeded = coins;

		if(isCoinsNeeded)
		{
			UIRoot.root.popups.VidAdAi.diamondsNeeded = coins;
			if(UIRoot.root.popups.VidAdAi.isVideoAdOffer(UIVideoRewardType.COINS ,iCoinCost ))
			{
				UIRoot.root.popups.VidAdAi.currentType = UIVideoRewardType.COINS;
				UIRoot.root.popups.VidAdAi.iQuantity = coins;
				UIRoot.root.popups.VidAdAi.referenceCard = gameObject;
				UIRoot.root.popups.infopopup.ShowGeneralInfoForVideoAd("Insufficient!", "You're short of " + coins + " coins, Watch Ads to upgrade!", "WATCH AD", UIRoot.root.popups.VidAdAi.gameObject, "OnWatchNowButton",UIRoot.root.hud.gameObject,"OnCoinButton").Show();

			}
			else
			UIRoot.root.popups.infopopup.ShowGeneralInfo("Insufficient!", "you need " + coins + " more coins!", "GO TO SHOP", UIRoot.root.hud.gameObject, "OnCoinButton", null, null).Show();
		}
	}

	/// <summary>
	/// Negative when the player can already afford the upgrade.
	/// </summary>
	int CoinsNeeded()
	{
		return (iCoinCost -meGameController.playerDaya._coins) ;
	}

	bool isCoinNeeded()
	{
		return (CoinsNeeded() > 0);
	}
}
