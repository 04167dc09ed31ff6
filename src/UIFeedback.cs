/*
 * Shows short-lived score popups. Customer popups are indexed by id and all hide 2 seconds after
 * the latest call. Trash popups add up their values and show the total at the dustbin. The static
 * Instance is set in Start, so it is null before the first Start runs, and the last instance
 * started replaces any earlier one.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIFeedback : MonoBehaviour {

    public Transform withCoinRoot;
	public Text textWithCoin;
	public GameObject[] feedbackObject;
	private static UIFeedback instance;
    public Transform dustBinrefPoint;

	private int trashVal=0;
	private Coroutine fb;
	public static UIFeedback Instance
	{
		get{
			return instance;
		}
	}
	void Start ()
	{
		instance = this;
	}
	

    public void SetFeedbackAt(Vector3 pos,bool  withCoin,int val,int id)
    {
	    feedbackObject[id].SetActive(true);
		// The popup's first child Text shows the value.
		feedbackObject[id].GetComponentInChildren<Text>().text=""+val;
		// Cancelling first means each call starts the 2 second timer over, so rapid calls keep
		// every popup visible.
		CancelInvoke("DisableFeedbackCoinCustomer");
		Invoke("DisableFeedbackCoinCustomer",2f);
   	}


	public void SetTrashFeedback(int val) //to Show dustBin feedback
	{
		// Values add up until a full display finishes. Example: calls with 5 and then 3 within
		// half a second show 8.
		trashVal=trashVal+val;
		if (fb != null)
			StopCoroutine(fb);
		fb = StartCoroutine(ShowFeedBack());
	}


    IEnumerator ShowFeedBack()
    {
        // The brief hide lets the popup appear again visibly each time a new value arrives.
        withCoinRoot.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        withCoinRoot.gameObject.SetActive(true);
        withCoinRoot.position = dustBinrefPoint.position;
        textWithCoin.text = "" + trashVal;
        yield return new WaitForSeconds(0.4f);
        DisableTrashFeedback();
        // The total resets only after the popup has been shown in full. A call that restarts the
        // coroutine first keeps adding to it.
        trashVal=0;
		yield return null;
       
    }
    void DisableTrashFeedback()
    {
        withCoinRoot.gameObject.SetActive(false);
    }
    void DisableFeedbackCoinCustomer()
    {
		for(int i=0;i<feedbackObject.Length;i++)
        feedbackObject[i].SetActive(false);
    }


}
