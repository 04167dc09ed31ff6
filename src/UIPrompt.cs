/*
 * Popup that shows a header and a body message, set together through SetInfo.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using meUI;

[Serializable]
public class UIPrompt : UIProperty {



	public Text headerText;
	public Text bodyText;

	public void SetInfo(string header, string bodyMessage)
	{
		headerText.text = header;
		bodyText.text = bodyMessage;
	}
}
