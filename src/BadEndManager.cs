/*
 * Runs a bad-ending scene that steps through the serif lines one advance at a time, then fades in
 * a logo and button frame and enables the result buttons. Conversation is a delegate that Start
 * points at InputText. AdbanceText raises count and passes the next entry through that delegate.
 * While a fade or eye move runs, the advance sprite is deactivated, and a completion callback
 * reactivates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BadEndManager : MonoBehaviour {
    [SerializeField, TextArea] private List<string> serif = new List<string>();
    [SerializeField] private UISprite fadeSprite;

    [SerializeField] private UISprite[] eye;
    [SerializeField] private UI2DSprite[] splush;
    [SerializeField] private UI2DSprite illness;
    [SerializeField] private UILabel text;
    [SerializeField] private UILabel centerText;
    [SerializeField] private UI2DSprite logo;
    [SerializeField] private UI2DSprite btnFrame;

    [SerializeField] private UISprite adbance;
    [SerializeField] private UI2DSprite[] btns;
    private Action<string> Conversation;
    /// <summary>
    /// Index into serif of the line now on screen. It starts at 0 and only AdbanceText raises it.
    /// </summary>
    private int count;

    /// <summary>
    /// The first line shows when the scene starts; each advance shows the next through
    /// Conversation, and after the last the result shows.
    /// </summary>
    private void Start() {
        Conversation = InputText;
        // Shows serif[0] at once, so the list must hold at least one entry or this indexing
        // throws.
        Conversation(serif[count]);
    }
    private void AdbanceText() {
        count++;
        // With three lines, the third advance makes count 3. That hides the advance sprite and
        // starts ShowResult instead of showing a line.
        if (count < serif.Count) {
            Conversation(serif[count]);
        } else {
            adbance.SetActive(false);
            StartCoroutine(ShowResult());
        }
    }

    private void InputText(string _text) {
        if (!text.ActiveSelf()) {
            text.SetActive(true);
        }
        if (centerText.ActiveSelf()) {
            centerText.SetActive(false);
        }
        text.text = _text;
        // At index 5 the text is swapped in with no fade, and the advance sprite is left in
        // whatever state it already has.
        if (count == 5) {
            return;
        }
        FdeTextEffect(text);
    }
    private void InputCenterText(string _text) {
        if (text.ActiveSelf()) {
            text.SetActive(false);
        }
        if (!centerText.ActiveSelf()) {
            centerText.SetActive(true);
        }
        centerText.text = _text;
        // At index 3 the centered text is set without a fade, the same way InputText skips index
        // 5.
        if (count == 3) {
            return;
        }
        FdeTextEffect(centerText);
    }

    private void FdeTextEffect(UILabel _obj) {
        adbance.SetActive(false);
        // The label is made invisible first, so the 0.8 second fade to 255 always starts from
        // transparent.
        _obj.InVisible();
        StartCoroutine(MyEffect.AlphaFade(_obj, 0.8f, 255, () => {
            adbance.SetActive(true);
        }));
    }
    private void MoveEye(float _moveValue) {
        adbance.SetActive(false);
        StartCoroutine(MyAction.Move_Y(eye[0], 0.5f, _moveValue));
        // The two eyes move the same distance in opposite directions. Only the second move's
        // callback restores the advance sprite.
        StartCoroutine(MyAction.Move_Y(eye[1], 0.5f, -_moveValue, () => {
            adbance.SetActive(true);
        }));
    }
    private IEnumerator SplushEffect() {
        yield return null;
    }
    private IEnumerator ShowResult() {
        yield return StartCoroutine(MyEffect.AlphaFade(logo, 0.8f, 255));
        yield return StartCoroutine(MyEffect.AlphaFade(btnFrame, 0.8f, 255));
        // Each yield above waits for its fade, so the buttons get colliders only after the logo
        // and then the frame are fully shown.
        for (int index = 0; index < btns.Length; index++) {
            btns[index].VailCollider();
        }
    }
}
