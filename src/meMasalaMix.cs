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
		meChopperCharacter chopper = meChopperCharacter.getChopper;
		if (chopper == null)
		{
			base.StartWork(time);
			return;
		}
		chopper.SetTime(time, time);
		chopperMixing = true;
		chopper.StartAction(meChopperCharacter.ChopperState.MIXING);
	}

	void OnMixingDone()
	{
		chopperMixing = false;
		FinishWork();
	}
}
