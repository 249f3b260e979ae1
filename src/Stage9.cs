/*
 * Stage 9. Four pin taps free the back cover, and removing the cover makes the key tappable. The
 * st9_key item opens the box, the next box tap gives the jewel, and tapping BtnClose2 after that
 * clears the stage. The picture frame can be flipped between its two sprites or taken as item 1.
 * Solcie's touch shows a one-line hint.
 */
using UnityEngine;
using System.Collections;

//9話
public partial class Stage9 : GameManager {
	//キーカバー取る
	[SerializeField]
	private tk2dSprite[] pictureFrame = null;//写真たて
	[SerializeField]
	private tk2dSprite backSideCover = null;//裏側のカバー
	[SerializeField]
	private tk2dSprite[] pin = null;//画鋲
	
	//宝箱クエのやつ
	[SerializeField]
	private tk2dSprite itemBox = null;
	[SerializeField]
	private tk2dSprite itemKey = null;
	private bool isGetJewel = false;
	
	private bool isOpenBox = false;

	//画鋲
	private int takeOffCount = 0;
	private bool allTakeOff = false;
	
	//スタートセリフ
	private string[] startSerif;
	private bool startEnd = false;
	
	//アナウンス
	private bool isShowAnnouns = false;
	
	IEnumerator LateSetSerif() {
		yield return new WaitForSeconds(0.2f);
		if(ConverSation !=null)ConverSation();
	}
	
	protected override void TouchAction2D(Transform _hit) {
		// Only the object named BtnClose2 reacts, and only once the jewel has been taken.
		if (_hit.name == "BtnClose2" && isGetJewel) StageClear();
	}
	
	private void TapItemBoxAction() {
		// The first tap tries to open the box with the key. Once it is open, further taps go to
		// Getjewel, which grants item 2 only once.
		if (isOpenBox) {
			Getjewel();
		} else {
			OpenBox();
		}
	}
	
	private void OpenBox() {
		//鍵を使ったかどうか
		if (itemManager.UseItemCheck("st9_key")) {
			itemManager.UseItemViewDisable("st9_key");
			isOpenBox = true;
			serifManager.SetText(LoadCommomSerif(9));//開いたセリフ
		}
	}
	
	private void Getjewel() {
		if (isGetJewel) return;//一回だけ
		itemManager.ItemGet(2, GameTextData.SoundSwitch.ON, ItemManager.ScreenUp.On);
		isGetJewel = true;
	}
	
	private void RemoveCover(Transform _hit) {
		MyExtention.SetActive(_hit, false);
		MyExtention.VailCollider(itemKey);//カバー開けた後にクリック可能にする
	}
	
	private void TakeOffPin(Transform _hit) {
		if (allTakeOff) return;
		
		// The tapped pin's index comes from GetObjectNo, with 3 as its second argument. That pin
		// turns 90 degrees further about z, and the tapped object is passed to InVailCollider.
		int pinNo = MyEffect.GetObjectNo(_hit, 3);
		Vector3 angles = pin[pinNo].transform.eulerAngles;
		pin[pinNo].transform.localRotation = Quaternion.Euler(0,0, angles.z + 90f);
		MyExtention.InVailCollider(_hit);//画鋲クリックを不可
		
		takeOffCount++;
		
		// The fourth counted call enables the back cover and sets allTakeOff, after which this
		// method returns at once.
		if (takeOffCount == 4) {
			MyExtention.VailCollider(backSideCover);
			allTakeOff = true;
		}
	}
	
	/// <summary>
	/// Swaps the front frame sprite for the back one. TurnFaceSide below does the reverse with
	/// entry 0.
	/// </summary>
	private void TurnBackSide(Transform _hit) {
		MyExtention.SetActive(_hit, false);//写真たての表がみ
		MyExtention.SetActive(pictureFrame[1], true);//写真たて裏がみ
	}
	
	private void TurnFaceSide(Transform _hit) {
		MyExtention.SetActive(_hit, false);
		MyExtention.SetActive(pictureFrame[0], true);
	}

	private void GetPictureFrame(Transform _hit) {
		MyExtention.SetActive(_hit, false);
		itemManager.ItemGet(1, GameTextData.SoundSwitch.ON, ItemManager.ScreenUp.On);
	}

	//ソルデの調べたセリフ
	protected override void SolcieSerif() {
		//ヒント
		ConverSation = SolcieHint;
		ConverSation();
	}
	
	//ヒントセリフ
	private void SolcieHint() {
		string _serif = LoadStageConversation(1, 0);
		GameTextData.CharaName _chara = LoadStageConversationChara(1, 0);
		GameTextData.CharaFaceType _face = LoadStageFace(1, 0);

		serifManager.EnableUpSerif(_serif, _chara);
		serifManager.SetCharaFace(_chara, _face);
		
		ConverSation = null;
	}
	
	protected override void SetStartSerif() {
		//スタートセリフ
		string _serif = LoadStageConversation(0, startSerifCount);
		GameTextData.CharaName _chara = LoadStageConversationChara(0, startSerifCount);
		GameTextData.CharaFaceType _face = LoadStageFace(0, startSerifCount);
		
		serifManager.SetText(_serif);
		serifManager.SetCharacter(_chara);
		serifManager.SetCharaFace(_chara, _face);
		
		if (startSerifCount == 0) {
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty, GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		} else if (startSerifCount == GetSerifLength(0)) {
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			startEnd = true;
			ConverSation = null;//一回だけ
		}
		
		startSerifCount++;
	}
}
