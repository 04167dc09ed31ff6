/*
 * A product card in the shop that shows a product's price, description and icon and starts its
 * purchase through meInAppController. SetShopCard fills the card from UIShop.ShopCardData and
 * keeps the cost, quantity, currency type and product ID. onPurchaseSucess later reads those kept
 * values, so it must be called on the card that was set up for that product. Basket-upgrade and
 * unlimited-supplies purchases set player flags here and show a toast or popup. Other products
 * hand their cost and quantity back to UIRoot.root.shop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIShopCard : MonoBehaviour {

	public enum ShopCurrencyType {
		SUPPLY,
		DIAMOND,
		COIN
	};

	public GameObject root;
	public Text txCost;
	public Text txPurchasePoints;
	public Image imIcon;
	public ShopCurrencyType type;

	/// <summary>
	/// Kept from SetShopCard and passed to the shop after a successful purchase of a quantity
	/// product.
	/// </summary>
	private float ipurchaseCost;
	private int ipurchaseQunatity;
	private Sprite spIcon;
	public string productPrice;
	public products productID;

	public void Show()
	{
		root.SetActive (true);
	}
	public void Hide()
	{		
		root.SetActive (false);
	}

	//set variables
	public void SetShopCard(ShopCurrencyType typ,UIShop.ShopCardData data)
	{
		// A non-SUPPLY card whose cost and quantity are both 0 counts as empty and is hidden. A
		// SUPPLY card is still shown with zeros.
		if((typ!=ShopCurrencyType.SUPPLY) && (data.iPurchaseCost==0) && (data.iPurchaseQuantity==0))
		{
			root.SetActive (false);
			return;
		}
		// Once the basket upgrade is owned, its card's parent is hidden instead of this root. The
		// GridLayoutGroup two levels up then gets spacing (50, 0).
		if((data.productID==products.supplies_basket_upgrade) && meGameController.playerDaya.isBaskedUpgradePurchased==true)
		{
			root.transform.parent.parent.GetComponent<GridLayoutGroup>().spacing=new Vector2(50,0);
			root.transform.parent.gameObject.SetActive(false);
			return;
		}

		ipurchaseCost = data.iPurchaseCost;
		ipurchaseQunatity = data.iPurchaseQuantity;
		productPrice = data.productPrice;
		productID = data.productID;
		type=typ;
		spIcon = data.icon;
		// The data fields must be assigned before SetPrice, because it reads productPrice and
		// spIcon.
		SetPrice ();
		txPurchasePoints.text = data.productDescription;
	}

	public void SetShopCard(UIShop.ShopCardData data)
	{
	}

	void SetPrice()
	{
		// The store price is shown only while the plugin reports internet. Otherwise the text
		// reads "NA".
		if (meGameController.controller.pluginManager.checkInternetAvailability ()) {
			txCost.text = string.Empty+productPrice;
		} else {
			txCost.text = "NA";
		}
		// A null icon in the data leaves whatever sprite the Image already has.
		if (spIcon != null) {
			imIcon.sprite = spIcon;
		}
	}

	public void OnPurchaseButtonPress()
	{
		// Does nothing if no meInAppController instance exists.
		if (meInAppController.instance != null) {
			meInAppController.instance.BuyConsumable (productID);
		}
	}

	public void onPurchaseSucess(products product)
	{
		if (product == products.supplies_basket_upgrade) {
			PurchaseSucess_UpgradeBasket ();
		} else if (product == products.supplies_unlimited) {
			meGameController.playerDaya.isUnlimitedLifePurchased = true;
			meGameController.playerDaya.isRemoveAdsPurchased = true;
			meGameController.UpdateCurrencyAndUI (0, 0, 0, 0);

			// While in a tutorial, while in game, or before the story has been played, only a
			// toast is shown instead of the success popup.
			if (meGameController.controller.isInGameTutorial () || meGameController.controller.isGameStateInGame () 
				|| UIRoot.root.tutorial.isInUITutorial () || meGameController.playerDaya.isStoryPlayed==false) {
				meGameController.controller.pluginManager.showTost ("All your purchases have been restored");
			} else {
				ShowSucessMsg ("Congratulations! You have unlimited supplies","OnClose");
			}
		} else if (ipurchaseQunatity>0) {
			meGameController.playerDaya.isRemoveAdsPurchased = true;
			UIRoot.root.shop.OnPurchaseButtonClick (type, ipurchaseCost, ipurchaseQunatity);
		}

	}
	/// <summary>
	/// Raises the supply maximum to MaxSupplyCapping, marks the upgrade (and ad removal) as bought,
	/// then calls FillBasket with 100.
	/// </summary>
	void PurchaseSucess_UpgradeBasket()
	{
		meGameController.playerDaya.supplyMaxAmount = meGameController.controller.MaxSupplyCapping;
		meGameController.playerDaya.isBaskedUpgradePurchased = true;
		meGameController.playerDaya.isRemoveAdsPurchased = true;
		meGameController.FillBasket (100);

		if (meGameController.controller.isInGameTutorial () || meGameController.controller.isGameStateInGame () 
			|| UIRoot.root.tutorial.isInUITutorial () || meGameController.playerDaya.isStoryPlayed==false) {
			meGameController.controller.pluginManager.showTost ("All your purchases have been restored");
		} else {
			// The popup is given this card and the name ScaleAndMoveSupplyBasket, unlike
			// ShowSucessMsg, which targets the shop.
			ShowSucessMsg_ ("Congratulations! You have successfully upgraded your supply basket ","ScaleAndMoveSupplyBasket");
		}
	}
	/// <summary>
	/// The icon is reparented to the shop root so it can move independently of the card. Each
	/// coroutine waits 0.5 s and then runs for 0.25 s, ending around 0.75 s, so HideImage at 0.8 s
	/// runs after both.
	/// </summary>
	void ScaleAndMoveSupplyBasket()
	{
		imIcon.transform.parent = UIRoot.root.shop.root.transform;
		StartCoroutine (ScaleOverTime (0.25f));
		StartCoroutine (MoveOverTime (0.25f));
		Invoke ("HideImage", 0.8f);
	}

	/// <summary>
	/// The fraction is currentTime/time, for example 0.1/0.25 = 0.4 of the way to scale (0.3, 0.3,
	/// 1). The do-while sets the scale at least once, and Lerp clamps the fraction to at most 1.
	/// </summary>
	IEnumerator ScaleOverTime(float time)
	{
		yield return new WaitForSeconds (0.5f);
		Vector3 originalScale = imIcon.transform.localScale;
		Vector3 destinationScale = new Vector3(0.3f,0.3f,1f);

		float currentTime = 0.0f;

		do
		{
			imIcon.transform.localScale = Vector3.Lerp(originalScale, destinationScale, currentTime/time);
			currentTime += Time.deltaTime;
			yield return null;
		} while(currentTime <= time);
	}

	IEnumerator MoveOverTime(float time)
	{
		yield return new WaitForSeconds (0.5f);
		Vector3 originalPosition = imIcon.transform.position;
		// The target position is read once after the delay, so a HUD icon that moves during the
		// 0.25 s is not followed.
		Vector3 destinationposition = UIRoot.root.hud.worldHud.upgradedSupplyIcon.transform.position;

		float currentTime = 0.0f;

		do
		{
			imIcon.transform.position = Vector3.Lerp(originalPosition, destinationposition, currentTime/time);
			currentTime += Time.deltaTime;
			yield return null;
		} while(currentTime <= time);
	}
	void HideImage()
	{
		imIcon.gameObject.SetActive (false);
		UIRoot.root.shop.OnUpgradeBasketPurchased ();
	}

	/// <summary>
	/// Targets the shop object with the callback name, while ShowSucessMsg_ targets this card.
	/// </summary>
	void ShowSucessMsg(string MessageToDisplay,string method)
	{
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource,UIRoot.root.uiAudio.uiRewardShow,false);
		UIRoot.root.popups.infopopup.ShowGeneralInfo("PURCHASE SUCCESSFUL",MessageToDisplay,"Done",UIRoot.root.shop.gameObject,method)
		.Show();
	}
	void ShowSucessMsg_(string MessageToDisplay,string method)
	{
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource,UIRoot.root.uiAudio.uiRewardShow,false);
		UIRoot.root.popups.infopopup.ShowGeneralInfo("PURCHASE SUCCESSFUL",MessageToDisplay,"Done",gameObject,method)
			.Show();
	}
}
