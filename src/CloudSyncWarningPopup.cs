/*
 * Fills a popup that compares cloud-saved progress with local progress and lets the player keep
 * one. setCloudData fills the cloud panel from the PlayerData it is given, then fills the local
 * panel from meGameController.playerDaya. Each panel shows the name and level of the last
 * introduced cuisine, plus the coin count. Each button asks the plugin manager to load its side,
 * then hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class CloudSyncWarningPopup : UIBaseProperty {
	
	public CloudContainer cloudDataContainer;
	public CloudContainer localDataContainer;

	[System.Serializable]
	public class CloudContainer
	{
		public Text cuisineName;
		public Text cuisinLevel;
		public Text coinAmount;


	}
	public void setCloudData(PlayerData data)
	{
		int index = currentCuisineIndex (data);

		cloudDataContainer.cuisineName.text = getCuisinName(data.CuisinData[index].cusineType);
		cloudDataContainer.cuisinLevel.text = string.Empty + data.CuisinData[index].currentLevel;
		cloudDataContainer.coinAmount.text = " "+data._coins.ToString();


		setLocalData(meGameController.playerDaya);
	} 

	/// <summary>
	/// Returns the index of the last cuisine whose isCuisineIntroduced is true. For example, flags
	/// [true, false, true, false] give 2. If no cuisine is introduced, or the list is empty, it
	/// returns 0.
	/// </summary>
	int currentCuisineIndex(PlayerData data)
	{
		int counter = 0;

		for (int i = 0; i < data.CuisinData.Count; i++) 
		{
			if(data.CuisinData[i].isCuisineIntroduced == true)
			{
				counter = i;
			}
		}
		return counter;
	}

	/// <summary>
	/// Integer division by 12, raised to at least 1. Level 30 gives 2; level 5 gives 0, which
	/// becomes 1.
	/// </summary>
	public int getcloudDay(int levelNumber)
	{
		int day= levelNumber/12;

		return day <= 0 ? 1 : day;
	}

	void setLocalData(PlayerData data)
	{
		int index = currentCuisineIndex (data);
		localDataContainer.cuisineName.text = getCuisinName(data.CuisinData[index].cusineType);
		localDataContainer.cuisinLevel.text = string.Empty+ data.CuisinData[index].currentLevel;
		localDataContainer.coinAmount.text = " "+data._coins.ToString();

	}

	public void onCloudDataButton()
	{
		meGameController.controller.pluginManager.loadCloudDataToLocal();

		Hide ();
	}

	public void onLocaDataButton()
	{
		meGameController.controller.pluginManager.loadLocalData ();
		Hide ();
	}

	/// <summary>
	/// Any value not matched falls through to the last return, whose text has no leading space,
	/// unlike the others.
	/// </summary>
	string getCuisinName(EnumCusine cuisine)
	{
		if(cuisine== EnumCusine.Northen)
		{
			return " Northern Delight";
		}
		else if(cuisine==EnumCusine.Southern)
		{
			return " Southern Delight";
		}
		else if(cuisine == EnumCusine.Coastal)
		{
			return " Coastal Delight";
		}
		else if( cuisine == EnumCusine.IndoChiense)
		{
			return " IndoChiense Delight";
		}
		return "Northen Delight";
	}

	public void Show()
	{
		root.SetActive (true);
		UIRoot.root.PlayLocationAudio (UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn, false);
	}

	public void Hide()
	{
		root.SetActive (false);
				UIRoot.root.PlayLocationAudio (UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut, false);	
	}

}
