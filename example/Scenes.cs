/*
 * Fills the harness tables that describe each scene before anything loads, which is why Program
 * calls Setup before the first Load. The tables hold the build order, the component types put in
 * each scene, field values keyed by scene, component and field name, and lists of object names per
 * scene. The loop gives every stage the same components and the same base hidden list. The calls
 * after it add each stage's own values, and Hide extends the base list, so Hide only works after
 * the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes as the editor would hold them: the build list, the components of each scene's
/// root objects, the inspector values the jobs need, and what starts hidden, untappable or unseen.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Enumerable.Range(1, 15) gives 1 to 15, so the names run Stage1 to Stage15 with no Stage0.
	/// </summary>
	public static readonly string[] Stages = Enumerable.Range(1, 15).Select(n => "Stage" + n).ToArray();

	public static void Setup() {
		// Order: Title, Opening, the fifteen stages, then HappyEnd, Ending and BadEnd, which makes
		// twenty scenes.
		Harness.BuildList = new[] { "Title", "Opening" }.Concat(Stages).Concat(new[] { "HappyEnd", "Ending", "BadEnd" }).ToArray();
		// Title gets an empty component list.
		Harness.Scenes["Title"] = new Type[0];
		Harness.Scenes["Opening"] = new[] { typeof(Opening) };
		Harness.Scenes["HappyEnd"] = new[] { typeof(HappyEndManager) };
		Harness.Scenes["Ending"] = new[] { typeof(Ending) };
		Harness.Scenes["BadEnd"] = new[] { typeof(BadEndManager) };
		foreach (string stage in Stages) {
			// The first type is the class named exactly like the stage, looked up in GameManager's
			// assembly; GetType returns null when no such class exists there.
			Harness.Scenes[stage] = new[] { typeof(GameManager).Assembly.GetType(stage), typeof(BtnManager), typeof(SerifManager), typeof(ItemManager), typeof(PlayerAction),
				typeof(UIManager), typeof(StageManager), typeof(Effect), typeof(AdManager) };
			// These are the names BtnManager.TouchBtn compares against.
			Harness.Inspector[(stage, "BtnManager", "btn")] = new[] { "BtnLeft", "BtnRight", "BtnReturn", "BtnClose" };
			// Every stage starts from this one list; HappyEnd gets its own list directly, because
			// the loop never sets it.
			Harness.Hidden[stage] = new[] { "clearBtns", "announs", "uiInput", "hint", "hintObj", "adbanceBtn", "screenUpItem", "maria" };
		}
		// The number of digits sets how many keypad taps GameManager.Tenkey collects before it
		// checks; Stage5's four digits are checked on the fourth tap.
		Tenkey("Stage5", 5, 2, 8, 1);
		Tenkey("Stage7", 3, 1, 4);
		Tenkey("Stage8", 0, 9, 2, 6);
		Tenkey("Stage10", 7, 7, 3);
		Tenkey("Stage12", 4, 0, 6, 2);
		Tenkey("Stage14", 6, 1, 9);
		Tenkey("Stage15", 2, 5, 5, 0);
		// Stored as floats, unlike the keypad answers, which are int arrays.
		Harness.Inspector[("Stage3", "Stage3", "shortPinAnswer")] = 3f;
		Harness.Inspector[("Stage3", "Stage3", "longPinAnswer")] = 6f;
		Harness.Inspector[("Stage3", "BtnManager", "gimmic")] = new[] { "UpUnderClock" };
		Harness.Inspector[("Stage9", "Stage9", "itemKey")] = "st9_key";
		Harness.Inspector[("Stage10", "Stage10", "itemKinfe")] = "st10_knife";
		Harness.Inspector[("Stage2", "Stage2", "handle")] = new[] { "handle0", "handle1" };
		Harness.Inspector[("HappyEnd", "HappyEndManager", "serif")] = new List<string> { "The town was bright again.", "We walked home together." };
		Harness.Inspector[("BadEnd", "BadEndManager", "serif")] = new List<string> { "The door would not open.", "The house kept us.", "No one came." };

		Hide("Stage1", "announsArrow1", "announsArrow2");
		Hide("Stage2", "handle0", "handle1");
		Hide("Stage7", "tenkeyBox", "bgVolg1");
		Hide("Stage6", "itemMeet");
		Hide("Stage9", "pictureFrame1");
		Hide("Stage10", "lampLight0", "lampLight1", "bgFolmeed");
		Hide("Stage15", "eventPicture0", "burnBg0", "burnBg1", "burnBg2", "fire");
		Harness.Hidden["HappyEnd"] = new[] { "adbance" };
		Harness.Transparent["HappyEnd"] = new[] { "picture1", "lastText", "logo0", "logo1", "btnFrame" };
		Harness.Transparent["BadEnd"] = new[] { "logo", "btnFrame" };
		// Gives resultBtns0 up to one below Harness.ArrayLength, followed by the two named
		// backgrounds.
		Harness.Transparent["Ending"] = Names("resultBtns").Concat(new[] { "bgCastleTown", "resultBg" }).ToArray();
		Harness.Transparent["Stage4"] = new[] { "announsLight" };
		Harness.Transparent["Stage5"] = new[] { "hintMark" };
		Harness.Transparent["Stage15"] = new[] { "eventPicture1", "folEye" };
		Harness.Untappable["HappyEnd"] = Names("btns");
		Harness.Untappable["BadEnd"] = Names("btns");
		Harness.Untappable["Ending"] = Names("resultBtns");
		Harness.Untappable["Stage5"] = new[] { "shelfDoor", "bgKey" };
		Harness.Untappable["Stage8"] = new[] { "yardHole" };
		Harness.Untappable["Stage9"] = new[] { "backSideCover", "st9_key" };
		Harness.Untappable["Stage10"] = new[] { "shelfDoor", "st10_knife" };
		Harness.Untappable["Stage14"] = new[] { "hexaBox" };
		Harness.Untappable["Stage15"] = new[] { "prisonDoor", "masterRoomShelf" };
	}

	/// <summary>
	/// The component key repeats the stage name because the field lives on that stage's own class,
	/// which inherits tenkeyAnswer from GameManager.
	/// </summary>
	private static void Tenkey(string _stage, params int[] _answer) {
		Harness.Inspector[(_stage, _stage, "tenkeyAnswer")] = _answer;
	}
	/// <summary>
	/// Builds one name per index, for example with a length of 3: btns0, btns1, btns2.
	/// </summary>
	private static string[] Names(string _field) {
		return Enumerable.Range(0, Harness.ArrayLength).Select(i => _field + i).ToArray();
	}
	/// <summary>
	/// Reads the stage's existing list, so the loop in Setup must already have run for that stage.
	/// </summary>
	private static void Hide(string _stage, params string[] _names) {
		Harness.Hidden[_stage] = Harness.Hidden[_stage].Concat(_names).ToArray();
	}
}
