/*
 * Stage 8. The keypad code calls InVailCollider on the wooden door's keypad and VailCollider on
 * the yard hole. Taps on the hole then open a box and then clear the stage. The backyard key item
 * opens another spot, and Solcie's touch gives a hint line.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

//8話
public partial class Stage8 : GameManager {
	[SerializeField]
	private tk2dSprite bgTenkey;//テンキー【裏庭に続く木の扉】
	[SerializeField]
	private tk2dSprite yardHole;//裏庭の虫食い
	[SerializeField]
	private SpriteRenderer collectionMonsterBook = null;
	private bool isOpenBox = false;
	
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
		MyExtention.InVailCollider(bgTenkey);//鍵掛け【裏庭に続く木の扉】
		MyExtention.VailCollider(yardHole);//裏庭の虫食いクリック可能にする
		serifManager.SetText(LoadCommomSerif(9));//開いたセリフ
	}

	private void TapYardHoleAction(Transform _hit) {
		// Three states, set by tap order. Before a keypad match, the hole scene plays. After a
		// match, the first tap sets isOpenBox and the next clears the stage.
		if (isTenkeyMatch && isOpenBox) {
			StageClear();
		} else if (isTenkeyMatch && !isOpenBox) {
			OpenBox(_hit);
		} else {
			StartCoroutine(MakeHoleYard(_hit));
		}
	}
	
	private void OpenBox(Transform _hit) {
		isOpenBox = true;
		serifManager.SetText(LoadCommomSerif(9));//開いたセリフ
	}
	
	private IEnumerator MakeHoleYard(Transform _hit) {
		//下に入る演出
		serifManager.SetText(LoadStageSerif(0));//下から入るセリフ
		yield return new WaitForSeconds(0.5f);
		serifManager.SetText(string.Empty);
		MyExtention.SetActive(_hit, false);//穴
	}
	
	private void OpenBackYard(Transform _hit) {
		//鍵を使ったかどうか
		if (itemManager.UseItemCheck("st8_backyard_key")) {
			itemManager.UseItemViewDisable("st8_backyard_key");
			MyExtention.SetActive(_hit, false);//クリック禁止
			serifManager.SetText(LoadCommomSerif(9));//開いたセリフ
		}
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

	/// <summary>
	/// Same start flow as the other stages: one line per advance, with the advance button on at
	/// count 0 and off when the count reaches GetSerifLength(0).
	/// </summary>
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
