/*
 * Gives the appliance group its slots from the kitchen controller's warming station spaces.
 */
using UnityEngine;

public class meWarmingStation : meApplianceGroup
{
	protected override GameObject[] Slots()
	{
		return meSectionGeomatry.geomatry.kitchenController.warmingStationSpace;
	}
}
