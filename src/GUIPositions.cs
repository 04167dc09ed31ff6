/*
 * Draws a box showing this object's world position, in edit mode too; each button press shifts the
 * box right by a fifth of the screen.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUIPositions : MonoBehaviour {
    int rightIndex = 0;
    int xPOs;

    void OnGUI()
    {
        if(GUI.Button(new Rect(10, Screen.height - 50, 50,50),"-->")){
            rightIndex++;
            xPOs = rightIndex * Screen.width / 5;
        }
        GUI.Box(new Rect(10+xPOs, 10, Screen.width / 5, Screen.height / 5), string.Empty + this.transform.position);
    }

}
