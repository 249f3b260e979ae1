/*
 * Stage 5 puzzle: wiping the dirt reveals a hint mark, and the right keypad code opens the shelf
 * and the safe. Getting the key and using the st5_key item clears the stage. Dialogue runs through
 * the inherited ConverSation delegate. A step method is stored in it, and each call shows the line
 * at that step's own counter. The step clears the delegate when its table ends, so the next tap
 * falls back to the one-line hint methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//5話
public class Stage5 : GameManager {
	[SerializeField]
	private tk2dSprite dirt = null;//汚れ
	[SerializeField]
	private tk2dSprite hintMark = null;//ヒントマーク
	[SerializeField]
	private tk2dSprite shelfDoor = null;//棚
	[SerializeField]
	private tk2dSprite tenkeySS = null;//テンキー
	[SerializeField]
	private tk2dSprite bgKey = null;//木の鍵

	//シュルツの掃除
	private int judgeCount = 0;//左半分の汚れを消したかの判断
	private bool isSwipe = false;
	private bool isClean = false;
	
	//鍵取得
	private bool isGetKey = false;

	//鍵入手イベント
	private bool isEndEvent = false;
	private int getKeyEventCount = 0;
	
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
	}

	/// <summary>
	/// Each yield waits for its nested fade to finish. So the hint appears only after the dirt is
	/// gone, and isClean is set last.
	/// </summary>
	IEnumerator CleanGlass() {
		playerAction.SwipeOFF();
		yield return StartCoroutine(MyEffect.AlphaFade(dirt, 0.6f, 0f, null));//汚れを消す
		yield return StartCoroutine(MyEffect.AlphaFade(hintMark, 0.3f, 255f, null));//ヒントマーク表示
		isClean = true;
	}

	protected override void AnswerCheckForTenkey() {
		//暗証番号の認証
		if (tenkeyAnswer.SequenceEqual(tapTenkeyCount)) {
			MatchTenkey();
		} else {
			StartCoroutine(UnMatcTenkey());
		}
	}

	protected override void MatchTenkey() {
		base.MatchTenkey();
		TenkeyInVail();
		MyExtention.InVailCollider(tenkeySS);//テンキーの入力不可
		MyExtention.VailCollider(shelfDoor);//鍵付き棚扉を開く
		MyExtention.VailCollider(bgKey);//金庫を開ける

		serifManager.SetText(LoadCommomSerif(9));//開いたセリフ
	}
	
	//テンキーの解除後
	private void GetKey() {
		// GetKeyEvent is seeded only when no conversation is running, so a pending one is advanced
		// instead. isGetKey is set even after the event has ended.
		if (!isEndEvent) {
			if (ConverSation == null) {
				ConverSation = GetKeyEvent;
			}

			ConverSation();
		}
		isGetKey = true;
	}

	//ストーリークリアの条件の認証
	protected override void VolgSerif() {
		// Both conditions are needed: the key from the keypad event and a use of the st5_key item.
		// Otherwise VolgOneSerif shows its single line.
		if (isGetKey && itemManager.UseItemCheck("st5_key")) {
			StageClear();
		} else {
			VolgOneSerif();
		}
	}

	//鍵の入手後の追加セリフ
	private void GetKeyEvent() {
		string _serif = LoadStageConversation(2, getKeyEventCount);
		GameTextData.CharaName _chara = LoadStageConversationChara(2, getKeyEventCount);
		GameTextData.CharaFaceType _face = LoadStageFace(2, getKeyEventCount);

		serifManager.SetText(_serif);
		serifManager.SetCharacter(_chara);
		serifManager.SetCharaFace(_chara, _face);

		// The count runs from 0 to GetSerifLength(2) inclusive. With a length of 3, calls 0 to 3
		// show four lines: the first locks the item box and shows the advance button, and the
		// fourth unlocks them and ends the event. The end branch is an else-if, so it is not
		// checked on the first call.
		if (getKeyEventCount == 0) {
			setModeForGimmic = OnUpSerif.OFF;
			itemManager.EnableItemBoxProtect();
			serifManager.EnableUpSerif(string.Empty, GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		} else if(getKeyEventCount == GetSerifLength(2)) {
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			itemManager.DisableItemBoxProtect();
			ConverSation = null;
			isEndEvent = true;
		}

		getKeyEventCount++;
	}

	//2回目以降の調べたセリフ
	private void VolgOneSerif() {
		string _serif = LoadStageConversation(3, 0);
		GameTextData.CharaName _chara = LoadStageConversationChara(3, 0);
		GameTextData.CharaFaceType _face = LoadStageFace(3, 0);
		serifManager.EnableUpSerif(_serif, _chara);
		serifManager.SetCharaFace(_chara, _face);
		ConverSation = null;
	}

	//--- 2回目以降の画面タッチセリフ ---/シュルツ
	protected override void FolmeedSerif() {
		// If a conversation is still running, this advances it. The hint is used only when the
		// delegate is empty.
		if (ConverSation == null) {
			ConverSation = FolmeedHintSerif;
		}
		ConverSation();
	}

	//ヒントセリフ
	private void FolmeedHintSerif() {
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
