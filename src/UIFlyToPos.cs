/*
 * Moves the object from a start point toward the target's current position over flyTime of
 * unscaled time. For Coin or Supply it then triggers HUD feedback with the enum's number, and in
 * every case returns the object to the VFX pool.
 */
using UnityEngine;
using System.Collections;

// A coin or supply icon that flies to a HUD target and then goes back to the effect pool.
public class UIFlyToPos : MonoBehaviour
{
	/// <summary>
	/// These numbers go to PlayFeedback as ints; None skips the feedback.
	/// </summary>
	public enum FlyType { None = 0, Coin = 1, Supply = 3 }

	public float flyTime = 0.5f;

	public void FlyToPos(Vector3 from, GameObject to)
	{
		Fly(from, to.transform, FlyType.None);
	}

	public void FlyToPos(Transform from, Transform to)
	{
		Fly(from.position, to, FlyType.None);
	}

	public void FlyToPos(Vector3 from, GameObject to, FlyType type)
	{
		Fly(from, to.transform, type);
	}

	public void FlyToPos(Vector3 from, GameObject to, int type)
	{
		Fly(from, to.transform, (FlyType)type);
	}

	void Fly(Vector3 from, Transform to, FlyType type)
	{
		transform.position = from;
		StartCoroutine(Flying(from, to, type));
	}

	IEnumerator Flying(Vector3 from, Transform to, FlyType type)
	{
		float t = 0f;
		while (t < flyTime)
		{
			t += Time.unscaledDeltaTime;
			// Reads to.position every frame, so a moving target is followed; Vector3.Lerp clamps
			// t/flyTime above 1.
			transform.position = Vector3.Lerp(from, to.position, t / flyTime);
			yield return null;
		}
		if (type != FlyType.None)
			UIRoot.root.hud.PlayFeedback((int)type);
		meVFXController.vfxController.PoolObject(gameObject);
	}
}
