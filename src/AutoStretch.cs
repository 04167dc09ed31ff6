/*
 * Scales this object to fill the main orthographic camera's view, and scales two offset transforms
 * uniformly by the width ratio.
 */
using UnityEngine;
 
public class AutoStretch : MonoBehaviour {
	public Transform kitchenOffset;
	public Transform CustomerOffset;
	
     private float width = 18.25f; // your desired width
     private float height = 10.33f; // your desired height
 
     void Start()
     {
         Resize();
     }
 
     void Resize()
     {
         float cameraHeight = Camera.main.orthographicSize*2;
         // With orthographicSize 5 on a 1920x1080 screen, the view is 10 by about 17.78 units,
         // which gives an x scale of about 0.974 and a y scale of about 0.968.
         float cameraWidth = cameraHeight/(float)Screen.height*(float)Screen.width;

		Vector3 scale = new Vector3(1f,1f,1f);
		scale.x = cameraWidth/width;
		scale.y = scale.x;
		transform.localScale = new Vector3(scale.x,cameraHeight / height,1);
		kitchenOffset.localScale = new Vector3(scale.x,scale.x,1);
		CustomerOffset.localScale = new Vector3(scale.x,scale.x,1);
     }


}
