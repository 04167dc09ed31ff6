/*
 * Marks a held or served combo, with its add-on choice.
 */
using UnityEngine;

public class meComboFoodItem : MonoBehaviour
{
	public meComboItem comboItem;
	public bool hasAddOn;
	public int coastalAddonId;
}
