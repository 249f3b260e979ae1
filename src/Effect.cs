using UnityEngine;
using System;
using System.Collections;
using GameTextData;

//演出
public class Effect : Singleton<Effect> {
	[SerializeField] private tk2dSprite tk2dFade;
	[SerializeField] private BtnManager btnManager;

	/// <summary>
	/// Lights the object up over _inTime and puts it out over _outTime, once.
	/// </summary>
	public IEnumerator OnceFlushEffect(Component _obj, float _inTime, float _outTime) {
		yield return StartCoroutine(MyEffect.AlphaFade(_obj, _inTime, 255f));
		yield return StartCoroutine(MyEffect.AlphaFade(_obj, _outTime, 0f));
	}

	/// <summary>
	/// The screen goes black, the room changes unseen, the screen comes back, then _cb runs.
	/// Taps are held off the whole time.
	/// </summary>
	public IEnumerator FadingMoveRoom(int _from, int _to, Action _cb) {
		btnManager.EnableDefence();
		tk2dFade.SetActive(true);
		tk2dFade.Black();
		yield return StartCoroutine(MyEffect.AlphaFade(tk2dFade, 0.5f, 255f));
		btnManager.OptionalRroomToMove(_from, _to, SoundSwitch.OFF);
		yield return StartCoroutine(MyEffect.AlphaFade(tk2dFade, 0.5f, 0f));
		btnManager.DisableDefece();
		_cb();
	}
}
