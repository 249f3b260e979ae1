/*
 * Drives a stage from the pointer. On a press it sends the hit, unless the defence layer is up: a
 * 2D collider goes to the UI path, and a 3D collider goes to a message named by the object's tag.
 * On release it turns the drag into a swipe. ConverSation holds the step that each advance-button
 * tap runs; SetStartSerif walks conversation 0 and sets ConverSation to null when the conversation
 * ends. Subclasses fill in the virtual hooks for 2D taps, swipes and keypad checks. The text comes
 * from TextTable, keyed by the current scene's name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameTextData;

/// <summary>
/// The base of every stage: it reads the player's taps and swipes, runs the conversations
/// through ConverSation, and holds what the stages share (keypad, items, collections, clear).
/// </summary>
public class GameManager : MonoBehaviour {
	/// <summary>
	/// On lets 3D gimmicks take taps; OFF is set while a conversation runs.
	/// </summary>
	public enum OnUpSerif { On, OFF }

	[SerializeField] protected BtnManager btnManager;
	[SerializeField] protected SerifManager serifManager;
	[SerializeField] protected ItemManager itemManager;
	[SerializeField] protected PlayerAction playerAction;
	[SerializeField] protected UIManager uiManager;
	[SerializeField] protected tk2dSprite tk2dFade;

	//テンキー
	[SerializeField] protected tk2dSprite[] tenkeyBtn;
	[SerializeField] protected int[] tenkeyAnswer;
	/// <summary>
	/// Holds the tapped digits themselves, in order, not a count.
	/// </summary>
	protected List<int> tapTenkeyCount = new List<int>();
	protected bool isTenkeyMatch;

	//会話
	protected Action ConverSation;
	/// <summary>
	/// Index of the next line of conversation 0 to show.
	/// </summary>
	protected int startSerifCount;
	protected int eventSerifCount;
	//会話中はギミックを触れない
	protected OnUpSerif setModeForGimmic = OnUpSerif.On;

	//スワイプ
	protected Vector2 direction;
	[SerializeField] protected float judgeRange = 50f;
	private Vector2 touchPos;

	/// <summary>
	/// ConverSation is set first, so the first advance tap starts the opening conversation.
	/// </summary>
	protected virtual void Start() {
		ConverSation = SetStartSerif;
		StartCoroutine("LateSetSerif");
	}

	/// <summary>
	/// A tap that hits a UI collider is a UI tap, one that hits a scene collider a gimmick tap;
	/// nothing is reached while the defence layer is up.
	/// </summary>
	protected virtual void Update() {
		if (Input.GetMouseButtonDown(0)) {
			// Recorded even while the defence layer is up, so the swipe on release still measures
			// from this press.
			touchPos = Input.mousePosition;
			if (!btnManager.isDefence) {
				Touch();
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			// In screen pixels: a press at (100, 200) released at (160, 190) gives (60, -10).
			direction = (Vector2)Input.mousePosition - touchPos;
			if (playerAction.isSwipe) {
				JudgeSwipe();
			}
		}
	}
	private void Touch() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit2D hit2D = Physics2D.GetRayIntersection(ray);
		RaycastHit hit;
		// A 2D hit wins, so a UI element in front of a scene object takes the tap.
		if (hit2D.collider != null) {
			TouchUI(hit2D.transform);
		} else if (Physics.Raycast(ray, out hit) && setModeForGimmic == OnUpSerif.On) {
			TouchAction(hit.transform);
		}
	}
	private void TouchUI(Transform _hit) {
		// The advance button uses up the tap, and none of the handlers below sees it.
		if (_hit == serifManager.AdbanceBtn.transform) {
			if (ConverSation != null) {
				ConverSation();
			}
			return;
		}
		// The same hit goes to all three; TouchBtn ignores names it does not know, and SelectItem
		// ignores anything that is not a slot.
		TouchAction2D(_hit);
		btnManager.TouchBtn(_hit);
		itemManager.SelectItem(_hit);
	}
	/// <summary>
	/// The object's tag names the message: the stage's gimmick, a line, or one of the generic
	/// ones below.
	/// </summary>
	protected void TouchAction(Transform _hit) {
		// SendMessage also reaches private methods, which is how GetItem, Tenkey and GetCollection
		// below get called; a tag with no matching method is ignored.
		SendMessage(_hit.tag, _hit, SendMessageOptions.DontRequireReceiver);
	}
	protected virtual void TouchAction2D(Transform _hit) {
	}
	protected virtual void JudgeSwipe() {
	}

	#region Clear
	protected void StageClear() {
		uiManager.ClearBtns.SetActive(true);
		uiManager.ShowJoint();
	}
	protected void Match() {
		StartCoroutine("OpenClock");
	}
	#endregion

	#region Item
	private void GetItem(Transform _hit) {
		_hit.SetActive(false);
		// The item number is the position of the object's name in the scene's ItemName row, so
		// Stage9's st9_key gives 0; the name must be in that row.
		itemManager.ItemGet(Array.IndexOf(TextTable.ItemName[MyAction.GetSceneName()], _hit.name), SoundSwitch.ON, ItemManager.ScreenUp.On);
	}
	#endregion

	#region Tenkey
	//一つの数字ずつ、答えの桁数まで
	private void Tenkey(Transform _hit) {
		// A hit named tenkeyBtn7 adds 7.
		tapTenkeyCount.Add(MyEffect.GetObjectNo(_hit, "tenkeyBtn".Length));
		// The list is not cleared here; UnMatcTenkey clears it after a wrong code.
		if (tapTenkeyCount.Count == tenkeyAnswer.Length) {
			AnswerCheckForTenkey();
		}
	}
	//答え合わせは各ステージで
	protected virtual void AnswerCheckForTenkey() {
	}
	protected virtual void MatchTenkey() {
		isTenkeyMatch = true;
	}
	protected void TenkeyInVail() {
		for (int index = 0; index < tenkeyBtn.Length; index++) {
			tenkeyBtn[index].InVailCollider();
		}
	}
	/// <summary>
	/// The keypad stops for half a second with the wrong-code line, then takes a new code.
	/// </summary>
	protected IEnumerator UnMatcTenkey() {
		// The keys are switched off first, so taps during the wait are not added to the list.
		TenkeyInVail();
		serifManager.SetText(LoadCommomSerif(5));
		yield return new WaitForSeconds(0.5f);
		tapTenkeyCount.Clear();
		for (int index = 0; index < tenkeyBtn.Length; index++) {
			tenkeyBtn[index].VailCollider();
		}
	}
	#endregion

	#region Collection
	private void GetCollection(Transform _hit) {
		_hit.SetActive(false);
		// The text after "collection" must name a Collection value; collectionPen gives
		// Collection.Pen, and an unknown suffix makes Enum.Parse throw.
		GetCollection((Collection)Enum.Parse(typeof(Collection), _hit.name.Substring("collection".Length)));
	}
	protected void GetCollection(Collection _collection) {
		// Goes into PlayerPrefs as key CollectionPen with value 1, so it lasts beyond the scene.
		PlayerPrefs.SetInt("Collection" + _collection, 1);
	}
	protected bool CheckCompleteCollection() {
		// A key that was never set reads 0, so all five pieces must have been collected.
		return Enum.GetValues(typeof(Collection)).Cast<Collection>().All(c => PlayerPrefs.GetInt("Collection" + c) == 1);
	}
	#endregion

	#region Serif
	private Serif[] Conversation(int _no) {
		return TextTable.Conversation[MyAction.GetSceneName()][_no];
	}
	protected string LoadStageConversation(int _no, int _count) {
		return Conversation(_no)[_count].text;
	}
	protected CharaName LoadStageConversationChara(int _no, int _count) {
		return Conversation(_no)[_count].chara;
	}
	protected CharaFaceType LoadStageFace(int _no, int _count) {
		return Conversation(_no)[_count].face;
	}
	/// <summary>
	/// The last index of conversation _no: the call at that count still shows a line and closes it.
	/// </summary>
	protected int GetSerifLength(int _no) {
		// Stage1's first conversation has three lines, which gives 2.
		return Conversation(_no).Length - 1;
	}
	protected string LoadStageSerif(int _no) {
		return TextTable.StageSerif[MyAction.GetSceneName()][_no];
	}
	protected string LoadCommomSerif(int _no) {
		return TextTable.CommonSerif[_no];
	}

	//一次ストーリー
	protected virtual void SetStartSerif() {
		var text = LoadStageConversation(0, startSerifCount);
		var chara = LoadStageConversationChara(0, startSerifCount);
		var face = LoadStageFace(0, startSerifCount);
		serifManager.SetText(text);
		serifManager.SetCharacter(chara);
		serifManager.SetCharaFace(chara, face);
		// The first call also locks gimmicks and opens the speech panel and the advance button.
		if (startSerifCount == 0) {
			setModeForGimmic = OnUpSerif.OFF;
			serifManager.EnableUpSerif(string.Empty, CharaName.O_gami);
			serifManager.EnabledAdbanceBtn();
		} else if (startSerifCount == GetSerifLength(0)) {
			setModeForGimmic = OnUpSerif.On;
			serifManager.DisabledAdbanceBtn();
			// After this, advance taps reach nothing until a new step is set.
			ConverSation = null;
		}
		startSerifCount++;
	}

	//キャラクターを調べたセリフ
	protected virtual void FolmeedSerif() {
		// CommonSerif 1 to 4 are the characters' own lines.
		serifManager.EnableUpSerif(LoadCommomSerif(1), CharaName.Folmeed);
	}
	protected virtual void VolgSerif() {
		serifManager.EnableUpSerif(LoadCommomSerif(2), CharaName.Volg);
	}
	protected virtual void SolcieSerif() {
		serifManager.EnableUpSerif(LoadCommomSerif(3), CharaName.Solcie);
	}
	protected virtual void MariaSerif() {
		serifManager.EnableUpSerif(LoadCommomSerif(4), CharaName.Maria);
	}

	//オブジェクトを調べたセリフ
	private void ObjectSerif(int _no) {
		// The speaker is set to O_gami before the text.
		serifManager.SetO_Gami();
		serifManager.SetText(LoadCommomSerif(_no));
	}
	/// <summary>
	/// The number indexes CommonSerif: 6 gives "A big cake.".
	/// </summary>
	protected virtual void St3CakeSerif() { ObjectSerif(6); }
	protected virtual void St3KinfeSerif() { ObjectSerif(7); }
	protected virtual void St6MeetSerif() { ObjectSerif(8); }
	protected virtual void St10LeftLampSerif() { ObjectSerif(10); }
	protected virtual void St10RightLampSerif() { ObjectSerif(11); }
	protected virtual void St10BallSerif() { ObjectSerif(12); }
	protected virtual void St10KeySerif() { ObjectSerif(13); }
	protected virtual void St11LeftNailSerif() { ObjectSerif(14); }
	protected virtual void St11RightNailSerif() { ObjectSerif(15); }
	protected virtual void St11BornSerif() { ObjectSerif(16); }
	protected virtual void St12BottleSerif() { ObjectSerif(17); }
	protected virtual void St12BookSerif() { ObjectSerif(18); }
	protected virtual void St13DustInBoxSerif() { ObjectSerif(19); }
	protected virtual void St14HexaBoxSerif() { ObjectSerif(20); }
	#endregion
}
