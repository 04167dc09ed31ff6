/*
 * Serializable holder for the icon and image slots of a process display; it has no logic of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;
using meUI;


[System.Serializable]
public class UIProcess : UIProperty
{
    public Image[] processIcons;
    public Image[] processImages;
}
