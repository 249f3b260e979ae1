/*
 * Extension methods so any component can be switched on, greyed, made clickable or recoloured
 * without knowing its type. Colour reads and writes all go through GetColor and SetColor, so every
 * helper below works on the same three sprite types.
 */
using UnityEngine;

/// <summary>
/// Shortcuts on any component: its object, its colliders and its colour, which lives in the
/// NGUI widget, the tk2d sprite or the SpriteRenderer it is.
/// </summary>
public static class MyExtention {
	public static void SetActive(this Component _obj, bool _value) {
		_obj.gameObject.SetActive(_value);
	}
	public static bool ActiveSelf(this Component _obj) {
		return _obj.gameObject.activeSelf;
	}

	//ボタンとして押せる、押せない（グレー）
	public static void Vaild(this Component _obj) {
		// A usable button has its collider on and full brightness.
		_obj.VailCollider();
		SetRGB(_obj, 1f);
	}
	public static void Invaild(this Component _obj) {
		_obj.InVailCollider();
		// Greying keeps the alpha: a white button becomes (0.5, 0.5, 0.5, a).
		SetRGB(_obj, 0.5f);
	}
	public static void VailCollider(this Component _obj) {
		SwitchCollider(_obj, true);
	}
	public static void InVailCollider(this Component _obj) {
		SwitchCollider(_obj, false);
	}
	/// <summary>
	/// Each collider kind is switched only if present, so an object with just a 2D collider still
	/// works.
	/// </summary>
	private static void SwitchCollider(Component _obj, bool _enabled) {
		if (_obj.collider != null) {
			_obj.collider.enabled = _enabled;
		}
		if (_obj.collider2D != null) {
			_obj.collider2D.enabled = _enabled;
		}
	}

	public static void Visible(this Component _obj) {
		SetAlpha(_obj, 1f);
	}
	public static void InVisible(this Component _obj) {
		SetAlpha(_obj, 0f);
	}
	public static void White(this Component _obj) {
		SetRGB(_obj, 1f);
	}
	public static void Black(this Component _obj) {
		SetRGB(_obj, 0f);
	}
	public static void Show(this Component _obj) {
		// The object is switched on first, then its alpha is set to 1.
		_obj.SetActive(true);
		_obj.Visible();
	}
	public static void PlayAnime(this Component _obj) {
		_obj.animation.Play();
	}

	private static void SetAlpha(Component _obj, float _alpha) {
		Color color = _obj.GetColor();
		color.a = _alpha;
		_obj.SetColor(color);
	}
	private static void SetRGB(Component _obj, float _value) {
		// Only the red, green and blue parts change; the current alpha is kept.
		_obj.SetColor(new Color(_value, _value, _value, _obj.GetColor().a));
	}

	#region Color
	public static Color GetColor(this Component _obj) {
		// Checked in this order: NGUI widget, then tk2d sprite. Anything else is cast to
		// SpriteRenderer, and the cast throws for any other component.
		if (_obj is UIWidget) {
			return ((UIWidget)_obj).color;
		}
		if (_obj is tk2dSprite) {
			return ((tk2dSprite)_obj).color;
		}
		return ((SpriteRenderer)_obj).color;
	}
	public static void SetColor(this Component _obj, Color _color) {
		if (_obj is UIWidget) {
			((UIWidget)_obj).color = _color;
		} else if (_obj is tk2dSprite) {
			((tk2dSprite)_obj).color = _color;
		} else {
			((SpriteRenderer)_obj).color = _color;
		}
	}
	#endregion
}
