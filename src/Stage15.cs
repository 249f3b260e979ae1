/*
 * Runs a stage's escape sequence, from unlocking the rooms to choosing the ending. After a 0.2
 * second start delay it resumes any pending conversation, grants two items and takes the rock, eye
 * and event-picture references from uiManager. Doors open through item checks (the entrance key,
 * then the entrance door, and the prison door key) and through the tenkey answer. Conversations
 * advance one line per call through the ConverSation delegate, and GetKeyEvent, PlayEventSerif and
 * OutSideEvent all share eventSerifCount, so one must close before another starts. The return
 * button in room 0 ends the stage only after the key event: it gives the true end if
 * FindFadeOutEffect has set isEndFindEvent and the bad end otherwise.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class Stage15:GameManager {

	//------------------------------------------------------------------
	//field

	//outlook
	//光フラッシュ
	[SerializeField]private tk2dSprite lightFlush;
	//ドア
	[SerializeField]private tk2dSprite prisonDoor;
	//下り道ドアコライダー
	[SerializeField]private tk2dSprite stepTopDoorCollider;
	//テンキー描画オブジェクト（入れようか迷ったのでフィールド化しておく）
	[SerializeField]private tk2dSprite bgTenkey;

	//本棚
	[SerializeField]private tk2dSprite masterRoomShelf;

	//炎オブジェクト
	[SerializeField]private GameObject fire;
	[SerializeField]private UISprite rock;
	//道中のイベント画像
	[SerializeField]private UI2DSprite[]eventPicture;
	//フォルの恐怖の顔
	[SerializeField]private UISprite folEye;
	//焼ける前の窓と焼けた窓
	[SerializeField]private SpriteRenderer[] burnBg;
	//火で燃える前のドア
	[SerializeField]private tk2dSprite bgDoor;
		
	//玄関キーを開けたかどうか
	bool isOpenKey;
	//監禁されている部屋のドアを開けたかどうか
	bool isOpenPrisonDoor;
	//キーを取得したときのイベント終了済み
	bool isEndGetKeyEvent;
	//外に出たセリフ終了済み
	bool isEndOutSideEvent;
	//フォルの恐怖の顔セリフ終了済み
	bool isEndFindEvent;
	
	//一次ストーリー取得
	string[] startSerif;
	//ストーリー終了済み
	bool startEnd;
	//お知らせウィンドウ表示済み（表示済みか判定したかったら変数を作りましょう）
	bool isShowAnnouns;
	//-------------------------------------------------------------------
	//Method
	
	//起動時動作
	IEnumerator LateSetSerif() {
		// ConverSation may be null here, which is why it is checked before the pending
		// conversation is resumed.
		yield return new WaitForSeconds(0.2f);
		if(ConverSation!=null)
			ConverSation();
		// Grants items 0 and 1 silently, with no sound and no screen pop-up.
		for(int i=0;i<2;i++)
			itemManager.ItemGet(i,GameTextData.SoundSwitch.OFF,ItemManager.ScreenUp.OFF);
		 // The serialized references are replaced by uiManager's objects. uiManager.EventPicture
		 // must have at least eventPicture.Length entries.
		 rock=uiManager.Rock;
		folEye = uiManager.FolEye;
		for(int i=0;i<eventPicture.Length;i++)
			eventPicture[i] = uiManager.EventPicture[i];
	}
	//窓を開けたときの動作
	void GotoHappyEnd() {
		// Input is blocked and fadeAnime goes from invisible white to 255 over 2 seconds. Only in
		// the callback is tk2dFade made black and visible and faded back to 0 over 1.2 seconds,
		// while the room moves to 4.
		btnManager.EnableDefence();
		if(!uiManager.fadeAnime.ActiveSelf())
			uiManager.fadeAnime.SetActive(true);
		uiManager.fadeAnime.White();
		uiManager.fadeAnime.InVisible();
		StartCoroutine(MyEffect.AlphaFade(uiManager.fadeAnime,2,255,()=>{
			//点灯
			tk2dFade.Black();
			tk2dFade.Visible();
			StartCoroutine(MyEffect.AlphaFade(tk2dFade,1.2f,0,null));
			btnManager.GimmicClose(false);
			btnManager.OptionalRroomToMove(btnManager.StateNo,4,GameTextData.SoundSwitch.OFF);
		}));
	}
	//玄関キーで玄関ドアを開けるギミック
	void OpenEntraceKey(Transform _hit) {
		//キーを使います
		if(itemManager.UseItemCheck("st10_key_2")) {
			itemManager.UseItemViewDisable("st10_key_2");
			_hit.SetActive(false);
			isOpenKey = true;
			serifManager.SetText(LoadCommomSerif(9));
		}
	}
	//玄関ドアが開くギミック
	void OpenEntranceDoor(Transform _hit) {
		//キーを開けていない時は処理を読まない
		if(!isOpenKey)
			return;
		//ドアを開けます
		_hit.SetActive(false);
		// burnBg is indexed at 0, 1 and 2 in this class, so it needs at least three entries.
		burnBg[1].SetActive(true);
	}
	//フォルの恐怖の顔部屋のキーを開けるギミック
	void RemovePrisonDoorKey(Transform _hit) {
		//キーを使います
		if(itemManager.UseItemCheck("st15_rouya_key")) {
			// Once the key is used, the lock is hidden and VailCollider is called on prisonDoor so
			// the door itself can be touched.
			_hit.SetActive(false);
			itemManager.UseItemViewDisable("st15_rouya_key");
			prisonDoor.VailCollider();
			serifManager.EnableUpSerif(LoadCommomSerif(9),GameTextData.CharaName.O_gami);
		}
	}

	//キーを探しに行くシステム
	IEnumerator LetsFindKeyPlace() {
		string preText = serifManager.WordsText.text;
		btnManager.EnableDefence();
		serifManager.SetText(LoadStageSerif(4));
		yield return new WaitForSeconds(1.2f);
		serifManager.SetText(preText);
		btnManager.DisableDefece();
	}
	//外に出るシステム
	IEnumerator GoToOutSide() {
		// The room switch to 7 happens while the screen is faded to 255, so the change is hidden.
		// Fade-out takes 0.6 seconds and fade-in 0.8 seconds.
		btnManager.EnableDefence();

		//フェードアウト
		yield return StartCoroutine(MyEffect.AlphaFade(tk2dFade,0.6f,255,null));

		//処理できなくするべきものを殺す
		btnManager.GimmicClose(false);
		btnManager.OptionalRroomToMove(btnManager.StateNo,7,GameTextData.SoundSwitch.OFF);

		//フェードイン
		yield return StartCoroutine(MyEffect.AlphaFade(tk2dFade,0.8f,0,null));

		// ConverSation is assigned before the call, so later advances keep running OutSideEvent.
		// The call shows its first line at once.
		ConverSation = OutSideEvent;
		ConverSation();

		btnManager.DisableDefece();

	}
	protected override void TouchAction2D (Transform _hit)
	{
		// Only BtnReturn pressed while in state 0 reaches EntraceEvent.
		if (_hit.name == "BtnReturn") {
			if (btnManager.StateNo == 0) {
				//イベントが終了しているか
				EntraceEvent (); 

			}
		} 
	}
	//脱出成功
	void GoTrueEnd() {
		// Hides every button in btnManager.btn and locks the UI buttons.
		for(int i=0;i<btnManager.btn.Length;i++)
			btnManager.btn[i].SetActive(false);
		btnManager.InVailUIBtns();
		itemManager.DisableItemBoxProtect();
	}
	//テンキー回答チェック
	protected override void AnswerCheckForTenkey() {
		// SequenceEqual compares the two sequences element by element, in order and by length. An
		// answer of {1,2,3} matches taps {1,2,3} but not {3,2,1} or {1,2}.
		if(tenkeyAnswer.SequenceEqual(tapTenkeyCount))
			MatchTenkey();
		else
			StartCoroutine(UnMatcTenkey());
	}
	//正解動作、ギミック上の動きです
	protected override void MatchTenkey() {
		// After the base handling, the tenkey is disabled and the shelf collider is enabled, so
		// the shelf becomes touchable.
		base.MatchTenkey();
		TenkeyInVail();
		masterRoomShelf.VailCollider();
		serifManager.SetText(LoadCommomSerif(9));
	}
	//玄関が開けているか確認するシステム
	void EntraceEvent() {
		//キーの取得イベントが終了しているか
		if(!isEndGetKeyEvent)
			return;
		//フォルの恐怖の顔の部屋を見たか
		if(isEndFindEvent)
			//見たのでトゥルーエンド
			ConverSation = TrueEndEvent;
		else
			//見ていないのでバッドエンド
			ConverSation = BadEndEvent;
		// ConverSation was just set to one of two methods, so it is non-null here, and the call
		// shows that ending's first line.
		if(ConverSation!=null)
			ConverSation();
	}
	//火を燃やすギミック演出
	IEnumerator BurnEffet() {
		// Input stays blocked through the white flash. The burnt views burnBg[0] and burnBg[2]
		// replace bgDoor, and eventPicture[1] fades in over a black tk2dFade before the fire
		// appears.
		btnManager.EnableDefence();
		yield return StartCoroutine(MyEffect.WhiteFlush(tk2dFade,10));
		//燃えたウィンドウに切り替える
		burnBg[0].SetActive(true);
		burnBg[2].SetActive(true);
		bgDoor.SetActive(false);
		
		//フェードオブジェクトを見えるようにしておく
		tk2dFade.SetActive(true);
		tk2dFade.Black();
		yield return StartCoroutine(MyEffect.AlphaFade(eventPicture[1],0.6f,255,null));
		//炎を表示する
		fire.SetActive(true);
		btnManager.DisableDefece();
	}
	//イベントピクチャーを変えるシステム
	void ChangeEventPicture(int _no) {
		// _no must be a valid index into eventPicture. The picture fades in to 255 over 0.6
		// seconds.
		StartCoroutine(MyEffect.AlphaFade(eventPicture[_no],0.6f,255,null));
	}
	/// <summary>
	/// Blocks input for one second while the rock animation plays.
	/// </summary>
	IEnumerator PlayFallRock() {
		btnManager.EnableDefence();
		rock.PlayAnime();
		yield return new WaitForSeconds(1.00f);
		btnManager.DisableDefece();

	}
	//イベント画像をすべてフェードアウトさせるシステム
	void FadeOutPictures() {
		
		//非表示化
		for(int i=0;i<eventPicture.Length;i++)
			eventPicture[i].SetActive(false);
		//フェードオブジェクトをフェードアウトする
		StartCoroutine(MyEffect.AlphaFade(tk2dFade,0.6f,0,null));
		// Both fades start without waiting on each other. The rock is deactivated only when its
		// 0.3 second fade ends.
		StartCoroutine(MyEffect.AlphaFade(rock,0.3f,0,()=>{rock.SetActive(false);}));
	}
	//キーを取得した時の演出
	void GetKeyEvent() {
		// Shows line eventSerifCount of conversation 3 on each call. The first call makes itself
		// the ConverSation. The call where the count equals GetSerifLength(3) still shows that
		// index, then sets isEndGetKeyEvent, resets the counter and returns before the increment.
		// For a length of 2, calls show 0, 1 and 2, and the third call closes.
		var text=LoadStageConversation(3,eventSerifCount);
		var chara= LoadStageConversationChara(3,eventSerifCount);
		var face= LoadStageFace(3,eventSerifCount);
		serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
		if(eventSerifCount==0) {
			ConverSation = GetKeyEvent;
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty,GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		}else if(eventSerifCount==GetSerifLength(3)){
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			isEndGetKeyEvent = true;
			eventSerifCount = 0;
			ConverSation = null;
			return ;
		}eventSerifCount++;
	}
	//脱出のセリフ達、最後に次へ
	void TrueEndEvent() {
		// Only on the call that closes conversation 4 are the buttons hidden and the stage
		// cleared.
		if(PlayEventSerif(4)) {
			GoTrueEnd();
			StageClear();
		}
	}
	//脱出失敗のセリフ達、最後にバッドエンドへ
	void BadEndEvent() {
		// After conversation 5 closes, fadeAnime goes to 255 over 2 seconds and then the BadEnd
		// scene is loaded.
		if(PlayEventSerif(5))
			StartCoroutine(MyEffect.AlphaFade(uiManager.fadeAnime,2f,255f,()=>{Application.LoadLevel("BadEnd");}));
	}
	// One line of conversation _no a call, as in GetKeyEvent; true on the call that closes it.
	bool PlayEventSerif(int _no) {
		var text=LoadStageConversation(_no,eventSerifCount);
		var chara= LoadStageConversationChara(_no,eventSerifCount);
		var face= LoadStageFace(_no,eventSerifCount);
		serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
		// Unlike GetKeyEvent, this method does not assign ConverSation on the first call, so the
		// caller must already have set it, as EntraceEvent does.
		if(eventSerifCount==0) {
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty,GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		}else if(eventSerifCount==GetSerifLength(_no)){
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			eventSerifCount = 0;
			ConverSation = null;
			return true;
		}eventSerifCount++;
		return false;
	}
	//外に出たときのセリフ達
	void OutSideEvent() {
		// Follows the same pattern for conversation 2 and sets isEndOutSideEvent on close.
		// GoToOutSide has already made it the ConverSation.
		var text=LoadStageConversation(2,eventSerifCount);
		var chara= LoadStageConversationChara(2,eventSerifCount);
		var face= LoadStageFace(2,eventSerifCount);
		serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
		if(eventSerifCount==0) {
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty,GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		}else if(eventSerifCount==GetSerifLength(2)){
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			isEndOutSideEvent = true;
			eventSerifCount = 0;
			ConverSation = null;
			return ;
		}eventSerifCount++;		
	}
	//怖い顔発見演出
	IEnumerator FindFadeEffect() {
		// Each step waits for the one before it: black tk2dFade to 255, then eventPicture[0], then
		// folEye, each over 0.3 seconds.
		btnManager.EnableDefence();
		//フェードでフェードオブジェクトを表示する
		tk2dFade.Black();
		tk2dFade.InVisible();
		yield return StartCoroutine(MyEffect.AlphaFade(tk2dFade,0.3f,255,null));
		if(!eventPicture[0].ActiveSelf())
			eventPicture[0].SetActive(true);
		yield return StartCoroutine(MyEffect.AlphaFade(eventPicture[0],0.3f,255,null));
		yield return StartCoroutine(MyEffect.AlphaFade(folEye,0.3f,255,null));
		btnManager.DisableDefece();
	}
	//フォルの、恐怖の顔発見演出終了演出
	IEnumerator FindFadeOutEffect() {
		// Reverses FindFadeEffect's order. isEndFindEvent is set only after every fade ends, and
		// it decides between the true and bad ends.
		btnManager.EnableDefence();
		yield return StartCoroutine(MyEffect.AlphaFade(folEye,0.3f,0,null));
		yield return StartCoroutine(MyEffect.AlphaFade(eventPicture[0],0.3f,0,null));
		yield return StartCoroutine(MyEffect.AlphaFade(tk2dFade,0.3f,0,null));
		if(eventPicture[0].ActiveSelf())
			eventPicture[0].SetActive(false);
		isEndFindEvent = true;
		btnManager.DisableDefece();
	}
	//一次ストーリー
	protected override void SetStartSerif() {
		// Conversation 0 is driven by startSerifCount. On the closing call startEnd is set, and
		// the counter is still incremented, not reset.
		var text=LoadStageConversation(0,startSerifCount);
		var chara= LoadStageConversationChara(0,startSerifCount);
		var face= LoadStageFace(0,startSerifCount);
		serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
		if(startSerifCount==0) {
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty,GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		}else if(startSerifCount==GetSerifLength(0)){
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			startEnd = true;
			ConverSation = null;
		}startSerifCount++;
	}

	protected override void St10KeySerif() {
		serifManager.SetO_Gami();
		serifManager.SetText(LoadStageSerif(3));
	}
}
