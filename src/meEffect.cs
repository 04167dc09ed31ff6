using UnityEngine;

// A pooled effect; Reset hands it back to the effect pool.
public class meEffect : MonoBehaviour
{
	public void Reset()
	{
		if (meVFXController.vfxController != null && gameObject.activeSelf)
			meVFXController.vfxController.PoolObject(gameObject);
	}
}
