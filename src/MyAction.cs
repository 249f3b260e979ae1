/*
 * Static helpers for moving and toggling scene objects. OneTimeColliderOff and both Move_Y
 * overloads are coroutines that do nothing until the caller runs them with StartCoroutine. The
 * X_Move and Y_Move overloads shift a local position once, at the moment they are called.
 * GetSceneName reads the name of the loaded scene.
 */
using UnityEngine;
using System.Collections;

public static class MyAction {
	/// 何秒間だけcolliderをOFFに出来るか
	/// _time 時間調整
	public static IEnumerator OneTimeColliderOff(Transform _hit, float _time = 1.0f) {
		_hit.collider.enabled = false;
		
		yield return new WaitForSeconds(_time);
		
		_hit.collider.enabled = true;
	}
	
	public static string GetSceneName() {
		return Application.loadedLevelName;
	}
	
	/// <summary>
	/// Moves the sprite's local y from its current value to the absolute value _moveValue over
	/// _time seconds, keeping x and z. Example: with a start of 100, a target of 0 and _time 0.5,
	/// the fraction is 0.5 after 0.25 s, so y is 50. The loop runs one frame past _time, where Lerp
	/// clamps the fraction to 1, so y lands exactly on _moveValue before cb runs.
	/// </summary>
	public static IEnumerator Move_Y(UISprite _sprite, float _time, float _moveValue, System.Action cb = null) {
		float pos = 0f;
		float addTime = 0f;
		Vector3 orignPos = _sprite.transform.localPosition;
		float startPos = _sprite.transform.localPosition.y;

		while(addTime <= _time){
			addTime += Time.deltaTime;
			pos = Mathf.Lerp(startPos, _moveValue, addTime / _time );
			_sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);
			
			yield return null;
		}
		
		_sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

		if (cb != null) {
			cb();
		}
	}
	
	/// <summary>
	/// Same motion as the UISprite overload, for a UI2DSprite.
	/// </summary>
	public static IEnumerator Move_Y(UI2DSprite _sprite, float _time, float _moveValue, System.Action cb = null) {
		float pos = 0f;
		float addTime = 0f;
		Vector3 orignPos = _sprite.transform.localPosition;
		float startPos = _sprite.transform.localPosition.y;
		
		while(addTime <= _time){
			addTime += Time.deltaTime;
			pos = Mathf.Lerp(startPos, _moveValue, addTime / _time );
			_sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);
			
			yield return null;
		}
		
		_sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);
		
		if (cb != null) {
			cb();
		}
	}
	
	public static void X_Move(GameObject _object, float _value = 0) {
		Vector3 pos = _object.transform.localPosition;
		_object.transform.localPosition = new Vector3(pos.x + _value, pos.y, pos.z) ;
	}
	
	public static void X_Move(tk2dSprite _object, float _value = 0) {
		Vector3 pos = _object.transform.localPosition;
		_object.transform.localPosition = new Vector3(pos.x + _value, pos.y, pos.z) ;
	}
	
	public static void X_Move(UISprite _object, float _value = 0){
		Vector3 pos = _object.transform.localPosition;
		_object.transform.localPosition = new Vector3(pos.x + _value, pos.y, pos.z) ;
	}
	
	public static void Y_Move(GameObject _object, float _value = 0) {
		Vector3 pos = _object.transform.localPosition;
		_object.transform.localPosition = new Vector3(pos.x, pos.y + _value, pos.z) ;
	}
	
	public static void Y_Move(tk2dSprite _object, float _value = 0) {
		Vector3 pos = _object.transform.localPosition;
		_object.transform.localPosition = new Vector3(pos.x, pos.y + _value, pos.z) ;
	}
	
	public static void Y_Move(UISprite _object, float _value = 0){
		Vector3 pos = _object.transform.localPosition;
		_object.transform.localPosition = new Vector3(pos.x, pos.y + _value, pos.z) ;
	}
}
