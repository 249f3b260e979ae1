using UnityEngine;
using System;
using System.Collections;

public static class MyEffect {
	/// <summary>
	/// Fades the alpha to _alpha (0 to 255) over _time seconds, then calls _cb.
	/// </summary>
	public static IEnumerator AlphaFade(Component _obj, float _time, float _alpha, Action _cb = null) {
		float startA = _obj.GetColor().a;
		return Fade(_obj, _time, (color, rate) => new Color(color.r, color.g, color.b, Mathf.Lerp(startA, _alpha / 255f, rate)), _cb);
	}
	/// <summary>
	/// Fades the colour to _r, _g, _b (0 to 255) over _time seconds, keeping the alpha, then
	/// calls _cb.
	/// </summary>
	public static IEnumerator ColorFade(Component _obj, float _time, float _r, float _g, float _b, Action _cb = null) {
		Color start = _obj.GetColor();
		return Fade(_obj, _time, (color, rate) => new Color(Mathf.Lerp(start.r, _r / 255f, rate), Mathf.Lerp(start.g, _g / 255f, rate), Mathf.Lerp(start.b, _b / 255f, rate), color.a), _cb);
	}
	private static IEnumerator Fade(Component _obj, float _time, Func<Color, float, Color> _lerp, Action _cb) {
		float addTime = 0f;
		while (addTime < _time) {
			addTime += Time.deltaTime;
			_obj.SetColor(_lerp(_obj.GetColor(), addTime / _time));
			yield return null;
		}
		if (_cb != null) {
			_cb();
		}
	}

	/// <summary>
	/// The screen flashes white: _speed is how many times a second it could cover it.
	/// </summary>
	public static IEnumerator WhiteFlush(Component _obj, float _speed) {
		_obj.SetActive(true);
		_obj.White();
		_obj.InVisible();
		return AlphaFade(_obj, 1f / _speed, 255f);
	}

	/// <summary>
	/// The number that starts at character _start of the object's name (pin2 with 3 is 2).
	/// </summary>
	public static int GetObjectNo(Transform _hit, int _start) {
		return int.Parse(_hit.name.Substring(_start));
	}
}
