/*
 * Serializable wrappers that each hold one list of dishes, raw items or combos, so a whole list
 * serializes as one object.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class meFoodItemList
{
	public List<meItem> foodItems = new List<meItem>();
}

[Serializable]
public class meRawItemList
{
	public List<meRawItem> rawItems = new List<meRawItem>();
}

[Serializable]
public class meComboItemList
{
	public List<meComboItem> comboItems = new List<meComboItem>();
}
