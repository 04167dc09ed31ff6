/*
 * Orders UIDecorUpgrades by their first upgrade's levelAvailableOn; either having no upgrades
 * makes the pair compare equal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class DecorSort : IComparer<UIDecorUpgrades>
{
	public int Compare(UIDecorUpgrades r1, UIDecorUpgrades r2)
	{
		if(r1.upgrades.Length>0 && r2.upgrades.Length>0)
			return r1.upgrades[0].levelAvailableOn.CompareTo(r2.upgrades[0].levelAvailableOn);
		else return 0;
	}
}
