/*
 * Makes a UI Image take pointer raycasts only where its sprite is visibly opaque. Start caches the
 * Image and checks that the sprite texture can be read, logging an error if not.
 * IsRaycastLocationValid, called by the UI raycaster, maps the screen point into the rect, then
 * into sprite pixels and texture UVs, and samples the alpha there.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
    protected Image _image;

    // Use this for initialization
    public void Start()
    {
        _image = GetComponent<Image>();

        Texture2D tex = _image.sprite.texture;
        bool alphaDetectionImpossible = false;
        if (tex != null)
        {
            try
            {
                // GetPixels32 throws UnityException on a texture that cannot be read; only the
                // throw matters, so the result is discarded.
                tex.GetPixels32();
            }
            catch (UnityException ex)
            {
                Debug.LogError(ex.Message);
                // Only triggers the error log below.
                alphaDetectionImpossible = true;
            }
        }
        else
        {
            alphaDetectionImpossible = true;
        }

        if (alphaDetectionImpossible)
        {
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
        }
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out localPos);
        Vector2 pivotPos = _image.rectTransform.pivot;
        // Local position is measured from the pivot, so adding the pivot gives 0..1 across the
        // rect; e.g. pivot 0.5 and local x -50 on a 200-wide rect gives 0.25.
        Vector2 normalizedPos = new Vector2((pivotPos.x + localPos.x / _image.rectTransform.rect.width), (pivotPos.y + localPos.y / _image.rectTransform.rect.height));
        Vector2 imagePos = new Vector2((_image.sprite.rect.x + normalizedPos.x * _image.sprite.rect.width), (_image.sprite.rect.y + normalizedPos.y * _image.sprite.rect.height));
        imagePos.x /= _image.sprite.texture.width;
        imagePos.y /= _image.sprite.texture.height;

        return (_image.sprite.texture.GetPixelBilinear(imagePos.x, imagePos.y).a > 0.1f);

    }
}
