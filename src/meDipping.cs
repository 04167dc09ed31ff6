/*
 * A container processor whose pots are the Coastal kitchen's dipping storage pots; the cast
 * requires a Coastal kitchen controller.
 */
using UnityEngine;

public class meDipping : meContainerProcessor
{
	protected override GameObject[] Pots()
	{
		return ((meCoastalKitchenController)meSectionGeomatry.geomatry.kitchenController).dippingStoragePot;
	}
}
