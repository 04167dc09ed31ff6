/*
 * Shows exactly one of two state objects, activeState or inactiveState, according to the boolean
 * passed to SetState.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIToggle : MonoBehaviour {

	public GameObject activeState;
	public GameObject inactiveState;
	private bool currentState;

	private void doChange(bool state)
	{
		if(state)
		{
			activeState.SetActive(true);
			inactiveState.SetActive(false);
			return;
		}	
		activeState.SetActive(false);
		inactiveState.SetActive(true);
	}

	public void SetState(bool isActive)
	{
		currentState = isActive;
		doChange(isActive);
	}
}
