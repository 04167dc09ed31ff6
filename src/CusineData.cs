/*
 * Bundles the food, raw item and combo item lists of one cuisine into one inspector-serializable
 * value.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System;
using Analytics;

[Serializable]
public struct CusineData
{
    public meFoodItemList foodListObject;
    public meRawItemList rawItemList;
    public meComboItemList comboItemList;
}
