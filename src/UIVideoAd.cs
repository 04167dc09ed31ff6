/*
 * Shows a popup counting down from 10 to 0, one tick per second, then hides it; calling Show again
 * restarts the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVideoAd : MonoBehaviour
{
	public GameObject root;
	public Text txCount;

	private int count;

	public void Show()
	{
		root.SetActive (true);
		count = 11;

		CancelInvoke ("CountAndHide");
		CountAndHide();
	}

	public void Hide()
	{
		root.SetActive (false);
	}

	void CountAndHide()
	{
		if (count == 0) 
		{
			CancelInvoke ();
			Hide();
			return;
		}

		count--;

	
		txCount.text = ""+count;
		Invoke("CountAndHide",1);
	}
}
