/*
 * Shows a combo pack's price and, once a purchase is reported, grants its coins and supplies and
 * records it on the player data. SetComboCard must run first, because it stores the quantities
 * that are granted.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComboCard : MonoBehaviour {

    public GameObject root; 

    public Text txCost;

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

    public void SetComboCard(ShopCombo data)
    {
        Coins = data.iPurchaseQuantity_Coins;
        Supplies = data.iPurchaseQuantity_Supplies;
        txCost.text = data.productPrice;
    }

  

    public void OnPurchaseButtonPress()
    {

        if (meInAppController.instance != null)
        {
            meInAppController.instance.BuyConsumable(productID);
        }
    }

    public void onPurchaseSucess(products product)

    {

        // Each pack also sets the remove-ads flag and its own purchased flag, then closes the
        // combo shop before the message appears.
        if (product == products.combo_1)
        {
            meGameController.playerDaya.isRemoveAdsPurchased = true;
            // Coins go in the first currency argument and supplies in the third.
            meGameController.UpdateCurrencyAndUI(Coins, 0, Supplies, 0);
            meGameController.playerDaya.isCombo1Purchased = true;
            UIRoot.root.comboShop.OnClose();
            ShowSucessMsg("Congratulations! You have sucessfully purchased the masala express starter pack");
        }

        if (product == products.combo_Diwali_Starter)
        {
            meGameController.playerDaya.isRemoveAdsPurchased = true;
            meGameController.UpdateCurrencyAndUI(Coins, 0, Supplies, 0);
            meGameController.playerDaya.isDiwaliComboPurchased = true;
            UIRoot.root.comboShop.OnClose();
            ShowSucessMsg("Congratulations! You have sucessfully purchased the masala express diwali pack");
        }
        
    }

    void ShowSucessMsg(string MessageToDisplay)
    {
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiRewardShow);
        // Uses the overlay info popup, which, unlike the coin offer card, takes no close callback.
        UIRoot.root.popups.infopopup.ShowLayOverinfo("PURCHASE SUCCESSFUL", MessageToDisplay);
    }

}
