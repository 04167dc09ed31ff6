/*
 * Resizes this RectTransform to fit its GridLayoutGroup's children, either along the width (active
 * children only) or along the height (all children). CalculateChild is the public entry point, and
 * the component references it needs are fetched in OnEnable.
 */
using UnityEngine;


public class UIScaleDelta : MonoBehaviour {

	public enum ScaleArea{WIDTH,HEIGHT};

	public ScaleArea scaleArea;
	UnityEngine.UI.GridLayoutGroup gridGroup;
	RectTransform thisRectTransform;
	float scaleHeight;
	float scaleWidth;

	void OnEnable()
	{
		gridGroup = GetComponent<UnityEngine.UI.GridLayoutGroup>();
		thisRectTransform = GetComponent<RectTransform>();
	}

	public void CalculateChild()
	{
		Calculate();
	}

	void Calculate()
	{
		if(scaleArea == ScaleArea.WIDTH)
		{
			// Width is the active-child count times cell width plus 20: three active children with
			// 100-wide cells give 360. The anchored position is then fixed at (0, 10).
			thisRectTransform.sizeDelta = new Vector2(GetChildWidth() ,gridGroup.cellSize.y);
			thisRectTransform.anchoredPosition = new Vector2 (0f, 10);
		}
		if(scaleArea == ScaleArea.HEIGHT)
		{
			thisRectTransform.sizeDelta = new Vector2(gridGroup.cellSize.x ,GetChildHeight());
		}
	}

	float GetChildWidth()
	{
		scaleWidth = 0;
		int childCount = this.transform.childCount;
		int cCount = 0;
		for(int i = 0; i < childCount;i++)
		{
			if(this.transform.GetChild(i).gameObject.activeSelf)
			{
				cCount ++;
			}
		}


		scaleWidth = (gridGroup.cellSize.x + 20) * cCount;

		return scaleWidth;
	}
	/// <summary>
	/// Counts every child, active or not; four children with 50-high cells give 200.
	/// </summary>
	float GetChildHeight()
	{
		scaleHeight = 0;
		int childCount = this.transform.childCount;			
		scaleHeight = gridGroup.cellSize.y * childCount;
		return scaleHeight;
	}
	

}
