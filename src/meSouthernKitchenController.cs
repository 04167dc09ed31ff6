/*
 * Extends the kitchen base class with one GameObject array, left unsized here.
 */
using UnityEngine;

public class meSouthernKitchenController : meKitchenControllerBase {

	public GameObject[] tawaStoragePot;
}
