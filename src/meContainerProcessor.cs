using System.Collections.Generic;
using UnityEngine;

// Processes the held items on the board beside its meMiddleBase appliance and drops each result into a free storage pot.
public class meContainerProcessor : meStationBase
{
	/// <summary>
	/// Static, so it is shared by every processor; game over clears it.
	/// </summary>
	protected static bool chopperMixing;
	protected meMiddleBase owner;
	List<meFoodItem> working = new List<meFoodItem>();
	/// <summary>
	/// Matches working by index: item i goes to targets[i]. The loop below stops when working
	/// reaches the number of targets.
	/// </summary>
	List<meContainerBase> targets = new List<meContainerBase>();

	public override void Start()
	{
		base.Start();
		owner = GetComponent<meMiddleBase>();
		processID = owner.processID;
		progress = GetComponentInChildren<UIKitchenItemProgress>();
		sudioInGame = meAudioController.Instance.getAudioData(gameObject.name);
	}

	protected virtual GameObject[] Pots()
	{
		return new GameObject[0];
	}

	protected virtual void SetRawName(string name)
	{
	}

	public void SetItemtoChop(meFoodItem[] items)
	{
		if (isBusy || items == null)
		{
			return;
		}
		working.Clear();
		targets.Clear();
		foreach (GameObject pot in Pots())
		{
			meContainerBase c = pot.GetComponent<meContainerBase>();
			if (c.isEnabled && c.getItem() == null)
			{
				targets.Add(c);
			}
		}
		// Burned items are skipped and take no pot.
		for (int i = 0; i < items.Length && working.Count < targets.Count; i++)
		{
			if (items[i].currentFoodState == meFoodItem.iStates.BURENED)
			{
				continue;
			}
			if (items[i].transform.parent != null)
			{
				// Hides the hand's plate; meContainer.Sync shows it again next frame if it still
				// holds items.
				items[i].transform.parent.gameObject.SetActive(false);
			}
			TransformItem(gameObject, items[i], null);
			working.Add(items[i]);
		}
		// Nothing was taken, so the station stays free.
		if (working.Count == 0)
		{
			return;
		}
		isBusy = true;
		meTutorialHandler.onTutorialItemPlaced();
		if (progress != null)
		{
			progress.ActivateProgressBar(owner.defaultValue.processTime);
		}
		if (sudioInGame != null)
		{
			meAudioController.Instance.PlayLocationAudio(source, sudioInGame.processingClip, true);
		}
		StartWork(owner.defaultValue.processTime);
	}

	protected virtual void StartWork(float time)
	{
		// Invoke works by method name, so the string must match FinishWork.
		Invoke("FinishWork", time);
	}

	// The kitchen's chopper character does the work where there is one (false: none, the work is timed here).
	protected bool StartChopper(float time, meChopperCharacter.ChopperState state)
	{
		meChopperCharacter chopper = meChopperCharacter.getChopper;
		if (chopper == null)
		{
			Invoke("FinishWork", time);
			return false;
		}
		chopper.SetTime(time, time);
		chopper.StartAction(state);
		return true;
	}

	protected void FinishWork()
	{
		// Ignores a second finish, such as a late timer or event after game over.
		if (!isBusy)
		{
			return;
		}
		for (int i = 0; i < working.Count; i++)
		{
			meFoodItem f = working[i];
			f.ProcessDone(processID);
			// nextPID -1 after ProcessDone means no process is left.
			if (f.nextPID == -1)
			{
				f.currentFoodState = meFoodItem.iStates.COOKED;
				f.pTextureState = meFoodItem.processState.COOKED;
			}
			f.ChangeSprite(f.foodItem.getTextureForThisProcess(processID));
			f.transform.parent = targets[i].transform;
			f.transform.localPosition = new Vector3(0f, 0f, -0.5f);
		}
		// working cannot be empty here, because isBusy is set only when an item was taken.
		SetRawName(working[0].foodItem.rawItemName);
		working.Clear();
		isBusy = false;
		if (progress != null)
		{
			progress.StopProgressBar();
		}
		if (sudioInGame != null)
		{
			meAudioController.Instance.PlayLocationAudio(source, sudioInGame.postProcessingClip, true);
		}
		if (meGameController.controller.isInGameTutorial())
		{
			meTutorialHandler.onProcessComplete();
		}
	}

	public override void OnGameOver()
	{
		// Cancelled first, so a pending timer cannot finish work after the reset.
		CancelInvoke("FinishWork");
		base.OnGameOver();
		working.Clear();
		isBusy = false;
		chopperMixing = false;
	}
}
