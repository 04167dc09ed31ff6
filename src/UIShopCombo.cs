/*
 * A combo-offer popup built on UIBaseProperty. Show does nothing during the UI tutorial.
 * isDiwaliUpdate decides which of the first two combo cards is visible, and Show plays the
 * animator's "In" trigger. ComboShop fills the cards from combos and returns this for chaining.
 * OnClose plays "Out" and hides 0.5 s later.
 */
using UnityEngine;
using System;

public class UIShopCombo : UIBaseProperty {
	
	public ShopCombo[] combos;
	public UIComboCard[] comboCards;
	public bool isDiwaliUpdate = true;

	void Start() {

	}

	public override void Show()
	{
		if(UIRoot.root.tutorial.isInUITutorial())
			return;

		if(isDiwaliUpdate) {
			// comboCards needs at least two entries here.
			comboCards[0].gameObject.SetActive(false);
			comboCards[1].gameObject.SetActive(true);
		} else {
			comboCards[0].gameObject.SetActive(true);
			comboCards[1].gameObject.SetActive(false);
		}

		base.Show ();
		animatorRoot.GetComponent<Animator>().SetTrigger("In");
	}

	public override void ShowRoot()
	{
		base.ShowRoot ();
		animatorRoot.GetComponent<Animator>().SetTrigger("In");
	}

	public UIShopCombo ComboShop()
	{
		RefreshComboShop ();
		return this;
	}

	void RefreshComboShop()
	{
		// Pairs combos and cards by index, so comboCards must be at least as long as combos.
		for(int i = 0; i < combos.Length; i++) {
			comboCards[i].SetComboCard(combos[i]);
		}
	}

	public void ShowComboShop()
	{
		Show ();
	}

	public void OnClose () {

		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource,UIRoot.root.uiAudio.uiPopupOut,false);
		animatorRoot.GetComponent<Animator>().SetTrigger("Out");
		Invoke("Hide",0.5f);
	}
}

[Serializable]
public class ShopCombo {

	public products productID;
	public float iPurchaseCost;
	public string productPrice;
	public int iPurchaseQuantity_Supplies;
	public int iPurchaseQuantity_Coins;
	public Sprite icon;
}
