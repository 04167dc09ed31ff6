/*
 * Keeps one static flag, shared by all instances, that is true while the pointer is over or
 * pressing any such object, for tutorial code to poll. Entering or pressing sets it. Leaving,
 * enabling or disabling any instance clears it, so the last event seen from any instance wins.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialDarkObject : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler , IPointerExitHandler {
	public static bool isClickedOnObject=false;
	void OnEnable () {
		isClickedOnObject=false;
	}
	
	// Update is called once per frame
	public void Update () {
	}

	void OnDisable()
	{
		isClickedOnObject=false;
	}
	public void OnPointerEnter(PointerEventData eventData)
	{
		isClickedOnObject=true;
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		isClickedOnObject=true;
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		isClickedOnObject=false;
	
	}
	void MakeitFalse()
	{
		isClickedOnObject=false;
	}
	
}
