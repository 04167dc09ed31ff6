/*
 * Level-up popup that fills in its reward texts and switches reward icons on. SetInfo and Reward
 * return the popup so that calls can be chained, for example with Show.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using meUI;

[Serializable]
public class UILevelUP : UIProperty {

	public GameObject[] rewardObjects;

	public Text coinRewardText;
	public Text diamondRewardText;
	public Text cusineText;

	public Text headerText;

	
	public override void Show ()
	{
		base .Show ();
		root.GetComponent<Animator>().SetTrigger("In");
		UIRoot.root.popups.backPanel.SetActive(true);
		// Coins fly to the HUD from the first reward object, so rewardObjects needs at least one
		// entry.
		UIRoot.root.PlayCoinToHUD(rewardObjects[0].transform.position);
	}
	public void OnClose()
	{
		// Plays only the "Out" animation and hides the back panel, without calling base Hide.
		root.GetComponent<Animator>().SetTrigger("Out");
		UIRoot.root.popups.backPanel.SetActive(false);
	}

	public UILevelUP SetInfo(int coin, int diamond, string cusine)
	{

		meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiRewardShow);
		headerText.text = "YOU HAVE REACHED XP LEVEL " + 1;
		coinRewardText.text =""+ coin;
		diamondRewardText.text =""+ diamond;
		cusineText.text = cusine;
		return this;
	}

	public UILevelUP Reward(int total)
	{
		// Turns on the first total of three reward objects. Example: total 2 shows objects 0 and 1
		// and hides object 2. A total of 0 or less hides all three.
		for(int i=0;i<3;i++)
		{
			if(i<total)
				rewardObjects[i].SetActive(true);
			else
				rewardObjects[i].SetActive(false);
		}
		return this;
	}
}
