/*
 * Shows one randomly chosen entry from Tips when the object awakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UItipController : MonoBehaviour {

	public Text tipText;
	public string[] Tips;

	void Awake()
	{
		int rndNum = UnityEngine.Random.Range (0,Tips.Length);
		tipText.text = Tips [rndNum]; 
	}
}
