/*
 * Shows a pointer hand at a given object's world position, or hides it.
 */
using UnityEngine;

public class UIhand : MonoBehaviour {

    public GameObject root;
    public GameObject objHand;

    public void SetHandObject(GameObject refObj)
    {
        root.SetActive(true);
        objHand.transform.position = refObj.transform.position;
    }

    public void Disablehand()
    {
        root.SetActive(false);
    }
}
