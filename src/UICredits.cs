/*
 * Scrolls a credits panel upward in a loop while it is shown. Show resets the content to y = -150,
 * and Update moves it each frame. When the content reaches yUpper or falls to yLower, it jumps
 * back to -150.
 */
using UnityEngine;

public class UICredits : UIBaseProperty
{
    public RectTransform content;
    public float speed;

    private bool isactive = false;
    public int yUpper = 900;
    public int yLower = -200;

    public void Show()
    {
        isactive = true;
        content.anchoredPosition = new Vector2(0, -150);
        base.Show();
    }

    public void Hide()
    {
        isactive = false;
        base.Hide();
    }

    public void OnClose()
    {
        Hide();
    }

    void Update()
    {
        if (!isactive)
            return;

        // Between y 12 and 321 the scroll runs at 90% speed. Example: with speed 100 at 60 fps,
        // the content moves about 1.67 units per frame, or about 1.5 in that band.
        if (content.anchoredPosition.y >= yUpper || content.anchoredPosition.y <= yLower)
        {
            content.anchoredPosition = new Vector2(0,-150);
        }
        else if ((content.anchoredPosition.y >= 12 && content.anchoredPosition.y <= 321))
        {
            content.anchoredPosition = new Vector2(0, content.anchoredPosition.y + 0.9f * speed * Time.deltaTime);
        }
        else
        {
            content.anchoredPosition = new Vector2(0, content.anchoredPosition.y + speed * Time.deltaTime);
        }
    }
}
