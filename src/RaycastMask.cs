/*
 * Filters UI raycasts by the alpha of the sprite pixel under the pointer, so clicks on transparent
 * parts of an image go through. The screen point is turned into a rect position measured from the
 * bottom-left corner and mapped to texel coordinates in the sprite's texture rect. Simple images
 * map the position in proportion to the rect size. Sliced images keep the borders at a 1:1 pixel
 * scale and stretch only the middle.
 */
using UnityEngine;

/// <summary>
/// allows for raycasts on non-rectangular UIImages
/// 
/// requires the image texture to have read/write enabled.
/// </summary>
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(UnityEngine.UI.Image))]
public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter
{
    UnityEngine.UI.Image _image;
    Sprite _sprite;

    void Start()
    {
        _image = GetComponent<UnityEngine.UI.Image>();
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // The sprite is read again on every test so that a sprite swapped at runtime is used.
        _sprite = _image.sprite;

        // convert local space of the rect to local space in Texture
        RectTransform rectTransform = transform as RectTransform;
        Vector2 lsp;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, sp, eventCamera, out lsp);
        // lsp is measured from the pivot. Adding pivot times size moves the origin to the
        // bottom-left corner. Example: a 200x100 rect with a centre pivot and a click at its
        // centre gives lsp (0,0) and position (100,50).
        Vector2 localPositionInTexture = new Vector2(lsp.x + (rectTransform.pivot.x * rectTransform.rect.width), lsp.y + (rectTransform.pivot.y * rectTransform.rect.height));

        // find texture pixel
        Rect t = _sprite.textureRect;
        Rect r = rectTransform.rect;
        int u = 0, v = 0;

        switch (_image.type)
        {
            case UnityEngine.UI.Image.Type.Sliced:
                {
                    var b = _sprite.border;
                    // Example: rect width 300, left and right borders 20, texture width 100, x =
                    // 160. The x falls in the middle band, so u = t.x + 20 + 140/260*60, which
                    // floors to t.x + 52.
                    if (localPositionInTexture.x < b.x)
                        u = Mathf.FloorToInt(t.x + localPositionInTexture.x);
                    else if (localPositionInTexture.x > r.width - b.z)
                        u = Mathf.FloorToInt(t.x + t.width - (r.width - localPositionInTexture.x));
                    else
                        u = Mathf.FloorToInt(t.x + b.x + (localPositionInTexture.x - b.x) / (r.width - b.x - b.z) * (t.width - b.x - b.z));

                    if (localPositionInTexture.y < b.y)
                        v = Mathf.FloorToInt(t.y + localPositionInTexture.y);
                    else if (localPositionInTexture.y > r.height - b.w)
                        v = Mathf.FloorToInt(t.y + t.height - (r.height - localPositionInTexture.y));
                    else
                        v = Mathf.FloorToInt(t.y + b.y + (localPositionInTexture.y - b.y) / (r.height - b.y - b.w) * (t.height - b.y - b.w));            
    
                    break;
                }

            case UnityEngine.UI.Image.Type.Simple:
            default:
                {

                    // Example: with the 200x100 rect above, x = 100 gives u = t.x + t.width/2.
                    u = Mathf.FloorToInt(t.x + t.width * localPositionInTexture.x / r.width);
	                v = Mathf.FloorToInt(t.y + t.height * localPositionInTexture.y / r.height);
                    break;
                }
        }

        // read pixel alpha value
        try
        {
            var color = _sprite.texture.GetPixel(u, v);
            // Any alpha above zero counts as a hit, so even faint pixels catch clicks.
            return color.a > 0;
        }
        catch (UnityException)
        {
            Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
            // On a texture that cannot be read, the component removes itself so the error is
            // logged once and is not raised on every raycast.
            Destroy(this);
            return false;
        }
    }
}
