/*
 * Plays a happy-ending scene. It fades out a cover and cross-fades two pictures, then lets the
 * advance button step through the serif lines. After the last line it fades in closing text, logos
 * and a button frame. StartEnding calls AdbanceText once to show the first line. GotoTitle turns
 * off the button colliders, fades the logos and frame out, colors the cover, and loads the title
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class HappyEndManager : MonoBehaviour {
	[SerializeField, TextArea] private List<string> serif = new List<string>();
	[SerializeField] private UISprite fadeSprite;
	[SerializeField] private UISprite adbance;
	[SerializeField] private UISprite pictureBase;
	[SerializeField] private UI2DSprite[] picture;
	[SerializeField] private UILabel text;
	[SerializeField] private UI2DSprite book;
	[SerializeField] private UILabel lastText;
	[SerializeField] private UI2DSprite[] logo;
	[SerializeField] private UI2DSprite btnFrame;
	[SerializeField] private UI2DSprite[] btns;
	/// <summary>
	/// Index of the next line to show, not the line on screen. It reaches serif.Count after the
	/// last line.
	/// </summary>
	private int count;

	private void Start() {
		StartCoroutine(StartEnding());
	}

	private IEnumerator StartEnding() {
		yield return StartCoroutine(MyEffect.AlphaFade(fadeSprite, 1, 0));
		yield return new WaitForSeconds(0.8f);
		// Not awaited, so picture[0] fades out while picture[1] fades in over the same second.
		StartCoroutine(MyEffect.AlphaFade(picture[0], 1, 0));
		yield return StartCoroutine(MyEffect.AlphaFade(picture[1], 1, 255));
		yield return new WaitForSeconds(0.8f);
		yield return StartCoroutine(MyEffect.AlphaFade(picture[1], 1, 0));
		yield return StartCoroutine(MyEffect.AlphaFade(pictureBase, 1, 0));

		adbance.SetActive(true);
		// The first call shows serif[0] and leaves count at 1.
		AdbanceText();
	}

	/// <summary>
	/// Each tap of the advance button shows the next line; after the last, the closing text.
	/// </summary>
	private void AdbanceText() {
		// With two lines, calls show serif[0] and serif[1]. The third call starts ShowLastText,
		// whose first step deactivates the advance sprite.
		if (count < serif.Count) {
			text.text = serif[count];
			count++;
		} else {
			StartCoroutine(ShowLastText());
		}
	}

	private IEnumerator ShowLastText() {
		adbance.SetActive(false);
		yield return StartCoroutine(MyEffect.AlphaFade(fadeSprite, 1, 255));
		yield return StartCoroutine(MyEffect.AlphaFade(lastText, 1.5f, 255));
		yield return new WaitForSeconds(2);
		yield return StartCoroutine(MyEffect.AlphaFade(lastText, 2.5f, 0));
		// Each logo and then the frame fades in one after another. The buttons become pressable
		// only after all of them finish.
		yield return StartCoroutine(MyEffect.AlphaFade(logo[0], 1, 255));
		yield return StartCoroutine(MyEffect.AlphaFade(logo[1], 1, 255));
		yield return StartCoroutine(MyEffect.AlphaFade(btnFrame, 1, 255));
		for (int index = 0; index < btns.Length; index++) {
			btns[index].VailCollider();
		}
	}

	private IEnumerator GotoTitle() {
		for (int index = 0; index < btns.Length; index++) {
			// Colliders go off before the fades, so the buttons cannot be pressed again while
			// leaving.
			btns[index].InVailCollider();
		}
		StartCoroutine(MyEffect.AlphaFade(logo[0], 1, 0));
		StartCoroutine(MyEffect.AlphaFade(logo[1], 1, 0));
		yield return StartCoroutine(MyEffect.AlphaFade(btnFrame, 1, 0));
		// The title scene loads only after the frame fade and then this color fade of the cover,
		// with components 0, 0, 0, have both finished.
		yield return StartCoroutine(MyEffect.ColorFade(fadeSprite, 1, 0, 0, 0));

		Application.LoadLevel("Title");
	}

}
