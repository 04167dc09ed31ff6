/*
 * Fills the slider from 0 to 1 over fillTime seconds of scaled time after StartProgressBar;
 * StopPregressBar halts the fill and empties the slider.
 */
using UnityEngine;
using UnityEngine.UI;

// The tutorial's tap-and-hold bar: fills while the finger stays on the customer.
public class TapAndHoldProgressBar : MonoBehaviour
{
	public static TapAndHoldProgressBar instance;
	public Slider TSlider;
	public float fillTime = 1.5f;
	bool filling;

	void Awake()
	{
		instance = this;
		if (TSlider == null)
			TSlider = GetComponentInChildren<Slider>(true);
	}

	public void StartProgressBar()
	{
		TSlider.maxValue = 1f;
		TSlider.value = 0f;
		filling = true;
	}

	public void StopPregressBar()
	{
		filling = false;
		TSlider.value = 0f;
	}

	void Update()
	{
		if (filling)
			TSlider.value = Mathf.Min(1f, TSlider.value + Time.deltaTime / fillTime);
	}
}
