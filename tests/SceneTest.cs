/*
 * Checks the scenes outside the stages and the shared UI pieces through the Play base. Opening,
 * HappyEnd, Ending and BadEnd are driven by calls that stand for their buttons and animation
 * events. Other tests check Harness.Call with a string value, show that a script error is logged
 * while play goes on, and run the UI manager and MyAction directly. Harness.Frame advances one
 * frame and Harness.Run lets pending fades and coroutines finish, so timed effects are checked
 * both before and after.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The scenes around the stages, the UI manager, and MyAction.</summary>
public class SceneTest : Play {
	[Fact]
	public void TheOpeningTextFadesInBeforeItsButtonWorksThenGoesToStage1() {
		Load("Opening");
		// One frame after FadeIntext the button is still not tappable; only after the fade runs
		// out do the button and full opText alpha appear.
		Harness.Find<Opening>().SendMessage("FadeIntext");
		Harness.Frame();
		Assert.False(Tappable("adbanceBtn"));
		Harness.Run();
		Assert.True(Tappable("adbanceBtn"));
		Assert.Equal(1f, Colour("opText").a);
		Call("Opening.GoToSt1");
		Assert.Equal("Stage1", Scene);
	}

	[Fact]
	public void HappyEndPlaysItsLinesToTheLogosThenGoesToTitle() {
		Load("HappyEnd");
		Assert.True(Shown("adbance"));
		Assert.Equal("The town was bright again.", Text("text"));
		// The first call changes the line; the second hides the advance button, turns on btns0 and
		// logs each picture, text, logo and frame as visible.
		Call("HappyEndManager.AdbanceText");
		Assert.Equal("We walked home together.", Text("text"));
		Assert.False(Tappable("btns0"));
		Call("HappyEndManager.AdbanceText");
		Assert.False(Shown("adbance"));
		Assert.True(Tappable("btns0"));
		Assert.Subset(new HashSet<string>(screen), new HashSet<string> { "picture1 visible", "lastText visible", "logo0 visible", "logo1 visible", "btnFrame visible" });
		Call("HappyEndManager.GotoTitle");
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void EndingShowsItsTextTownAndAllClearButtonsThenGoesHome() {
		Load("Ending");
		Call("Ending.FadeText");
		// Each call stands for an animation event, and the result buttons become tappable only
		// after FadeInAllClear.
		Assert.True(Tappable("adbanceBtn"));
		Call("Ending.FadeInCastleTown");
		Assert.Contains("bgCastleTown visible", screen);
		Assert.False(Tappable("resultBtns0"));
		Call("Ending.FadeInAllClear");
		Assert.True(Tappable("resultBtns0"));
		Assert.Subset(new HashSet<string>(screen), new HashSet<string> { "resultBg visible", "resultBtns0 visible" });
		Assert.Equal(0f, Colour("edText").a);
		Call("Ending.OnPressHomeBtn");
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void BadEndShowsALineAnAdvanceThenTheResult() {
		Load("BadEnd");
		Assert.Equal("The door would not open.", Text("text"));
		// The first call shows the second line; two more end on the last line with the advance
		// button hidden and btns0 tappable.
		Call("BadEndManager.AdbanceText");
		Assert.Equal("The house kept us.", Text("text"));
		Call("BadEndManager.AdbanceText", "BadEndManager.AdbanceText");
		Assert.Equal("No one came.", Text("text"));
		Assert.False(Shown("adbance"));
		Assert.True(Tappable("btns0"));
		Assert.Subset(new HashSet<string>(screen), new HashSet<string> { "logo visible", "btnFrame visible" });
	}

	[Fact]
	public void ACallHandsItsValueAsAnIntAFloatOrText() {
		Load("BadEnd");
		// The value travels as a string: "Hello" sets centerText, "20" moves eye1 to y -20 and "1"
		// makes eventPicture1 opaque.
		Assert.True(Harness.Call("BadEndManager.InputCenterText", "Hello"));
		Assert.Equal("Hello", Text("centerText"));
		Assert.True(Harness.Call("BadEndManager.MoveEye", "20"));
		Assert.Equal(-20f, Obj("eye1").transform.localPosition.y);
		Assert.True(Shown("adbance"));
		// A fresh load of Stage15 starts with eventPicture1 at alpha 0.
		Load("Stage15");
		Assert.Equal(0f, Colour("eventPicture1").a);
		Assert.True(Harness.Call("Stage15.ChangeEventPicture", "1"));
		Assert.Equal(1f, Colour("eventPicture1").a);
	}

	[Fact]
	public void AScriptErrorIsPrintedAndThePlayGoesOn() {
		Load("Stage4");
		Advance();
		Tap("MirrorEvent:mirror");
		Advance();
		// The second mirror tap raises an index error that is logged as an "error:" line, and the
		// following Volg tap still shows its line.
		Tap("MirrorEvent:mirror", "VolgSerif:volg");
		Assert.Contains("error: Index was outside the bounds of the array.", screen);
		Assert.Equal("Who are you?", Text("wordsText"));
	}

	[Fact]
	public void TheCoverFadesAndTheDefenceComesDownWhenAStageOpens() {
		Load("Stage1");
		// On load the cover is transparent and untappable, and the defence collider is off.
		Assert.Equal(0f, Colour("fadeAnime").a);
		Assert.False(Tappable("fadeAnime"));
		Assert.False(Tappable("uIDefenceCollider"));
		Assert.True(Shown("inActivs0"));
	}

	[Fact]
	public void TheUIManagerShowsAndHidesAnnouncementsHintInputAndMenu() {
		Load("Stage1");
		Advance();
		Tap("ShowAnnouns:announsSign");
		Assert.True(Shown("announs"));
		// Showing the announcement logs the banner hidden, and closing it logs the banner shown.
		Assert.Contains("banner hidden", screen);
		Assert.False(Tappable("uIDefenceCollider"));
		Call("UIManager.CloseAnnouns");
		Assert.False(Shown("announs"));
		Assert.Contains("banner shown", screen);
		Call("UIManager.ShowHint");
		Assert.True(Shown("hint") && Shown("hintObj"));
		Call("UIManager.HideHint");
		Assert.False(Shown("hint") || Shown("hintObj"));
		Call("UIManager.EnableUIInput");
		Assert.True(Shown("uiInput"));
		Call("UIManager.DisableInput", "UIManager.DisableMenuBtns");
		Assert.False(Shown("uiInput") || Shown("menuBottomBtns0"));
		Call("UIManager.EnableMenuBtns");
		Assert.True(Shown("menuBottomBtns0"));
	}

	[Fact]
	public void MyActionSwitchesAColliderOffForATimeAndMovesSprites() {
		Load("Stage1");
		MonoBehaviour host = Harness.Find<UIManager>();
		Transform arrow = Obj("announsArrow0").transform;
		// The collider goes off as soon as the coroutine starts and comes back once it has run
		// out.
		host.StartCoroutine(MyAction.OneTimeColliderOff(arrow, 0.5f));
		Assert.False(arrow.collider.enabled);
		Harness.Run();
		Assert.True(arrow.collider.enabled);
		UISprite sprite = Obj("announsArrow1").GetComponent<UISprite>();
		bool called = false;
		host.StartCoroutine(MyAction.Move_Y(sprite, 0.3f, 40f, () => called = true));
		Harness.Run();
		Assert.True(called);
		Assert.Equal(40f, sprite.transform.localPosition.y);
		// Y_Move adds to the current position: 40 plus -10 gives 30.
		MyAction.X_Move(sprite, 5f);
		MyAction.Y_Move(sprite, -10f);
		Assert.Equal(5f, sprite.transform.localPosition.x);
		Assert.Equal(30f, sprite.transform.localPosition.y);
	}
}
