/*
 * Serializable data for dishes, raw ingredients and combos, plus texture lookups. Dish textures
 * load from Resources by the art name, with a suffix for the burnt or per-process state, while raw
 * textures come from the first upgrade entry. Non-serialized fields are filled at runtime.
 */
using System;
using UnityEngine;

[Serializable]
public class meItem
{
	public int itemId;
	public string itemName;
	public int rawItemId;
	public string rawItemName;
	public int[] processIds = new int[0];
	/// <summary>
	/// -1 means no dependent item; an item named here as another's dependent is never ordered on
	/// its own.
	/// </summary>
	public int dependentItemID = -1;
	public bool hasAddOn;
	public int unlocksInLevel;
	public string art;
	[NonSerialized] public Texture2D dependentTexture;
	/// <summary>
	/// Neither is read from serialized data; each must be assigned at runtime.
	/// </summary>
	[NonSerialized] public Upgrade[] levelUpgrade;

	public meItem() { }

	/// <summary>
	/// Copies only raw-item fields, so itemId, processIds and the rest keep their defaults.
	/// </summary>
	public meItem(meRawItem raw)
	{
		rawItemId = raw.rawItemId;
		rawItemName = raw.rawItemName;
		art = raw.art;
		levelUpgrade = raw.levelUpgrade;
	}

	public static Texture2D LoadArt(string name)
	{
		return Resources.Load<Texture2D>(name);
	}

	public Texture2D getRawItemTexture()
	{
		// Needs levelUpgrade to have at least one entry.
		return levelUpgrade[0].upgradeTexture;
	}

	public Texture2D getCookedTexture()
	{
		return LoadArt(art);
	}

	public Texture2D getDependentTexture2D()
	{
		return dependentTexture;
	}

	public Texture2D getTexture2D(meFoodItem.processState state)
	{
		// Example: art "fish" loads "fish_burn" for BURN, "fish" for COOKED and the first upgrade
		// texture for RAW.
		if (state == meFoodItem.processState.BURN)
			return LoadArt(art + "_burn");
		return state == meFoodItem.processState.COOKED ? getCookedTexture() : getRawItemTexture();
	}

	public Texture2D getTextureForThisProcess(int processID)
	{
		// Example: art "fish" and process 2 load "fish_2".
		return LoadArt(art + "_" + processID);
	}
}

[Serializable]
public class meRawItem
{
	public int rawItemId;
	public string rawItemName;
	public string art;
	public Upgrade[] levelUpgrade;
}

[Serializable]
public class meComboItem
{
	public int comboID;
	public string comboItemName;
	public int[] itemIds = new int[0];
	public bool hasAddOn;
	public int coastal_AddOn;
	public int unlocksInLevel;
	public string art;
	/// <summary>
	/// Filled at runtime; the combo checks in the customer generator read only the first two parts.
	/// </summary>
	[NonSerialized] public meItem[] combo;
	[NonSerialized] public Texture2D comboTexture;
	[NonSerialized] public Texture2D comboTextureWithAdOns;
}
