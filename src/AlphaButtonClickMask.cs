/*
 * Filters UI raycasts against an Image's sprite so that only fairly opaque pixels accept clicks.
 * Start checks once that the sprite's texture can be read, and disables the component if it
 * cannot. IsRaycastLocationValid then maps the screen point into the sprite's texture and tests
 * the alpha there. While the component is disabled, it accepts every hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter {

	protected Image _image;
	
	/// <summary>
	/// GetPixels32 throws on an unreadable texture; the failure is logged and the mask turns itself
	/// off, so that every hit goes through.
	/// </summary>
	public void Start () {
		_image = GetComponent<Image>();
		Texture2D tex =_image.sprite.texture;
		bool ok;
		if (tex == null) {
			ok = false;
		} else {
			try {
				tex.GetPixels32();
				ok = true;		
			} catch (UnityException e) {
				Debug.LogError(e.Message);
				ok = false;
			}
		}
		
		if (ok == false) {
			Debug.LogError("This script need an Image with a readbale Texture2D to work.");
			enabled = false;
		}
	}
	
	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
		if (!enabled) return true;

		Vector2 local;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out local);
		
		// Adding 1 maps local coordinates that run from -width to 0 onto 0..1; for example,
		// local.x of -25 on a width of 100 gives 0.75.
		Vector2 normalized = new Vector2(1f+(local.x / _image.rectTransform.rect.width), 1f+(local.y / _image.rectTransform.rect.height));
		Vector2 pos = new Vector2(_image.sprite.rect.x + (normalized.x * _image.sprite.rect.width), _image.sprite.rect.y + (normalized.y * _image.sprite.rect.height));
		// The sprite rect offset gives a pixel position inside a possibly shared texture, and
		// dividing by the texture size turns it into the 0..1 coordinates that GetPixelBilinear
		// expects.
		pos.x /= _image.sprite.texture.width;
		pos.y /= _image.sprite.texture.height;

		Color color = _image.sprite.texture.GetPixelBilinear(pos.x, pos.y);
		
		// A pixel counts as clickable only when its alpha is above 0.1.
		return color.a>0.1f;  
	}
}
