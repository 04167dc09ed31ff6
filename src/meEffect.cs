using UnityEngine;

// A pooled effect; Reset (or the end of lifeTime, when set) hands it back to the effect pool.
public class meEffect : MonoBehaviour
{
	public float lifeTime;

	void OnEnable()
	{
		if (lifeTime > 0f)
			Invoke("Reset", lifeTime);
	}

	public void Reset()
	{
		CancelInvoke("Reset");
		if (meVFXController.vfxController != null && gameObject.activeSelf)
			meVFXController.vfxController.PoolObject(gameObject);
	}
}
