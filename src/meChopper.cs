/*
 * A container processor whose pots are the Northern kitchen's chopping pots. It hands the work to
 * the chopper character, in the mixing state when chopperMixing is set, and finishes on
 * onChoppingDone. The last chopped raw item's name is kept in static RawName.
 */
using UnityEngine;

public class meChopper : meContainerProcessor
{
	public static string RawName;

	public override void OnEnable()
	{
		base.OnEnable();
		meChopperCharacter.onChoppingDone += FinishWork;
	}

	public override void OnDisable()
	{
		base.OnDisable();
		meChopperCharacter.onChoppingDone -= FinishWork;
	}

	protected override GameObject[] Pots()
	{
		return ((meNorthernKitchenController)meSectionGeomatry.geomatry.kitchenController).choppingStoragePot;
	}

	protected override void SetRawName(string name)
	{
		RawName = name;
	}

	protected override void StartWork(float time)
	{
		StartChopper(time, chopperMixing ? meChopperCharacter.ChopperState.CHOPPING_MIXING : meChopperCharacter.ChopperState.CHOPPING);
	}
}
