/*
 * Drives a chopper animator through its integer "ChopperAction" parameter (0 none, 1 chopping, 2
 * mixing, 3 chopping and mixing) and times each action with Invoke. Mixing ends after mixingTime
 * through StopMixing, and both chopping states end after choppingTime through StopChopping. Each
 * stop resets to NONE and raises its static event. choppingFinished becomes true only once a reset
 * to NONE has happened. The static accessor returns the most recently awakened instance.
 */
using UnityEngine;

public class meChopperCharacter : MonoBehaviour
{

	public Animator chopperAnimator;

    	
    	public enum ChopperState  {NONE,CHOPPING,MIXING, CHOPPING_MIXING };

	static meChopperCharacter  chopper;

	public ChopperState cState = ChopperState.NONE;

	bool choppingDone = false;

	float choppingTime = 4f;
	float mixingTime = 2f;
	

	public delegate void ChoppingDone();

	public static event ChoppingDone onChoppingDone;

	public delegate void MasalaMixingDone();

	public static event MasalaMixingDone onMasalaMixingDone;

	public static meChopperCharacter getChopper {

		get {

			return chopper;
		}
	}

	void Awake()
	{

		chopper = this;
	}

	public void SetTime(float chTime, float miTime)
	{
		
		choppingTime = chTime;
		mixingTime = miTime;
	}


	public void StartAction(ChopperState state)
	{

		choppingDone = false;

		switch (state)
		{

		case ChopperState.NONE:
			
			chopperAnimator.SetInteger("ChopperAction", 0);
			choppingDone = true;

			break;

		case ChopperState.CHOPPING:

			chopperAnimator.SetInteger("ChopperAction", 1);

			break;

		case ChopperState.MIXING:

			chopperAnimator.SetInteger("ChopperAction", 2);
			Invoke("StopMixing", mixingTime);

			break;

		case ChopperState.CHOPPING_MIXING:

			chopperAnimator.SetInteger("ChopperAction", 3);

			break;


		}

		// MIXING is left out because it has its own timer above. CHOPPING_MIXING therefore ends
		// through StopChopping and raises only onChoppingDone.
		if (state != ChopperState.NONE && state != ChopperState.MIXING)
			Invoke("StopChopping", choppingTime);

	}


	void StopChopping()
	{

		StartAction(ChopperState.NONE);
        onChoppingDone();
    }

    void StopMixing()
    {

        StartAction(ChopperState.NONE);
        onMasalaMixingDone();
    }

    public bool choppingFinished()
    {

    	return choppingDone;
    }

}
