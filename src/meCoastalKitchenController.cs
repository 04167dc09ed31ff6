/*
 * The Coastal kitchen's scene slots, set in the inspector: raw spaces, soup objects and dipping
 * pots.
 */
using UnityEngine;

public class meCoastalKitchenController : meKitchenControllerBase
{
	public GameObject[] specialRawItemSpace = new GameObject[2];
	public GameObject[] soupObjectReference = new GameObject[2];
	public GameObject[] dippingStoragePot = new GameObject[4];

	public void SetUpgradedKitchen_()
	{
	}
}
