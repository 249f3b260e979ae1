/*
 * Stage 7, built around a hat hand-over chain. The start dialogue grants item 0, and using
 * chara_hat during the character touch plays the hat event. The end of that event sets isPassHat,
 * which swaps the blood sprite, unlocks the Solcie dialogue and switches both touch overrides to
 * the after-event line. The keypad code hides the keypad, and the box behind it opens on the first
 * tap and clears the stage on the next. Every dialogue step shares the inherited ConverSation
 * delegate.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

//7話
public partial class Stage7: GameManager {
	//レシピ
	[SerializeField]
	private tk2dSprite hat = null;
	[SerializeField]
	private tk2dSprite pencil = null;
	[SerializeField]
	private tk2dSprite memohint = null;
	
	[SerializeField]
	private tk2dSprite tenkey;//テンキー
	[SerializeField]
	private tk2dSprite bgTenkeyBox;
	[SerializeField]
	private tk2dSprite tenkeyBox;
	
	//シュルツの流血
	[SerializeField]
	private tk2dSprite[] bgVolg = null;//シュルツの後ろに表示
	
	//sweet's hat
	[SerializeField]
	private tk2dSprite bgFolmeed= null;//視線を向ける対象
	
	private bool isOpenBox = false;
	
	//シュルツの流血
	private int judgeCount = 0;
	private bool isSwipe = false;
	private bool isClean = false;

	//ソルデ確認後のイベント
	private bool isEndSolcieEvent = false;
	private int solcieEventCount = 0;

	//パスした後のイベント
	private int passEventCount = 0;
	private bool isPassHat = false;
	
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
		MyExtention.SetActive(tenkey, false);//テンキーOFF
		serifManager.SetText(LoadCommomSerif(9));//開いたセリフ
	}

	/// <summary>
	/// Two-step box: the first tap opens it through OpenTenkeyBox, which sets isOpenBox, and only a
	/// later tap clears the stage.
	/// </summary>
	private void TapTenkeyBoxAction() {
		if (isOpenBox) {
			StageClear();
		} else {
			OpenTenkeyBox();
		}
	}
	
	private void OpenTenkeyBox() {
		isOpenBox = true;
		MyExtention.SetActive(bgTenkeyBox, false);
		MyExtention.SetActive(tenkeyBox, true);//開いた箱
	}
	
	private void OpenChildRoom(Transform _hit) {
		//鍵を使ったかどうか
		if (itemManager.UseItemCheck("st7_key")) {
			itemManager.UseItemViewDisable("st7_key");
			MyExtention.SetActive(_hit, false);//クリック禁止
			serifManager.SetText(LoadCommomSerif(9));//開いたセリフ
		}
	}
	
    private void GetPencil(Transform _hit) {
        itemManager.ItemGet(2, GameTextData.SoundSwitch.OFF, ItemManager.ScreenUp.On);
	    MyExtention.SetActive(_hit, false);
	}

	IEnumerator Rightmemo() {
		// Shows the memo hint renderer for 0.5 s, then hides it again.
		memohint.enabled = true;

        yield return new WaitForSeconds(0.5f);

		memohint.enabled = false;
	}
	
	private void GetKinfe(Transform _hit) {
		MyExtention.SetActive(_hit, false);
		itemManager.ItemGet(1, GameTextData.SoundSwitch.OFF, ItemManager.ScreenUp.On);
	}
	
	//システム側でアイテム取る強制イベントを起こして、バーっと獲得する
    private void GetHat() {
		itemManager.ItemGet(0, GameTextData.SoundSwitch.OFF, ItemManager.ScreenUp.On);
	}
	
	//soldiesイベント：平均的　右からセリフが出てくる　シュルツ＆ソルデ：ソルデ会話用の入力処理
	private void SolcieEvent() {
		// Runs only after the hat hand-over and only until its own table ends. Either guard leaves
		// ConverSation untouched.
		if (!isPassHat) return;
		if (isEndSolcieEvent) return;
		
		string _serif = LoadStageConversation(4, solcieEventCount);
		GameTextData.CharaName _chara = LoadStageConversationChara(4, solcieEventCount);
		GameTextData.CharaFaceType _face = LoadStageFace(4, solcieEventCount);
		
		serifManager.SetText(_serif);
		serifManager.SetCharacter(_chara);
		serifManager.SetCharaFace(_chara, _face);
		
		if (_chara == GameTextData.CharaName.Solcie) {
			serifManager.HideLeftChara();//左の表示を防ぐ
		}
		
		if (solcieEventCount == 0) {
			// The first call registers this method as the running step, so later advances keep
			// calling it and the counter moves on.
			ConverSation = SolcieEvent;
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty, GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		} else if (solcieEventCount == GetSerifLength(4)) {
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			isEndSolcieEvent = true;
			ConverSation = null;//一回だけ
		}
		
		//左の名前が出てくるのを防ぐ
		//ソルデのセリフだけ見せる
		if (solcieEventCount <= 4 && _chara == GameTextData.CharaName.Solcie) {
			serifManager.HideLeftNamePlate();
		}
		
		solcieEventCount++;
	}
	
	//帽子を渡すイベント：渡し終わるとシュルツの流血もイベントに変化する
	private void PassHatEvent() {
		string _serif = LoadStageConversation(2, passEventCount);
		GameTextData.CharaName _chara = LoadStageConversationChara(2, passEventCount);
		GameTextData.CharaFaceType _face = LoadStageFace(2, passEventCount);
		
		serifManager.SetText(_serif);
		serifManager.SetCharacter(_chara);
		serifManager.SetCharaFace(_chara, _face);
		
		// The first call takes chara_hat out of the item view. The last call, when the count
		// equals GetSerifLength(2), sets isPassHat and fades in the second blood sprite.
		if (passEventCount == 0) {
			setModeForGimmic = OnUpSerif.OFF;
			itemManager.UseItemViewDisable("chara_hat");//帽子を渡す
			serifManager.EnableUpSerif(string.Empty, GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		} else if (passEventCount == GetSerifLength(2)) {
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			isPassHat = true;
			ConverSation = null;//一回だけ
			FadeInVolg();
		}
		
		passEventCount++;
	}
	
	//2回目以降の調べたセリフ
	protected override void VolgSerif() {
		//Hatイベントをクリアしたかどうか
		if (isPassHat) {
			// A step is always assigned here, so any running conversation is replaced and the null
			// check below always passes.
			ConverSation = AfterEventSerif;
		} else {
			ConverSation = VolgOneSerif;
		}
		
		if (ConverSation != null) ConverSation();
	}
	
	private void VolgOneSerif() {
		string _serif = LoadStageConversation(1, 0);
		GameTextData.CharaName _chara = LoadStageConversationChara(1, 0);
		GameTextData.CharaFaceType _face = LoadStageFace(1, 0);
		serifManager.EnableUpSerif(_serif, _chara);
		serifManager.SetCharaFace(_chara, _face);
		
		ConverSation = null;
	}
	
	//2回目以降のフォルミードの画面タッチセリフ
	protected override void FolmeedSerif() {
		// With neither condition true, the delegate keeps what it holds, so a running conversation
		// advances. With nothing stored, nothing happens.
		if (isPassHat) {
			ConverSation = AfterEventSerif;
		} else if(itemManager.UseItemCheck("chara_hat")) {//ストーリーを進めるために必要かどうか
			ConverSation = PassHatEvent;
		}
		if (ConverSation != null) ConverSation();
	}
	
	//シュルツイベント後の調べた時のセリフ
	private void AfterEventSerif() {
		//イベント終了後に調べたセリフ、
		string _serif = LoadStageConversation(3, 0);
		GameTextData.CharaName _chara = LoadStageConversationChara(3, 0);
		GameTextData.CharaFaceType _face = LoadStageFace(3, 0);
		serifManager.EnableUpSerif(_serif, _chara);
		serifManager.SetCharaFace(_chara, _face);
		ConverSation = null;
	}

	//フォルミードのイベントに変化した時にシュルツの流血もイベントに変化するように
	private void FadeInVolg() {
		// Needs at least two entries. Entry 0 is hidden, and entry 1 is shown but set invisible
		// first, so the 0.8 s fade starts from clear.
		MyExtention.SetActive(bgVolg[0], false);
		MyExtention.SetActive(bgVolg[1], true);
		
		MyExtention.InVisible(bgVolg[1]);
		StartCoroutine(MyEffect.AlphaFade(bgVolg[1], 0.8f, 255f, null));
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
		} else if(startSerifCount  == 1){
			itemManager.ItemGet(0, GameTextData.SoundSwitch.OFF, ItemManager.ScreenUp.On);
			
			serifManager.SetText(_serif);
			serifManager.SetCharacter(_chara);
			
			serifManager.ShowChara();//ソルデで隠しているの解除
		} else if (startSerifCount == GetSerifLength(0)) {
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			startEnd = true;
			ConverSation = null;//一回だけ
		}
		
		startSerifCount++;
	}
}
