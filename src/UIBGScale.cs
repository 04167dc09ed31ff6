using UnityEngine;

// Scales the main menu background so it covers screens wider than the one it was drawn for.
public class UIBGScale : MonoBehaviour
{
	public static UIBGScale instance;
	public Vector2 designSize = new Vector2(1920f, 1080f);

	void Awake()
	{
		instance = this;
	}

	public void SetMainBG()
	{
		float s = Mathf.Max(1f, ((float)Screen.width / Screen.height) / (designSize.x / designSize.y));
		transform.localScale = new Vector3(s, s, 1f);
	}
}
