/*
 * OnStart must run first: it caches the ScrollRect, its content and the viewport width used as the
 * page width, and wires the level-select arrows. The current page comes from the content's x
 * offset. Update eases toward the target page using unscaled time, then snaps and reports the day.
 */
using UnityEngine;
using UnityEngine.UI;

// Pages a horizontal ScrollRect one content child at a time by the level-select buttons.
public class ScrollSnapRect : MonoBehaviour
{
	public float lerpSpeed = 10f;
	ScrollRect scroll;
	RectTransform content;
	float pageWidth;
	bool lerping;
	Vector2 lerpTo;

	// The page nearest to where the content is now.
	public int _CurrentPage
	{
		// With width 800 and x = -1700: 2.125 rounds to 2, then is clamped to the last child.
		get { return Clamp(Mathf.RoundToInt(-content.anchoredPosition.x / pageWidth)); }
	}

	public void OnStart()
	{
		scroll = GetComponent<ScrollRect>();
		content = scroll.content;
		pageWidth = ((RectTransform)transform).rect.width;
		// Stops a division by zero before the layout has a width.
		if (pageWidth <= 0f)
			pageWidth = 1f;
		UILevelSelect select = UIRoot.root.levelSelect;
		select.rightButton.onClick.AddListener(() => LerpPageToPos(_CurrentPage + 1));
		select.leftButton.onClick.AddListener(() => LerpPageToPos(_CurrentPage - 1));
	}

	// The level select shows the day of the page reached.
	void Reached()
	{
		UIRoot.root.levelSelect.CurrentDaysSelected = _CurrentPage + 1;
	}

	int Clamp(int page)
	{
		// Max(0, ...) keeps the range valid when content has no children.
		return Mathf.Clamp(page, 0, Mathf.Max(0, content.childCount - 1));
	}

	Vector2 PagePos(int page)
	{
		return new Vector2(-Clamp(page) * pageWidth, content.anchoredPosition.y);
	}

	public void SetPageToPos(int page)
	{
		lerping = false;
		scroll.velocity = Vector2.zero;
		content.anchoredPosition = PagePos(page);
		Reached();
	}

	public void LerpPageToPos(int page)
	{
		scroll.velocity = Vector2.zero;
		lerpTo = PagePos(page);
		lerping = true;
	}

	public void stopLearp()
	{
		lerping = false;
	}

	void Update()
	{
		if (!lerping)
			return;
		float x = Mathf.Lerp(content.anchoredPosition.x, lerpTo.x, lerpSpeed * Time.unscaledDeltaTime);
		content.anchoredPosition = new Vector2(x, lerpTo.y);
		// Within half a unit it snaps exactly, because the lerp only approaches the target.
		if (Mathf.Abs(x - lerpTo.x) < 0.5f)
		{
			content.anchoredPosition = lerpTo;
			lerping = false;
			Reached();
		}
	}

}
