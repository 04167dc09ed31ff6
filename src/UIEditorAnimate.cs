/*
 * Sets the Animator's Play trigger once, on the first Update that finds an Animator, including in
 * edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIEditorAnimate : MonoBehaviour {
    bool isPlaying = false;
    void Update()
    {
        if (GetComponent<Animator>() && !isPlaying)
        {
            GetComponent<Animator>().SetTrigger("Play");
            isPlaying = true;
        }
    }
}
