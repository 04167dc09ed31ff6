/*
 * Serializable upgrade data: a station's values, and one level of a raw item's upgrade track.
 */
using System;
using UnityEngine;

[Serializable]
public class Upgrades
{
	public int processTime;
	public int burningTime;
	public int capacity;
	public int coinGeneration;
}

[Serializable]
public class Upgrade
{
	/// <summary>
	/// Not serialized; LevelConfigure.LinkItems loads it from art.
	/// </summary>
	[NonSerialized] public Texture2D upgradeTexture;
	public int availableOnLevel;
	public int upgradeCost;
	public bool isUpgradableViaVid;
	public int coinsPerPotion;
}
