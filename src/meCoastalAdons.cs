using UnityEngine;

// Order pictures of Coastal dishes served with a topping (1 salad, 2 rice).
public class meCoastalAdons : MonoBehaviour
{
	public static meCoastalAdons instance;

	void Awake()
	{
		instance = this;
	}

	public Texture2D getCostalAdonTexture(int itemId, int addOn)
	{
		meItem item = LevelConfigure.getItemByID(itemId);
		Texture2D tex = meItem.LoadArt(item.art + (addOn == 1 ? "_salad" : "_rice"));
		return tex != null ? tex : item.getCookedTexture();
	}
}
