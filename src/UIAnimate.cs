/*
 * Makes an array of buttons appear with an animation after a delay. PopButton schedules PlayAfter
 * once popTime has passed, and the coroutine starts only if the object is still active at that
 * moment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.EventSystems;

using UnityEngine.UI;

public class UIAnimate : MonoBehaviour {

    public Button[] childs;
    public float popTime = 0.5f;

    public void PopButton()
    {
        Invoke("PlayAfter",popTime);
        
    }

    void Disable()
    {
        foreach (Button child in childs)
        {
            child.gameObject.SetActive(false);
        }

    }

    void PlayAfter()
    {
        if(gameObject.activeSelf)
        StartCoroutine(PlayInSequence());
       else Debug.Log("gameobject is false");

    }

	IEnumerator PlayInSequence ()
    {
        // buttonCount works only as the loop guard: after one pass and a 0.2 second wait it
        // becomes -1, which ends the coroutine.
        int buttonCount = childs.Length;
        while(buttonCount > 0)
        {
            foreach (Button child in childs)
            {
                // Every button is switched on, but only interactable ones animate. Buttons whose
                // names contain "reward" (in any case) get "Indicate", and the rest get "Pop".
                child.gameObject.SetActive(true);
                if (child.interactable)
                {
                    if (child.gameObject.name.ToLower().Contains("reward"))
                    {
                        child.gameObject.GetComponent<Animator>().SetTrigger("Indicate");
                    }
                    else
                    {
                        child.gameObject.GetComponent<Animator>().SetTrigger("Pop");
                    }
                }
            }             

            yield return new WaitForSeconds(0.2f);
            buttonCount = -1;
        }
    }
}
