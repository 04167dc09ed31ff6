/*
 * Gives a button touch feedback. Pressing eases its scale toward maxScale, and releasing eases it
 * back to minScale and fires onClickEvents 0.2 seconds later. PopOut plays a separate pop driven
 * by a curve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class UIButtonAnimate : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public Vector3 minScale = Vector3.one;

    public Vector3 maxScale = Vector3.one;

    public AnimationCurve popCurve;

    /// <summary>
    /// Shared by both easing coroutines, so velocity carries over when a press turns into a
    /// release.
    /// </summary>
    private Vector3 refVelocity;

    public float transitionTime = .2f;

    public float curveSpeed = 5;

    private Coroutine scaleUpRoutine;

    private Coroutine scaleDownRoutine;

    private Coroutine currentPopRoutine;

    public UnityEvent onClickEvents;

    void OnDisable()
    {
        if (scaleDownRoutine != null)
            StopCoroutine(scaleDownRoutine);
        if (scaleUpRoutine != null)
            StopCoroutine(scaleUpRoutine);
    }

    public void PopOut()
    {
        // StartCoroutine can only run on an active object. A pop that is still running is stopped
        // first so that two pops never drive the scale at once.
        if (currentPopRoutine == null && gameObject.activeSelf)
            currentPopRoutine = StartCoroutine(OnPop());
        else if (gameObject.activeSelf)
        {
            if (currentPopRoutine != null)
                StopCoroutine(currentPopRoutine);
            currentPopRoutine = StartCoroutine(OnPop());
        }
    }

    void InvokeFunction()
    {
        onClickEvents.Invoke();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (scaleDownRoutine != null)
            StopCoroutine(scaleDownRoutine);
        if (GetComponent<Button>().interactable)
            scaleUpRoutine = StartCoroutine(OnScaleUp());
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (scaleUpRoutine != null)
            StopCoroutine(scaleUpRoutine);
        if (GetComponent<Button>().interactable)
        {
            scaleDownRoutine = StartCoroutine(OnScaleDown());
            // The delay lets the scale-down begin before the handlers run. Only listeners set in
            // the Inspector are counted, so one added from code alone is never invoked.
            if (onClickEvents.GetPersistentEventCount() > 0)
                Invoke("InvokeFunction", 0.2f);
        }
    }

    private IEnumerator OnScaleUp()
    {
        // Loops until the opposite pointer event stops it.
        while (true)
        {
            // The smooth time scales with frame time. At 60 fps, 0.2 * 60 * 0.0167 is about 0.2
            // seconds.
            transform.localScale = Vector3.SmoothDamp(transform.localScale, maxScale, ref refVelocity, transitionTime * 60 * Time.deltaTime);
            yield return null;

        }
    }

    private IEnumerator OnScaleDown()
    {

        while (true)
        {
            transform.localScale = Vector3.SmoothDamp(transform.localScale, minScale, ref refVelocity, transitionTime * 60 * Time.deltaTime);
            yield return null;

        }
    }

    private IEnumerator OnPop()
    {
        float timer = 0f;

        // timer runs from 0 to 1 at curveSpeed per second. With curveSpeed 5 the pop lasts about
        // 0.2 seconds, and z stays at 1.
        while (timer <= 1f)
        {
            transform.localScale = new Vector3(popCurve.Evaluate(timer), popCurve.Evaluate(timer), 1);
            timer += curveSpeed * Time.deltaTime;
            yield return null;
        }
    }

}
