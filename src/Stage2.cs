/*
 * Runs a stage built on a swipe puzzle and a handle pickup. After a 0.2 second start delay it
 * resumes any pending conversation. A horizontal swipe wider than judgeRange turns the upper step,
 * and BtnClose turns swiping off. GetHandle reveals the handle sprites once, and GetArm clears the
 * stage. The opening conversation advances one line per call and brings in Maria on its first
 * line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Stage2:GameManager {


	//-----------------------------------------------------------
	//field
	//outlook
	//本棚触れる用
	[SerializeField]private tk2dSprite shelfDoor;
	//上の足場（ステップ）
	[SerializeField]private tk2dSprite upMat;
	//持ち手を表示する対象
	[SerializeField]private tk2dSprite[] handle;
	//持ち手をはめる箱（絵画）の画像
	[SerializeField]private SpriteRenderer collectionPicture;
	//持ち手取得したか
	bool isGetHandle;
	//持ち手をはめいているか
	bool isSetHandle;
	//一次ストーリー取得
	string[] startSerif;
	//ストーリー終了済み
	bool startEnd;
	//お知らせウィンドウ表示済み（表示済みか判定したかったら変数を作りましょう）
	bool isShowAnnouns;
	//----------------------------------------------------------
	//method
	//タッチ
	//起動時動作
	IEnumerator LateSetSerif() {
		// ConverSation may be null here, which is why it is checked before it is called.
		yield return new WaitForSeconds(0.2f);
		if(ConverSation!=null)
			ConverSation();
	}
	protected override void TouchAction2D (Transform _hit)
	{
		if (_hit.name == "BtnClose") {
			playerAction.SwipeOFF( );
		}
	}
	//スワイプの判定
	protected override void JudgeSwipe ()
	{
		//左右
		if (MyMath.Abs (direction.x) > judgeRange)
			TurnStepMat ();
	}
	//上の足場を90度回す
	void TurnStepMat() {
		// Each swipe adds 90 degrees to the current z angle. Four swipes run 90, 180, 270, 360,
		// which brings the step back to where it started.
		Vector3 angles = upMat.transform.eulerAngles;
		upMat.transform.localRotation = Quaternion.Euler(0,0, angles.z + 90f);
	}
	//持ち手を表示する行為
	void GetHandle() {
		// isGetHandle makes this run only once. Handles that are already active are left as they
		// are.
		if(isGetHandle)
			return;
		for(int i=0;i<handle.Length;i++)
			if(!handle[i].ActiveSelf())
				handle[i].SetActive(true);
		isGetHandle = true;
	}
	//持ち手を持ち手枠にはめる動作
	IEnumerator SetHandle(Transform _hit) {
		
		yield return 0;
	}
	//木の枝を取る動作
	void GetArm() {
		StageClear();
	}

	//一次ストーリー
	protected override void SetStartSerif() {
		var text=LoadStageConversation(0,startSerifCount);
		var chara= LoadStageConversationChara(0,startSerifCount);
		var face= LoadStageFace(0,startSerifCount);
		serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
		// Maria is added on the first line, when startSerifCount is 0.
		if(startSerifCount==0) {
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty,GameTextData.CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
			//マリアを追加する
			serifManager.ShowMaria();
		}else if(startSerifCount==GetSerifLength(0)){
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			startEnd = true;
			ConverSation = null;
		}startSerifCount++;
	}
}
