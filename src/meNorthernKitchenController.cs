/*
 * Extends the kitchen base class with two GameObject arrays, four slots each.
 */
using UnityEngine;

public class meNorthernKitchenController : meKitchenControllerBase {

	public GameObject[] tandoorStationSpcae = new GameObject[4];
	public GameObject[] choppingStoragePot = new GameObject[4];

}
