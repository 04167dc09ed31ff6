using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class meInAppController : MonoBehaviour, IStoreListener
{
	public static string kProductIDConsumable_goldcoins_1 =   "goldcoins_1";
	public static string kProductIDConsumable_goldcoins_2 =   "goldcoins_2";
	public static string kProductIDConsumable_goldcoins_3 =   "goldcoins_4";
	public static string kProductIDConsumable_goldcoins_4 =   "goldcoins_5";
	public static string kProductIDConsumable_supplies_1 =    "supplies_1";
	public static string kProductIDConsumable_supplies_2 =    "supplies_2";
	public static string kProductIDNonConsumable_upgrade_supplyBasket = "supplies_max100";
	public static string kProductIDNonConsumable_unlimited_supplies = "supplies_unlimited";
	public static string kProductIDConsumable_combo_1 	 = "starter_pack_1";
	public static string kProductIDConsumable_combo_2 	 = "diwali_offer_1";
	public static string kProductIDConsumable_recommended_coin_offer_1 	 = "recommended_coin_offer_1";
	public static string kProductIDConsumable_recommended_coin_offer_2 	 = "recommended_coin_offer_2";
	public static string kProductIDConsumable_recommended_coin_offer_3	 = "recommended_coin_offer_3";
	public static string kProductIDNonConsumable = "nonconsumable";
	public static string kProductIDSubscription = "subscription";
	private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";
	private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original";


	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
	public static meInAppController instance = null;

	// Use this for initialization
	void Start()
	{
		instance = this;
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}
	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Add a product to sell / restore by way of its identifier.
		builder.AddProduct(kProductIDConsumable_goldcoins_1, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_goldcoins_2, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_goldcoins_3, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_goldcoins_4, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_supplies_1, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_supplies_2, ProductType.Consumable);
		builder.AddProduct(kProductIDNonConsumable_upgrade_supplyBasket, ProductType.NonConsumable);
		builder.AddProduct(kProductIDNonConsumable_unlimited_supplies, ProductType.NonConsumable);
		builder.AddProduct(kProductIDConsumable_combo_1, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_combo_2, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_recommended_coin_offer_1, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_recommended_coin_offer_2, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumable_recommended_coin_offer_3, ProductType.Consumable);

			// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
			// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
			UnityPurchasing.Initialize (this, builder);
	}


	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	public void BuyConsumable(products product)
	{
		// Buy the consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		string pId = kProductIDConsumable_goldcoins_1;
		switch(product)
		{
		case products.goldcoins_1:
			pId = kProductIDConsumable_goldcoins_1;
			break;
		case products.goldcoins_2:
			pId = kProductIDConsumable_goldcoins_2;
			break;
		case products.goldcoins_3:
			pId = kProductIDConsumable_goldcoins_3;
			break;
		case products.goldcoins_4:
			pId = kProductIDConsumable_goldcoins_4;
			break;
		case products.supplies_1:
			pId = kProductIDConsumable_supplies_1;
			break;
		case products.supplies_2:
			pId = kProductIDConsumable_supplies_2;
			break;
		case products.supplies_basket_upgrade:
			pId = kProductIDNonConsumable_upgrade_supplyBasket;
			break;
		case products.supplies_unlimited:
			pId = kProductIDNonConsumable_unlimited_supplies;
			break;
		case products.combo_1:
			pId = kProductIDConsumable_combo_1;
			break;
		case products.combo_Diwali_Starter:
			pId = kProductIDConsumable_combo_2;
			break;
		case products.recommended_coin_offer_1:
			pId = kProductIDConsumable_recommended_coin_offer_1;
			break;
		case products.recommended_coin_offer_2:
			pId = kProductIDConsumable_recommended_coin_offer_2;
			break;
		case products.recommended_coin_offer_3:
			pId = kProductIDConsumable_recommended_coin_offer_3;
			break;
		}
		BuyProductID(pId);
	}

	public void BuyNonConsumable()
	{
		// Buy the non-consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable);
	}


	public void BuySubscription()
	{
		// Buy the subscription product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDSubscription);
	}


	private void BuyProductID(string productId)
	{
		Debug.Log("Iap bye process "+productId);
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			Debug.Log("Product Available :: "+(product != null && product.availableToPurchase));

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
			}
		}
		// Otherwise ...
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting for initialization or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Previously purchased products
			// are delivered through ProcessPurchase.
			apple.RestoreTransactions((result) => {
			});
		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
		}
	}


	//  
	// --- IStoreListener
	//
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		getListOfProduct();
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
	}


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A consumable product has been purchased by this user.
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_goldcoins_1, StringComparison.Ordinal))
		{
			UIRoot.root.shop.coinCards[0].onPurchaseSucess(products.goldcoins_1);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_goldcoins_2, StringComparison.Ordinal))
		{
			UIRoot.root.shop.coinCards[1].onPurchaseSucess(products.goldcoins_2);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_goldcoins_3, StringComparison.Ordinal))
		{
			UIRoot.root.shop.coinCards[2].onPurchaseSucess(products.goldcoins_3);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_goldcoins_4, StringComparison.Ordinal))
		{
			UIRoot.root.shop.coinCards[3].onPurchaseSucess(products.goldcoins_4);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_supplies_1, StringComparison.Ordinal))
		{
			UIRoot.root.shop.SupplyCard[0].onPurchaseSucess(products.supplies_1);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_supplies_2, StringComparison.Ordinal))
		{
			UIRoot.root.shop.SupplyCard[1].onPurchaseSucess(products.supplies_2);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		// Or ... a non-consumable product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable_unlimited_supplies, StringComparison.Ordinal))
		{
			UIRoot.root.shop.SupplyCard[2].onPurchaseSucess(products.supplies_unlimited);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_combo_1, StringComparison.Ordinal))
		{
			UIRoot.root.comboShop.comboCards[0].onPurchaseSucess(products.combo_1);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_combo_2, StringComparison.Ordinal))
		{
			UIRoot.root.comboShop.comboCards[1].onPurchaseSucess(products.combo_Diwali_Starter);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_recommended_coin_offer_1, StringComparison.Ordinal))
		{
			UIRoot.root.coinOffer.coinOfferCards[0].onPurchaseSucess(products.recommended_coin_offer_1);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_recommended_coin_offer_2, StringComparison.Ordinal))
		{
			UIRoot.root.coinOffer.coinOfferCards[1].onPurchaseSucess(products.recommended_coin_offer_2);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_recommended_coin_offer_3, StringComparison.Ordinal))
		{
			UIRoot.root.coinOffer.coinOfferCards[2].onPurchaseSucess(products.recommended_coin_offer_3);
			meGameController.controller.pluginManager.analytics.onPurchaseSucess(args.purchasedProduct.definition.id,""+(int)meGameController.CurrentCusine,""+LevelConfigure.getInstance.currentLevel.levelNumber);

		}
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("iap :: OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
	
	public void getListOfProduct()
	{
		foreach (var product in m_StoreController.products.all) {
			var price =(float) product.metadata.localizedPrice;
			var priceString = product.metadata.localizedPriceString;
			Debug.Log("Product : " + product.definition.id + " prize " + price+" prizeString "+priceString);
			if(product.definition.id.Contains("goldcoins_1"))
			{
				UIRoot.root.shop.coinData[0].iPurchaseCost = price;
				UIRoot.root.shop.coinData[0].productPrice = priceString;
				UIRoot.root.shop.coinData[0].productID    = products.goldcoins_1;
			}
			if(product.definition.id.Contains("goldcoins_2"))
			{
				UIRoot.root.shop.coinData[1].iPurchaseCost = price;
				UIRoot.root.shop.coinData[1].productPrice = priceString;
				UIRoot.root.shop.coinData[1].productID    = products.goldcoins_2;
			}
			if(product.definition.id.Contains("goldcoins_4"))
			{
				UIRoot.root.shop.coinData[2].iPurchaseCost = price;
				UIRoot.root.shop.coinData[2].productPrice = priceString;
				UIRoot.root.shop.coinData[2].productID    = products.goldcoins_3;
			}
			if(product.definition.id.Contains("goldcoins_5"))
			{
				UIRoot.root.shop.coinData[3].iPurchaseCost = price;
				UIRoot.root.shop.coinData[3].productPrice = priceString;
				UIRoot.root.shop.coinData[3].productID    = products.goldcoins_4;
			}
			
			if(product.definition.id.Contains("supplies_1"))
			{
				UIRoot.root.shop.SupplyData[0].iPurchaseCost = price;
				UIRoot.root.shop.SupplyData[0].productPrice = priceString;
			}
			if(product.definition.id.Contains("supplies_2"))
			{
				UIRoot.root.shop.SupplyData[1].iPurchaseCost = price;
				UIRoot.root.shop.SupplyData[1].productPrice = priceString;
			}
			if(product.definition.id.Contains("supplies_unlimited"))
			{
				UIRoot.root.shop.SupplyData[2].iPurchaseCost = price;
				UIRoot.root.shop.SupplyData[2].productPrice = priceString;
			}
			var id = product.definition.id;
			if(id.Contains("Special")||id.Contains("Starter"))
			{
				UIRoot.root.comboShop.combos[0].iPurchaseCost = price;
				UIRoot.root.comboShop.combos[0].productPrice = priceString;
				UIRoot.root.comboShop.ComboShop();

			}
			if(id.Contains("diwali_offer_1"))
			{
				UIRoot.root.comboShop.combos[1].iPurchaseCost = price;
				UIRoot.root.comboShop.combos[1].productPrice = priceString;
				UIRoot.root.comboShop.ComboShop();
				
			}
			var offerProductID = -1;
			if(id.Contains("recommended_coin_offer_1"))
			{
				offerProductID = 0;
			}
			if(id.Contains("recommended_coin_offer_2"))
			{
				offerProductID = 1;
			}
			if(id.Contains("recommended_coin_offer_3"))
			{
				offerProductID = 2;
			}
			if(offerProductID!=-1)
			{
				UIRoot.root.coinOffer.offers[offerProductID].iPurchaseCost = price;
				UIRoot.root.coinOffer.offers[offerProductID].productPrice_Discounted = priceString;
				UIRoot.root.coinOffer.offers[offerProductID].productPrice_Actual = UIRoot.root.shop.coinData[offerProductID].productPrice;
				UIRoot.root.coinOffer.offers[offerProductID].icon = UIRoot.root.shop.coinData[offerProductID].icon;
			}
		}
	}
}
