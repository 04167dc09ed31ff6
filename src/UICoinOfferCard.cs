/*
 * Shows one discounted coin offer and grants its coins once the store reports a purchase.
 * SetOfferCard must run before a purchase completes, because the coin amount granted is the value
 * it stores. Purchases go through the in-app controller, which reports back through
 * onPurchaseSucess.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICoinOfferCard : MonoBehaviour {

    public GameObject root; 

    public Text txCostDiscounted;
    public Text txCostActual;

    public Text txHeading;
    public Text description;

    public Image imIcon;

    public products productID;

    private float ipurchaseCost;
    private int Coins;
    private int Supplies;

    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show()
    {
        root.SetActive(true);
    }
    public void Hide()
    {
        root.SetActive(false);
    }

    public void SetOfferCard(DiwaliOfferCoin data)
    {
        Coins = data.iPurchaseQuantity_Coins;

        // Without internet access, prices read "NA" instead of the stored values.
        if (meGameController.controller.pluginManager.checkInternetAvailability())
        {
           txCostActual.text = data.productPrice_Actual + "";
           txCostDiscounted.text = data.productPrice_Discounted + "";
        }
        else
        {
           txCostActual.text = "NA";
           txCostDiscounted.text = "NA";

         }
        imIcon.sprite = data.icon;
        // Example: a quantity of 500 shows "+ 500".
        description.text =   "+ "+data.iPurchaseQuantity_Coins;
    }

  

    public void OnPurchaseButtonPress()
    {

        if (meInAppController.instance != null)
        {
            // If no in-app controller exists, pressing the button does nothing.
            meInAppController.instance.BuyConsumable(productID);
        }
    }

    public void onPurchaseSucess(products product)

    {

        // The popup closes for any product reported, but coins are granted only for the three
        // recommended offers.
        UIRoot.root.coinOffer.CloseOnlyOfferPopup();

        if (product == products.recommended_coin_offer_1)
        {
            // Coins is the first currency argument. The other three stay at 0.
            meGameController.UpdateCurrencyAndUI(Coins, 0, 0, 0);
            ShowSucessMsg("Congratulations! You have sucessfully purchased " + Coins + " Coins");
        }
        if (product == products.recommended_coin_offer_2)
        {
            meGameController.UpdateCurrencyAndUI(Coins, 0, 0, 0);
            ShowSucessMsg("Congratulations! You have sucessfully purchased " + Coins + " Coins");
        }
        if (product == products.recommended_coin_offer_3)
        {
            meGameController.UpdateCurrencyAndUI(Coins, 0, 0, 0);
            ShowSucessMsg("Congratulations! You have sucessfully purchased " + Coins + " Coins");
        }
    }

    void ShowSucessMsg(string MessageToDisplay)
    {
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiRewardShow);
        // The Done button calls CloseOnlyOfferPopup on the coin offer object by name.
        UIRoot.root.popups.infopopup.ShowGeneralInfo("PURCHASE SUCCESSFUL", MessageToDisplay, "Done", UIRoot.root.coinOffer.gameObject, "CloseOnlyOfferPopup").Show();
    }

}
