/*
 * Gives the appliance group its slots from the kitchen controller's tandoor station spaces,
 * casting the controller to the northern kitchen type.
 */
using UnityEngine;

public class meTandoorStation : meApplianceGroup
{
	protected override GameObject[] Slots()
	{
		return ((meNorthernKitchenController)meSectionGeomatry.geomatry.kitchenController).tandoorStationSpcae;
	}
}
