/*
 * Drives the talk screen's widgets: callers set the bottom words, pick a portrait and face for
 * each speaker, and show or hide portraits, name plates and the advance button. Each speaker call
 * first maps the character to a side, so O_gami always lands on index 0 and anyone else on index 1
 * of the portrait, face and name plate arrays.
 */
using UnityEngine;
using GameTextData;

/// <summary>
/// The words at the bottom, the one-line speech at the top, and the portraits: O_gami on the
/// left (0), whoever talks with him on the right (1), each with a face and a name plate.
/// </summary>
public class SerifManager : MonoBehaviour {
	[SerializeField] private UILabel wordsText;
	[SerializeField] private UILabel upSerif;
	[SerializeField] private UISprite upSerifChara;
	[SerializeField] private UISprite[] character;
	[SerializeField] private UISprite[] face;
	[SerializeField] private UISprite[] namePlate;
	[SerializeField] private UISprite adbanceBtn;
	[SerializeField] private UISprite maria;

	public UILabel WordsText {
		get { return this.wordsText; }
	}
	public UISprite[] Character {
		get { return this.character; }
	}
	public UISprite[] Face {
		get { return this.face; }
	}
	public UISprite AdbanceBtn {
		get { return this.adbanceBtn; }
	}

	/// <summary>
	/// Any name other than O_gami maps to 1, so two other speakers share the right slot and the
	/// later call's sprite replaces the earlier one.
	/// </summary>
	private int Side(CharaName _chara) {
		return _chara == CharaName.O_gami ? 0 : 1;
	}

	public void SetText(string _text) {
		wordsText.text = _text;
	}
	public void SetCharacter(CharaName _chara) {
		int side = Side(_chara);
		character[side].spriteName = _chara.ToString();
		character[side].SetActive(true);
		SetNamePlate(side, _chara);
	}
	public void SetCharaFace(CharaName _chara, CharaFaceType _face) {
		int side = Side(_chara);
		// The enum names are joined by an underscore, e.g. O_gami with Surprise gives the sprite
		// O_gami_Surprise.
		face[side].spriteName = _chara + "_" + _face;
		face[side].SetActive(true);
	}
	//オブジェクトを調べた時はオーギィが話す
	public void SetO_Gami() {
		// Only the left name plate changes; the portrait and face keep whatever they showed.
		SetNamePlate(0, CharaName.O_gami);
	}
	private void SetNamePlate(int _side, CharaName _chara) {
		namePlate[_side].spriteName = _chara.ToString();
		namePlate[_side].SetActive(true);
	}
	public void EnableUpSerif(string _text, CharaName _chara) {
		upSerif.text = _text;
		upSerifChara.spriteName = _chara.ToString();
	}

	public void EnabledAdbanceBtn() {
		adbanceBtn.SetActive(true);
	}
	public void DisabledAdbanceBtn() {
		adbanceBtn.SetActive(false);
	}
	public void ShowMaria() {
		maria.SetActive(true);
	}

	#region Chara
	public void ShowChara() {
		SwitchChara(0, true);
		SwitchChara(1, true);
	}
	public void HideChara() {
		SwitchChara(0, false);
		SwitchChara(1, false);
	}
	public void HideLeftChara() {
		SwitchChara(0, false);
	}
	public void HideRightChara() {
		SwitchChara(1, false);
	}
	/// <summary>
	/// A portrait and its face always show or hide together; name plates are left alone and have
	/// their own calls.
	/// </summary>
	private void SwitchChara(int _side, bool _show) {
		character[_side].SetActive(_show);
		face[_side].SetActive(_show);
	}
	public void HideNamePlate() {
		namePlate[0].SetActive(false);
		namePlate[1].SetActive(false);
	}
	public void HideLeftNamePlate() {
		namePlate[0].SetActive(false);
	}
	#endregion
}
