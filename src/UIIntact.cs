/*
 * Keeps this RectTransform in step with intactWith every frame, in the editor as well as in play.
 * Width copies intactWith's width with a fixed height of 1000. Height moves this element
 * horizontally by intactWith's width, to the left when inNegative is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIIntact : MonoBehaviour
{
	public RectTransform intactWith;
	public Intact intact;
	public bool inNegative;

	RectTransform thisRect;

    /// <summary>
    /// Caches the RectTransform that Update writes to, so Update needs Start to have run first.
    /// </summary>
    public void Start()
	{
		thisRect = GetComponent<RectTransform>();
	}

    public void Update()
	{
        if (intact == Intact.Width)
        {
            thisRect.sizeDelta = new Vector2(intactWith.sizeDelta.x, 1000f);
        }
        else if (intact == Intact.Height)
        {
            if (!inNegative)
                thisRect.anchoredPosition = new Vector2(intactWith.sizeDelta.x, 0f);
            else
                thisRect.anchoredPosition = new Vector2(-intactWith.sizeDelta.x, 0f);
        }
    }

	public enum Intact
	{
		Height, Width
	}
}
