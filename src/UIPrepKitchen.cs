/*
 * Screen that adds only an empty OnDisable hook to UIBaseProperty.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPrepKitchen : UIBaseProperty
{

    void OnDisable() {
    }
}
