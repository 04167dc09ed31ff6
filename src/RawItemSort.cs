/*
 * Orders meRawItem values by the availableOnLevel of their first levelUpgrade entry, ascending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class RawItemSort : IComparer<meRawItem>
{
	public int Compare(meRawItem r1, meRawItem r2)
	{
		return r1.levelUpgrade[0].availableOnLevel.CompareTo(r2.levelUpgrade[0].availableOnLevel);
	}
}
