/*
 * Coin offer popup. CoinOffer binds the first three offers to the first three cards. ShowCoinOffer
 * keeps only the chosen card visible and records its index, and PurchaseOffer buys the store
 * product mapped to that index. Both close paths play the outro and hide after 0.5 s, and OnClose
 * also closes the market.
 */
using System;
using UnityEngine;

public class UIPopupCoinOffer : meUI.UIMonoProperty
{
    public DiwaliOfferCoin[] offers;

    public UICoinOfferCard[] coinOfferCards;


    /// <summary>
    /// Stays -1 until ShowCoinOffer runs.
    /// </summary>
    private int activeIndex=-1;

    void Start()
    {

    }

    void Update()
    {

    }


    public override void Show()
    {

        // During a UI tutorial the popup stays hidden, although ShowCoinOffer has already switched
        // cards and set activeIndex.
        if (UIRoot.root.tutorial.isInUITutorial())
        {
            return;
        }
        base.Show();
        root.GetComponent<Animator>().SetTrigger("In");
    }

    public UIPopupCoinOffer CoinOffer()
    {
        RefresCoinOffers();
        return this;
    }


    void RefresCoinOffers()
    {
        // Needs at least three entries in both offers and coinOfferCards.
        for (int i = 0; i < 3; i++)
        {
            coinOfferCards[i].SetOfferCard(offers[i]);
        }
    }

    public void ShowCoinOffer(int OfferIndex)
    {
        activeIndex = OfferIndex;

        for (int i = 0; i < 3; i++)
        {
            if (OfferIndex == i)
            {
                coinOfferCards[i].gameObject.SetActive(true);


            }
            else
            {
                coinOfferCards[i].gameObject.SetActive(false);

            }
        }

        Show();
    }

    public void OnClose()
    {
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut, false);
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.5f);

        // close market popup 
        UIRoot.root.market.OnClose();
    }

    public void PurchaseOffer()
    {
        // Indexes 0-2 map to the three recommended coin offer products; the initial -1 or any
        // other index buys nothing.
        if(activeIndex == 0)
        { 
            meInAppController.instance.BuyConsumable(products.recommended_coin_offer_1);
        }
        if (activeIndex == 1)
        {
            meInAppController.instance.BuyConsumable(products.recommended_coin_offer_2);
        }
        if(activeIndex == 2)
        {
            meInAppController.instance.BuyConsumable(products.recommended_coin_offer_3);
        }
    }

    public void CloseOnlyOfferPopup()
    {
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut, false);


        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.5f);
    }

}

[Serializable]
public class DiwaliOfferCoin
{
    public products productID;
    public float iPurchaseCost;
    public string productPrice_Discounted;
    public string productPrice_Actual;
    public int iPurchaseQuantity_Coins;
    public Sprite icon;
}
