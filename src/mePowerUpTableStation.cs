/*
 * Creates the power-up drink from the Drink prefab on the table, sets its data by id and, when the
 * chef collects it, moves it to the hand with a sound and a tutorial step. Game over destroys a
 * drink left uncollected.
 */
using UnityEngine;

// Holds the pre-cooked meal of the power-up until the chef picks it up.
public class mePowerUpTableStation : MonoBehaviour
{
	public GameObject Drink;
	GameObject powerItem;
	AudioSource source;
	AudioInGame sudioInGame;

	void Start()
	{
		source = GetComponent<AudioSource>();
		sudioInGame = meAudioController.Instance.getAudioData(gameObject.name);
	}

	void OnEnable()
	{
		Events.onGameOver += OnGameOver;
	}

	void OnDisable()
	{
		Events.onGameOver -= OnGameOver;
	}

	void OnGameOver()
	{
		if (powerItem != null)
		{
			Destroy(powerItem);
		}
		// Cleared even when there was no drink, so isStationEnabled reports false after game over.
		powerItem = null;
	}

	public bool isStationEnabled()
	{
		return powerItem != null;
	}

	public void SetPowerUpDrink(int id)
	{
		powerItem = (GameObject)Instantiate(Drink, transform.position, transform.rotation);
		powerItem.transform.parent = transform;
		powerItem.transform.localPosition = new Vector3(0f, 0f, -0.5f);
		powerItem.GetComponent<meDrink>().SetDrinkData(id);
	}

	public void TranformItem(GameObject hand)
	{
		if (hand == null)
		{
			return;
		}
		if (sudioInGame != null)
		{
			meAudioController.Instance.PlayLocationAudio(source, sudioInGame.postProcessingClip, false);
		}
		// Needs a drink on the table; clearing powerItem afterwards makes isStationEnabled false.
		powerItem.transform.parent = hand.transform;
		powerItem.transform.localPosition = new Vector3(0f, 0f, -0.5f);
		powerItem = null;
		if (meGameController.controller.isInGameTutorial())
		{
			meTutorialHandler.onProcessComplete();
		}
	}
}
