/*
 * Logs this object's local, world or anchored position every frame, edit mode included, for
 * whichever flags are set.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UILocatePosition : MonoBehaviour {

    public bool local = false;
    public bool globalVar = false;
    public bool anchoredVar = false;


    void Update()
    {
        if (local)
        {
            Debug.Log(this.transform.localPosition);
        }

        if (globalVar)
        {
            Debug.Log(this.transform.position);
        }

        if (anchoredVar)
        {
            // Requires a RectTransform; without one this throws.
            Debug.Log(this.transform.GetComponent<RectTransform>().anchoredPosition);
        }
    }
}
