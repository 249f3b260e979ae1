/*
 * Handles an ending screen: fading the ending text in and out, fading in the castle-town
 * background, revealing the all-clear result panel and returning to the title. Awake makes sure
 * the full-screen fade sprite is active. A press of the home button fades it to opaque before the
 * title scene loads.
 */
using UnityEngine;
using System.Collections;

public class Ending : MonoBehaviour {
    [SerializeField] private UISprite fadeSprite;
    [SerializeField] private UI2DSprite[] resultBtns;
    [SerializeField] private UI2DSprite resultBg;
    [SerializeField] private UISprite edText;
    [SerializeField] private UISprite adbanceBtn;
    [SerializeField] private tk2dSprite bgCastleTown;
    private int tapCount;
    private bool isAllClear;

    private void Awake() {
        if (!fadeSprite.ActiveSelf()) {
            fadeSprite.SetActive(true);
        }
    }

    #region animations
    private void FadeText() {
        // The advance button stays disabled until edText finishes its 1.2 second fade-in, and the
        // fade's callback turns it back on.
        adbanceBtn.Invaild();
        edText.InVisible();
        StartCoroutine(MyEffect.AlphaFade(edText, 1.2f, 255, () => {
            adbanceBtn.Vaild();
        }));
    }
    private void FadeInCastleTown() {
        StartCoroutine(MyEffect.AlphaFade(bgCastleTown, 0.6f, 255));
    }
    private void FadeOutSerif() {
        StartCoroutine(MyEffect.AlphaFade(edText, 0.3f, 0));
    }
    private IEnumerator FadeInAllClear() {
        // Set before any fade starts, so the flag is already true while the result panel is still
        // appearing.
        isAllClear = true;
        yield return StartCoroutine(MyEffect.AlphaFade(edText, 0.3f, 0));
        yield return StartCoroutine(MyEffect.AlphaFade(resultBg, 0.8f, 255));
        // These fades are started but not awaited, so every button fades in at the same time.
        for (int index = 0; index < resultBtns.Length; index++) {
            StartCoroutine(MyEffect.AlphaFade(resultBtns[index], 0.8f, 255));
        }
        // The 1 second wait outlasts the 0.8 second button fades, so colliders turn on only once
        // the buttons are visible.
        yield return new WaitForSeconds(1.0f);
        for (int index = 0; index < resultBtns.Length; index++) {
            resultBtns[index].VailCollider();
        }
    }

    private IEnumerator EnableReview() {
        yield return new WaitForSeconds(1.5f);
        yield return new WaitForSeconds(4);
    }
    #endregion animations

    public void OnPressHomeBtn() {
        fadeSprite.SetActive(true);
        // The title scene loads only in the completion callback, after the 0.5 second fade to 255.
        StartCoroutine(MyEffect.AlphaFade(fadeSprite, 0.5f, 255, () => {
            Application.LoadLevel("Title");
        }));
    }
}
