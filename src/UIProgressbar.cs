/*
 * Fills a slider from 0 to 1 over timeToComplete seconds and calls the static onLoadingComplete
 * callback once the bar passes 0.99.
 */
using UnityEngine;

public class UIProgressbar : MonoBehaviour
{

    private UnityEngine.UI.Slider slider;

    public float timeToComplete;

    float timeFraction;

    bool startLoading;

    public static OnLoadingComplete onLoadingComplete;

    public delegate void OnLoadingComplete();

    // Use this for initialization
    void Start()
    {
        slider = GetComponent<UnityEngine.UI.Slider>();
        slider.value = 0f;
        // Fill per second; for example, a timeToComplete of 4 gives 0.25, so the bar fills in
        // about 4 seconds.
        timeFraction = 1f / timeToComplete;
    }

    // Update is called once per frame
    void Update()
    {

        if (slider.value < 1f)
        {
            slider.value += timeFraction * Time.deltaTime;
        }

        // startLoading latches after the first callback, so it fires only once even though the
        // value stays high.
        if (!startLoading)
        {
            if (slider.value > 0.99f)
            {
                onLoadingComplete();
                startLoading = true;
            }
        }

    }

   
}
