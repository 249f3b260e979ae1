/*
 * A stage script built on GameManager, whose inherited managers it drives. The key pickup swaps
 * the announcement arrows and sets isGetKey, and ShowControlArrow1 uses that flag to show arrow 1
 * only in button state 1. Using st1_key on the library room clears the stage. Each fade coroutine
 * makes the buttons invalid before fading and valid again afterward.
 */
using UnityEngine;
using System.Collections;

public class Stage1 : GameManager {
	[SerializeField] private tk2dSprite announsArrow0;
	[SerializeField] private tk2dSprite announsArrow2;
	[SerializeField] private UISprite announsArrow1;

	private bool isGetKey;
	private string[] startSerif;
	private bool startEnd;
	private bool isShowAnnouns;

	private IEnumerator LateSetSerif() {
		yield return new WaitForSeconds(0.2f);
		// Waits 0.2 seconds, then calls ConverSation only if a handler is set.
		if (ConverSation != null) {
			ConverSation();
		}
	}

	private void SwitchAnnounsArrow() {
		announsArrow0.SetActive(false);
		announsArrow1.SetActive(true);
		ShowArrow2();
		isGetKey = true;
	}
	private void ShowControlArrow1() {
		// Arrow 1 is visible only when StateNo is 1 and the key has been taken. Any other state,
		// or no key, hides it.
		if (btnManager.StateNo == 1 && isGetKey) {
			announsArrow1.SetActive(true);
		} else {
			announsArrow1.SetActive(false);
		}
	}
	private void ShowArrow2() {
		announsArrow2.Show();
	}
	private void OpenLibraryRoom(Transform _hit) {
		// The stage clears only when the st1_key check passes. The key's view is disabled before
		// StageClear runs.
		if (itemManager.UseItemCheck("st1_key", false)) {
			itemManager.UseItemViewDisable("st1_key");
			StageClear();
		}
	}

	private void ShowAnnouns() {
		StartCoroutine(uiManager.FadeInAnnounsUI());
		AdManager.Instance.NendRectHide();
		isShowAnnouns = true;
	}

	#region animations
	private IEnumerator FadeOut() {
		btnManager.InVaildBtns();
		yield return new WaitForSeconds(0.5f);
		// The fade sprite is first colored white, then faded to transparent. Buttons come back
		// only in that second fade's callback, after the sprite is deactivated.
		yield return StartCoroutine(MyEffect.ColorFade(tk2dFade, 0.6f, 255, 255, 255));
		StartCoroutine(MyEffect.AlphaFade(tk2dFade, 0.8f, 0, () => {
			tk2dFade.SetActive(false);
			btnManager.VaildBtns();
		}));
	}
	private IEnumerator IlnesFadeIn() {
		// Defence is enabled and buttons made invalid for the whole fade; both are undone, in
		// reverse order, at the end.
		btnManager.EnableDefence();
		btnManager.InVaildBtns();
		// The character and face are made invisible before activation, so they appear from
		// transparent and fade to 255 together.
		serifManager.Character[0].InVisible();
		serifManager.Face[0].InVisible();
		serifManager.Character[0].SetActive(true);
		serifManager.Face[0].SetActive(true);
		StartCoroutine(MyEffect.AlphaFade(serifManager.Character[0], 0.8f, 255));
		yield return StartCoroutine(MyEffect.AlphaFade(serifManager.Face[0], 0.8f, 255));

		btnManager.VaildBtns();
		btnManager.DisableDefece();
	}
	private IEnumerator IlnesFadeOut() {
		btnManager.EnableDefence();
		btnManager.InVaildBtns();
		StartCoroutine(MyEffect.AlphaFade(serifManager.Character[0], 0.8f, 0));
		yield return StartCoroutine(MyEffect.AlphaFade(serifManager.Face[0], 0.8f, 0));
		// After fading out, both colors are set back to white before the objects are deactivated.
		serifManager.Character[0].color = Color.white;
		serifManager.Face[0].color = Color.white;
		serifManager.Character[0].SetActive(false);
		serifManager.Face[0].SetActive(false);

		btnManager.VaildBtns();
		btnManager.DisableDefece();
	}
	#endregion
}
