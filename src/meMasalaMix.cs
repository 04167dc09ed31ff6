/*
 * A container processor working on the spice storage pots. Its work is done by the chopper
 * character mixing, and it finishes when the chopper's mixing-done event arrives. The last raw
 * name it is given is stored in a static field.
 */
using UnityEngine;

public class meMasalaMix : meContainerProcessor
{
	public static string RawName;

	public override void OnEnable()
	{
		base.OnEnable();
		meChopperCharacter.onMasalaMixingDone += OnMixingDone;
	}

	public override void OnDisable()
	{
		base.OnDisable();
		meChopperCharacter.onMasalaMixingDone -= OnMixingDone;
	}

	protected override GameObject[] Pots()
	{
		return meSectionGeomatry.geomatry.kitchenController.spicesStoragePot;
	}

	protected override void SetRawName(string name)
	{
		RawName = name;
	}

	protected override void StartWork(float time)
	{
		// The flag is set only when the chopper accepted the job; OnMixingDone clears it and
		// finishes the work.
		if (StartChopper(time, meChopperCharacter.ChopperState.MIXING))
			chopperMixing = true;
	}

	void OnMixingDone()
	{
		chopperMixing = false;
		FinishWork();
	}
}
