/*
 * Base for middle-counter appliances. It holds upgrade data and, while enabled, hooks the
 * overridable SetValuestoStations and OnTutorialStart to the in-game and tutorial-start events.
 */
using UnityEngine;

public class meMiddleBase : MonoBehaviour, IUpgradable {

	private IUpgradable upgradeRef;

	public int processID;

	public Upgrades defaultValue;
	public Upgrades[] upgrades;
	public int iActiveLvl;
	void OnDisable()
	{
		upgradeRef = this;
		Events.onInGame-=SetValuestoStations;
		meTutorialHandler.onTutorialStart -= OnTutorialStart;
	}
	void OnEnable()
	{
		Events.onInGame+=SetValuestoStations;
		meTutorialHandler.onTutorialStart += OnTutorialStart;
	}
	public void GetUpgrade()
	{

	}

	//Called Only first Time of Tutorial
	public virtual void OnTutorialStart ()
	{
	}

	public virtual void SetValuestoStations ()
	{
		
	}
}
