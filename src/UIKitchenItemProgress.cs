/*
 * Shows the progress bar's child object and starts the bar in one of three ways: cooking with a
 * burn phase, plain progress, or progress with the flag true. The stop and no-burn tutorial calls
 * pass straight through.
 */
using UnityEngine;

public class UIKitchenItemProgress : MonoBehaviour
{
    public ProgressBar progressBar;
    public GameObject childObject;

    public void ActivateProgressBar(float cookingTime, float burningTime)
    {
        childObject.SetActive(true);
        progressBar.StartCooking(cookingTime, burningTime);
    }

    public void ActivateProgressBar(float cookingTime)
    {
        childObject.SetActive(true);
        progressBar.StartProgress(cookingTime, false);
    }

    /// <summary>
    /// Choosing this overload is what passes true to StartProgress.
    /// </summary>
    public void ActivateProgressBar(float cookingTime, bool isDrink)
    {
        childObject.SetActive(true);
        progressBar.StartProgress(cookingTime, true);
    }

    public void StopProgressBar()
    {
        progressBar.Stop();
    }

    public void AnimateNoBurnTutorial()
    {
        progressBar.SetNoBurnTutorial();
    }
}
