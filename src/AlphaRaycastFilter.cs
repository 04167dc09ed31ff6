/*
 * Lets a UI Image accept pointer raycasts only where the sprite texture's pixel under the pointer
 * has alpha above zero. Clicks on transparent areas then pass through to whatever lies behind.
 */
using UnityEngine;
using UnityEngine.UI;


public class AlphaRaycastFilter : MonoBehaviour, ICanvasRaycastFilter
{
    private RectTransform rectTransform;
    private Image image;

    private void Start()
    {
        Init();
    }
    /// <summary>
    /// Init also runs here, and OnEnable comes before Start, so both cached references exist before
    /// the first raycast.
    /// </summary>
    private void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        rectTransform = transform as RectTransform;
        image = GetComponent<Image>();
    }

    /// <summary>
    /// Given a point and a camera is the raycast valid.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        Vector2 localPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, eventCamera, out localPosition);

        // Subtracting rect.min moves the origin to the rect's bottom-left corner. Dividing by
        // width and height then gives 0..1. For example, local x -50 with min -100 and width 200
        // gives 50/200 = 0.25. With a 256-wide texture, that maps to texel 64.
        Vector2 normalizedPoint = localPosition - rectTransform.rect.min;

        normalizedPoint.x /= rectTransform.rect.width;
        normalizedPoint.y /= rectTransform.rect.height;

        Texture2D readBuffer = image.sprite.texture;
        // GetPixel only works when the texture is marked readable in its import settings.
        Color pixel = readBuffer.GetPixel((int)(normalizedPoint.x * readBuffer.width), (int)(normalizedPoint.y * readBuffer.height));

        return pixel.a > 0;
    }
}
