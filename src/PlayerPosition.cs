/*
 * Places this object at local (0, 0, val), writing only when z differs.
 */
using UnityEngine;

public class PlayerPosition : MonoBehaviour {

	public void PlayerAxisMoving(float val)
	{
		if (transform != null) {
			if (transform.localPosition.z != val) {
				transform.localPosition = new Vector3 (0f, 0f, val);
			}
		}
	}
}
