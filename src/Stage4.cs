/*
 * Runs a stage whose hints are unlocked by conversations. Three conversations each keep their own
 * counter: the Volg talk (1), the mirror (3) and the FolMeed hint (4). The flags set when they
 * close gate one another: the hint talk starts only after the Volg and mirror talks, and the
 * window flash needs both the mirror tap and the finished hint. These counters are never reset,
 * and the end flags stop a closed conversation from restarting. Each advances one line per call
 * through ConverSation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Stage4:GameManager {

	//-------------------------------------------------------------------
	//outlook
	//手振動ギミック画像
	[SerializeField]private tk2dSprite hand;
	//鏡から悪魔のような表情
	[SerializeField]private tk2dSprite mirrorDevil;
	//ギミック表記のないキーリング
	[SerializeField]private tk2dSprite ring;
	//ボーっとするお化け
	[SerializeField]private tk2dSprite ghost;
	//窓のライト画像
	[SerializeField]private tk2dSprite announsLight;
	//コレクション本画像
	[SerializeField]private SpriteRenderer collectionBook;

	//窓をお知らせ状態にさせたか
	bool isAnnounsedWindow;
	//鏡を調べたか
	bool isTapMirror;
	//フォルミートのヒントイベントが終了したか
	bool isEndHintEvent;
	//フォルミートのヒント会話の会話を教えた回数
	int hintEventCount;
	//鏡イベントを終了したか
	bool isEndMirrorEvent;
	//鏡イベントの会話を教えた回数
	int mirrorEventCount;
	//ボルゲットと話したか
	bool isEndVolgEvent;
	//ボルゲットと話した回数
	int volgEventCount;

	//一次ストーリー取得
	string[] startSerif;
	//ストーリー終了済み
	bool startEnd;
	//お知らせウィンドウ表示済み（表示済みか判定したかったら変数を作りましょう）
	bool isShowAnnouns;
	//----------------------------------------------------
	IEnumerator LateSetSerif() {
		// ConverSation may be null here, which is why it is checked before it is called.
		yield return new WaitForSeconds(0.2f);
		if(ConverSation!=null)
			ConverSation();
	}
	//-------------------------------------------------
	//method
	//タッチ
	protected override void TouchAction2D (Transform _hit)
	{
	}
	//窓のお知らせ
	void AnnounsWindow() {
		//調べたかのフラグ管理
		if(!isTapMirror)
			return;
		//ヒントのイベントが終了しているか管理
		if(!isEndHintEvent)
			return ;
		//窓の表示判定
		if(isAnnounsedWindow)
			return;
		// The flag makes the window light flash only once.
		StartCoroutine(Effect.Instance.OnceFlushEffect(announsLight,0.4f,0.6f));
		isAnnounsedWindow = true;
	}
	//説得ストーリー条件
	protected override void FolmeedSerif() {
		//ボルゲットのイベントと鏡のイベントが終了している
		if(isEndVolgEvent&&isEndMirrorEvent&&!isEndHintEvent) {
			// ConverSation is assigned only when it is null, so a conversation already in progress
			// keeps going.
			if(ConverSation==null)
				ConverSation = FolMeedHintEvent;
			ConverSation();
		}else if(isEndHintEvent) {
			var text=LoadStageConversation(2,0);
			var chara= LoadStageConversationChara(2,0);
			serifManager.EnableUpSerif(text,chara);
		}else if(isEndVolgEvent) {
			var text=LoadStageConversation(2,0);
			var chara= LoadStageConversationChara(2,0);
			serifManager.EnableUpSerif(text,chara);
		}
	}
	//ボルゲットのシリアス条件
	protected override void VolgSerif() {
		//ボルゲットのイベントが終了していない
		if(!isEndVolgEvent) {
			if(ConverSation==null)
				ConverSation = VolgEventSerif;
			ConverSation();
		}else{
			var text=LoadStageConversation(1,1);
			var chara= LoadStageConversationChara(1,1);
			serifManager.EnableUpSerif(text,chara);
		}
	}
	
	//フォルミートのイベント時のシリアス達
	void FolMeedHintEvent() {
		// Unlike Stage15, the text is set after the branch and the counter is not reset when the
		// talk closes.
		var text=LoadStageConversation(4,hintEventCount);
		var chara= LoadStageConversationChara(4,hintEventCount);
		var face= LoadStageFace(4,hintEventCount);
		if(hintEventCount==0) {
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty,GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		}else if(hintEventCount==GetSerifLength(4)){
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			isEndHintEvent = true;
			ConverSation = null;
		}serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
		hintEventCount++;
	}
	//鏡のイベント時のシリアス達
	void MirrorEvent() {
		var text=LoadStageConversation(3,mirrorEventCount);
		var chara= LoadStageConversationChara(3,mirrorEventCount);
		var face= LoadStageFace(3,mirrorEventCount);
		// The first call makes this the ConverSation, records the mirror tap that AnnounsWindow
		// needs and hides the character.
		if(mirrorEventCount==0) {
			ConverSation = MirrorEvent;
			isTapMirror = true;
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.HideChara();
			serifManager.EnableUpSerif(string.Empty,GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		}else if(mirrorEventCount==GetSerifLength(3)){
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			isEndMirrorEvent = true;
			ConverSation = null;
		}serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
		mirrorEventCount++;
	}
	//ボルゲットのイベント時のシリアス達
	void VolgEventSerif() {
		var text=LoadStageConversation(1,volgEventCount);
		var chara= LoadStageConversationChara(1,volgEventCount);
		var face= LoadStageFace(1,volgEventCount);
		serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
		if(volgEventCount==0) {
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.HideChara();
			serifManager.SetCharacter(chara);
			serifManager.EnableUpSerif(string.Empty,GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		}else if(volgEventCount==1){
			serifManager.HideNamePlate();
		}else if(volgEventCount==5) {
			StartCoroutine(Effect.Instance.FadingMoveRoom(btnManager.StateNo,5,()=>{VolgEventSerif();}));
		}else if(volgEventCount==GetSerifLength(1)) {
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			isEndVolgEvent = true;
			ConverSation = null;
		}volgEventCount++;
	}
	//一次ストーリー
	protected override void SetStartSerif() {
		// The text is applied after the branch, so the closing call also shows the line at index
		// GetSerifLength(0).
		var text=LoadStageConversation(0,startSerifCount);
		var chara= LoadStageConversationChara(0,startSerifCount);
		var face= LoadStageFace(0,startSerifCount);
		if(startSerifCount==0) {
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty,GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		}else if(startSerifCount==GetSerifLength(0)){
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			startEnd = true;
			ConverSation = null;
		}serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
		startSerifCount++;
	}
}
