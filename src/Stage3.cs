/*
 * Runs a clock puzzle stage. Each tap moves a clock pin one 30-degree step through the twelve
 * angles, wrapping back to 0. Every tap checks both step counts against the serialized answers and
 * calls Match when they agree. OpenClock reveals the lower clock in timed steps. st3_key opens the
 * kitchen, where the knife is picked up as item 1. The opening conversation grants item 0 and
 * shows Maria on its closing line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Stage3:GameManager {

	//----------------------------------------------------------
	[SerializeField]private tk2dSprite bgCake;
	[SerializeField]private tk2dSprite upCake;
	//------------------------------------------------------------------
	//outlook
	//針と、針を回すボタン一式
	[SerializeField]private tk2dSprite[] clockPin;
	[SerializeField]private tk2dSprite[] clockPinBtn;
	//不自然な時計
	[SerializeField]private tk2dSprite clockShelfDoor;

	//短針の答え
	[SerializeField]float shortPinAnswer;
	//長針の答え
	[SerializeField]float longPinAnswer;

	//下の時計を開けているか
	bool isOpenClock;
	//角度達
	readonly float[]angle = new float[] {0,30,60,90,120,150,180,210,240,270,300,330};
	//針を進めた回数
	readonly int[]tapCount = new int[2];
	//ケーキを切ったかどうか
	bool isCutCake;

	//一次ストーリー取得
	string[] startSerif;
	//ストーリー終了済み
	bool startEnd;
	//お知らせウィンドウ表示済み（表示済みか判定したかったら変数を作りましょう）
	bool isShowAnnouns;

	//---------------------------------------------------------------------
	//method
	//起動時動作
	IEnumerator LateSetSerif() {
		yield return new WaitForSeconds(0.2f);
		if(ConverSation!=null)
			ConverSation();
	}

	protected override void TouchAction2D(Transform _hit) {

	}
	//時計を回すギミック、短針
	void MoveShortPin() {
		// The count wraps at twelve: from 11 a tap gives 12, which resets to 0, so angle[0] is
		// used. The negative angle turns the pin clockwise, so count 3 sets z to -90.
		tapCount[0]++;
		if(tapCount[0]==angle.Length)
			tapCount[0] = 0;
		clockPin[0].transform.localRotation = Quaternion.Euler(0,0,-angle[tapCount[0]]);
		AnswerChecker();
	}
	//長針
	void MoveLongPin() {
		tapCount[1]++;
		if(tapCount[1]==angle.Length)
			tapCount[1] = 0;
		clockPin[1].transform.localRotation = Quaternion.Euler(0, 0, -angle[tapCount[1]]);
		AnswerChecker();
	}
	void AnswerChecker() {
		// The answers are compared with step counts, not degrees. A shortPinAnswer of 3 matches a
		// short pin at 90 degrees, and Match runs on every tap that lands on both answers.
		if(shortPinAnswer==tapCount[0]&&longPinAnswer==tapCount[1])
			Match();
	}
	//時計を表示する行為ギミック
	IEnumerator OpenClock() {
		// isOpenClock is set first. Then, in 0.5 second steps, the gimmick closes, UpUnderClock
		// runs and the shelf door fades out over 0.8 seconds before it is deactivated.
		isOpenClock = true;
		yield return new WaitForSeconds(0.5f);
		btnManager.GimmicClose(false);
		yield return new WaitForSeconds(0.5f);
		btnManager.GimmicAction("UpUnderClock",GameTextData.SoundSwitch.OFF);
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(MyEffect.AlphaFade(clockShelfDoor,0.8f,0,null));
		clockShelfDoor.SetActive(false);
	}
	//足を取る動作
	void GetLeg() {
		StageClear();
	}

	//左の部屋のドアが開く動作
	void OpenKitchenRoom(Transform _hit) {
		if(itemManager.UseItemCheck("st3_key")) {
			itemManager.UseItemViewDisable("st3_key");
			_hit.SetActive(false);
			serifManager.SetText(LoadCommomSerif(9));
		}
	}
	//キッチンの包丁取得ギミック
	void GetKinfe(Transform _hit) {
		// Takes item 1 with sound and the on-screen pop-up.
		_hit.SetActive(false);
		//アイテム取得
		itemManager.ItemGet(1,GameTextData.SoundSwitch.ON,ItemManager.ScreenUp.On);
	}
	//一次ストーリー
	protected override void SetStartSerif() {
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
			//マリアを追加する
			itemManager.ItemGet(0,GameTextData.SoundSwitch.OFF,ItemManager.ScreenUp.On);
			serifManager.ShowMaria();

			startEnd = true;
			ConverSation = null;
		}
		serifManager.SetText(text);serifManager.SetCharacter(chara);serifManager.SetCharaFace(chara,face);
			startSerifCount++;
	}
	protected override void St3CakeSerif() {
		if(isCutCake) 
			serifManager.SetText(LoadStageSerif(5));
		else
			base.St3CakeSerif();
	}

}
