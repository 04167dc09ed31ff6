/*
 * Base for popups that show and hide a root object. Show and Hide also push this object onto, or
 * pop it from, UIRoot's navigation stack and play the popup sound. ShowRoot and HideRoot change
 * visibility only and leave the stack as it is.
 */
using UnityEngine;

public class UIBaseProperty : MonoBehaviour
{

    public GameObject root;
    public GameObject animatorRoot;

    public virtual void Show()
    {
        root.SetActive(true);
        UIRoot.root.AddNavigations(gameObject);
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn);
    }
    public virtual void Hide()
    {
        root.SetActive(false);
        // Removes this popup from navigation and reopens the one that was open before it.
        UIRoot.root.navigations.RemoveThisAndOpenLastPopUp();
    }

    public virtual void HideRoot()
    {
        root.SetActive(false);

    }
    public virtual void ShowRoot()
    {
        root.SetActive(true);
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn);
    }
}
