/*
 * Stage 6 cooking scene. Tapping the board runs a short scene that swaps the meat for its
 * collected version and marks it cut. The meat and knife overrides pick lines from the stage table
 * by the isCutMeet and isFry flags. Start and hint dialogue use the inherited ConverSation
 * delegate, which each step clears when done.
 */
using UnityEngine;
using System.Collections;

//6話
public class Stage6 : GameManager {
	//フライパン
	[SerializeField]
	private tk2dSprite smoke = null;//煙
	
	//肉
	[SerializeField]
	private tk2dSprite itemMeet = null;
	[SerializeField]
	private tk2dSprite bgSetMeet = null;
	[SerializeField]
	private SpriteRenderer collectionPen = null;
	private bool isCutMeet = false;
	private bool isFry = false;
	
	//スタートセリフ
	private string[] startSerif;
	private bool startEnd = false;
	
	//アナウンス
	private bool isShowAnnouns = false;
	
	IEnumerator LateSetSerif() {
		yield return new WaitForSeconds(0.2f);
		if(ConverSation !=null)ConverSation();
	}
	
	private void MeetAction(Transform _hit) {
		// Once isFry is true, taps here start nothing.
		if (!isFry) {
			StartCoroutine(SetMeet(_hit));
		}
	}
	
	private IEnumerator SetMeet(Transform _hit) {
		//肉を取ってまな板にセットする演出
		serifManager.SetText(LoadStageSerif(0));
		yield return new WaitForSeconds(0.5f);
		serifManager.SetText(string.Empty);
		MyExtention.SetActive(_hit, false);//set肉
		MyExtention.SetActive(itemMeet, true);//set収集

		MyExtention.InVailCollider(bgSetMeet);//まな板クリック不可
		isCutMeet = true;
	}

	protected override void TouchAction2D(Transform _hit) {
	}

	//--- ほにゃらら ---/シュルツ
	private void VolgOneSerif() {
		string _serif = LoadStageConversation(1, 0);
		GameTextData.CharaName _chara = LoadStageConversationChara(1, 0);
		GameTextData.CharaFaceType _face = LoadStageFace(1, 0);
		serifManager.EnableUpSerif(_serif, _chara);
		serifManager.SetCharaFace(_chara, _face);
		ConverSation = null;
	}

	//--- 2回目以降の画面タッチセリフ ---/オーギィ
	protected override void FolmeedSerif() {
		if (ConverSation == null) {
			ConverSation = FolmeedOneSerif;
		}
		ConverSation();
	}
	
	//--- ほにゃらら ---/オーギィ 2回目以降
	private void FolmeedOneSerif() {
		string _serif = LoadStageConversation(2, 0);
		GameTextData.CharaName _chara = LoadStageConversationChara(2, 0);
		GameTextData.CharaFaceType _face = LoadStageFace(2, 0);
		serifManager.EnableUpSerif(_serif, _chara);
		serifManager.SetCharaFace(_chara, _face);
		ConverSation = null;
	}
	
	/// <summary>
	/// Runs once per advance, with startSerifCount as the line index. Call 0 sets setModeForGimmic
	/// to OFF and shows the advance button. The call where the count equals GetSerifLength(0)
	/// restores both and clears the delegate.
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

	protected override void St6MeetSerif() {
		serifManager.SetO_Gami();

		if (isCutMeet && isFry) {
			serifManager.SetText(LoadStageSerif(2));//やいたにくセリフ
		} else if (isCutMeet && !isFry) {
			serifManager.SetText(LoadStageSerif(1));//焼くのは肉やわな
		} else {
			base.St6MeetSerif();//ヒント
		}
	}

	protected override void St3KinfeSerif() {
		serifManager.SetO_Gami();
		serifManager.SetText(LoadStageSerif(3));
	}
}
