/*
 * Plays each stage from Stage2 to Stage15 through the Play base. Each test loads a scene, taps the
 * advance button until the opening talk closes, then drives taps, calls and swipes and checks
 * visibility, rotation, colour, label text, item slots and the screen log. Because Advance returns
 * its tap count, asserting that count fixes how many lines a talk has. The Stage15 helper plays
 * the shared route to the entrance, so the two ending tests differ only in whether the find scene
 * was played.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each stage's own route, from its opening talk to its clear.</summary>
public class RouteTest : Play {
	/// <summary>
	/// World z rotation of the named object in degrees, as its transform's eulerAngles report it.
	/// </summary>
	private static float TurnZ(string _name) {
		return Obj(_name).transform.eulerAngles.z;
	}

	[Fact]
	public void Stage2SwipeTurnsTheMatThenHandlesAndArm() {
		Load("Stage2");
		Advance();
		Assert.True(Shown("maria"));
		// Stands for the button that turns swiping on before any swipe is sent.
		Call("PlayerAction.SwipeON");
		// A 10-unit swipe leaves the mat at 0 while a -100 swipe turns it to 90, so a short swipe
		// does not count as a turn.
		Harness.Swipe(10, 0);
		Assert.Equal(0f, TurnZ("upMat"));
		Harness.Swipe(-100, 0);
		Assert.Equal(90f, TurnZ("upMat"));
		// After BtnClose a full swipe leaves the mat at 90, so closing ends the turning.
		Tap("BtnClose");
		Harness.Swipe(100, 0);
		Assert.Equal(90f, TurnZ("upMat"));
		Tap("GetHandle:handleBox");
		Assert.True(Shown("handle0") && Shown("handle1"));
		Tap("GetArm:arm");
		Assert.True(Cleared);
	}

	[Fact]
	public void Stage3ClockOpensOnlyOnTheAnswerThenTheLegClears() {
		Load("Stage3");
		Advance();
		// The opening talk puts Maria in the first item slot; Slot returns -1 when nothing
		// matches.
		Assert.Equal(0, Slot("chara_maria"));
		// Two short-pin taps and six long-pin taps leave clockPin0 at -60, yet the clock stays
		// shut until a third short-pin tap, so the hands must match the answer exactly.
		Tap("MoveShortPin:clockPinBtn0", "MoveShortPin:clockPinBtn0");
		for (int index = 0; index < 6; index++) {
			Tap("MoveLongPin:clockPinBtn1");
		}
		Assert.Equal(-60f, TurnZ("clockPin0"));
		Assert.False(Shown("UpUnderClock"));
		Tap("MoveShortPin:clockPinBtn0");
		Assert.True(Shown("UpUnderClock"));
		// The shelf door is checked both hidden and fully transparent.
		Assert.False(Shown("clockShelfDoor"));
		Assert.Equal(0f, Colour("clockShelfDoor").a);
		Tap("St3CakeSerif:cake");
		Assert.Equal("A big cake.", Text("wordsText"));
		Tap("GetLeg:leg");
		Assert.True(Cleared);
	}

	[Fact]
	public void Stage4VolgTheMirrorAndTheHintBringTheWindowsFlash() {
		Load("Stage4");
		Advance();
		Tap("VolgSerif:volg");
		// Volg's talk takes six taps and ends by showing room5.
		Assert.Equal(6, Advance());
		Assert.True(Shown("room5"));
		Assert.Equal("Thanks.", Text("wordsText"));
		Tap("FolmeedSerif:folmeed");
		// Folmeed's and Volg's later lines go to the upper speech box, and each pairs the text
		// with its speaker's sprite.
		Assert.Equal(("Volg is on our side now.", "Folmeed"), (Text("upSerif"), Sprite("upSerifChara")));
		Tap("VolgSerif:volg");
		Assert.Equal(("Hmm...", "Volg"), (Text("upSerif"), Sprite("upSerifChara")));
		Tap("MirrorEvent:mirror");
		Assert.Equal(2, Advance());
		// A window tap before the hint leaves announsLight out of the log; only after Folmeed's
		// two-line talk does a tap log it visible and then invisible, in that order.
		Tap("AnnounsWindow:window");
		Tap("FolmeedSerif:folmeed");
		Assert.Equal(2, Advance());
		Assert.DoesNotContain("announsLight visible", screen);
		Tap("AnnounsWindow:window");
		Assert.Equal(new[] { "announsLight visible", "announsLight invisible" }, screen.Where(l => l.StartsWith("announsLight")));
	}

	[Fact]
	public void Stage5GlassSafeKeyTalkAndVolgWithTheKey() {
		Load("Stage5");
		Advance();
		Call("PlayerAction.SwipeON");
		// The glass is cleaned by one tap, which leaves the dirt at alpha 0.
		Tap("CleanGlass:dirt");
		Assert.Equal(0f, Colour("dirt").a);
		Tap("VolgSerif:volg");
		Assert.Equal("Bring me the key.", Text("upSerif"));
		// Volg only asks for the key here, so the stage must not clear yet.
		Assert.False(Cleared);
		Code(5, 2, 8, 1);
		Tap("GetKey:bgKey");
		Assert.Equal(2, Advance());
		// The key is picked, slot 0 is selected and Volg is tapped, which clears the stage.
		Tap("GetItem:st5_key", "itemBox0", "VolgSerif:volg");
		Assert.True(Cleared);
	}

	[Fact]
	public void Stage6MeatGoesOnTheBoardOnce() {
		Load("Stage6");
		Advance();
		Tap("St6MeetSerif:bgSetMeet");
		Assert.Equal("A lump of meat.", Text("wordsText"));
		// One tap logs the placing line, hides the board meat and turns off its collider, and
		// shows itemMeet, which has its own line.
		Tap("MeetAction:bgSetMeet");
		Assert.Contains("wordsText: I put the meat on the board.", screen);
		Assert.False(Shown("bgSetMeet") || Tappable("bgSetMeet"));
		Assert.True(Shown("itemMeet"));
		Tap("St6MeetSerif:itemMeet");
		Assert.Equal("It still needs frying.", Text("wordsText"));
	}

	[Fact]
	public void Stage7HatTalkSolcieTalkAndTheBox() {
		Load("Stage7");
		// The opening talk has three lines and leaves the hat in slot 0.
		Assert.Equal(3, Advance());
		Assert.Equal(0, Slot("chara_hat"));
		// Without the hat selected, Folmeed gives no talk.
		Tap("SolcieEvent:solcie", "FolmeedSerif:folmeed");
		Assert.False(Shown("adbanceBtn"));
		// With slot 0 selected, Folmeed takes the hat, the slot empties, a two-line talk runs and
		// bgVolg0 is swapped for bgVolg1.
		Tap("itemBox0", "FolmeedSerif:folmeed");
		Assert.Equal(-1, Slot("chara_hat"));
		Assert.Equal(2, Advance());
		Assert.True(Shown("bgVolg1"));
		Assert.False(Shown("bgVolg0"));
		Tap("SolcieEvent:solcie");
		Assert.Equal(3, Advance());
		Assert.Equal("Nice to meet you.", Text("wordsText"));
		// After code 314 the first tap only shows the box; a second tap on tenkeyBox clears.
		Code(3, 1, 4);
		Tap("TapTenkeyBoxAction:bgTenkeyBox");
		Assert.True(Shown("tenkeyBox"));
		Assert.False(Cleared);
		Tap("TapTenkeyBoxAction:tenkeyBox");
		Assert.True(Cleared);
	}

	[Fact]
	public void Stage8TheHoleOpensTheBoxAfterTheCode() {
		Load("Stage8");
		Advance();
		Tap("TapYardHoleAction:yardHole");
		Assert.True(Shown("yardHole"));
		// After code 0926 the back door only says "Nothing happens."; the hole then opens, and one
		// more tap clears.
		Code(0, 9, 2, 6);
		Tap("OpenBackYard:backDoor");
		Assert.Equal("Nothing happens.", Text("wordsText"));
		Tap("TapYardHoleAction:yardHole");
		Assert.Equal("It opened!", Text("wordsText"));
		Assert.False(Cleared);
		Tap("TapYardHoleAction:yardHole");
		Assert.True(Cleared);
	}

	[Fact]
	public void Stage9PinsCoverKeyOpensTheBoxJewelThenBtnClose2() {
		Load("Stage9");
		Advance();
		// The key is not yet taken at this point, as its slot is -1.
		Tap("GetItem:st9_key");
		Assert.Equal(-1, Slot("st9_key"));
		// After three pins, pin0 is turned 90 and both it and the cover lose their colliders; the
		// cover comes off only after the fourth pin.
		for (int index = 0; index < 3; index++) {
			Tap("TakeOffPin:pin" + index);
		}
		Assert.Equal(90f, TurnZ("pin0"));
		Assert.False(Tappable("pin0") || Tappable("backSideCover"));
		Tap("TakeOffPin:pin3");
		Tap("RemoveCover:backSideCover");
		Assert.False(Shown("backSideCover"));
		Tap("TurnBackSide:pictureFrame0");
		Assert.True(Shown("pictureFrame1") && !Shown("pictureFrame0"));
		Tap("GetPictureFrame:pictureFrame1");
		// Opening the box and selecting slot 0 here yields no jewel.
		Tap("TapItemBoxAction:itemBox", "itemBox0", "TapItemBoxAction:itemBox", "TapItemBoxAction:itemBox");
		Assert.Equal(0, Held("st9_jewel"));
		// UseItem takes the key first and only then looks up its slot, so Slot sees it held; using
		// it on BtnClose2 does not clear.
		UseItem("st9_key", "BtnClose2");
		Assert.False(Cleared);
		// The next box tap opens it and uses up the key, and two more taps give exactly one jewel.
		Tap("TapItemBoxAction:itemBox");
		Assert.Equal("It opened!", Text("wordsText"));
		Assert.Equal(0, Held("st9_key"));
		Tap("TapItemBoxAction:itemBox", "TapItemBoxAction:itemBox");
		Assert.Equal(1, Held("st9_jewel"));
		Tap("BtnClose2");
		Assert.True(Cleared);
	}

	[Fact]
	public void Stage10LampsBreakTheBallAndTheTalksFollowEachOther() {
		Load("Stage10");
		Advance();
		Tap("St10BallSerif:yellowBall");
		Assert.Equal("A yellow ball.", Text("wordsText"));
		// The left lamp lights lampLight0 and leaves the yellow ball shown; the right lamp hides
		// it, and the ball then reads as broken.
		Tap("BeetZoomLamp:zoomLampLeft", "St10LeftLampSerif:zoomLampLeft");
		Assert.True(Shown("lampLight0") && Shown("yellowBall"));
		Assert.Equal("The lamp is lit.", Text("wordsText"));
		Tap("BeetZoomLamp:zoomLampRight");
		Assert.True(Shown("lampLight1"));
		Assert.False(Shown("yellowBall"));
		Tap("St10BallSerif:ball");
		Assert.Equal("The ball broke.", Text("wordsText"));
		// Folmeed gives no talk and stays hidden until Volg's two-line talk shows bgFolmeed.
		Tap("FolmeedSerif:folmeed");
		Assert.False(Shown("adbanceBtn") || Shown("bgFolmeed"));
		Tap("VolgSerif:volg");
		Assert.Equal(2, Advance());
		Assert.True(Shown("bgFolmeed"));
		Tap("FolmeedSerif:folmeed");
		Assert.Equal(2, Advance());
	}

	[Fact]
	public void Stage11ClearsOnWordsCloseOnceTheDoorIsGone() {
		Load("Stage11");
		Advance();
		// The map button starts without a working collider.
		Assert.False(Tappable("mapBtn"));
		// WordsClose does not clear while the door is shown; once FadeOutDoor hides it, the same
		// tap clears.
		Tap("WordsClose");
		Assert.False(Cleared);
		Tap("FadeOutDoor:door");
		Assert.False(Shown("door"));
		Tap("WordsClose");
		Assert.True(Cleared);
	}

	[Fact]
	public void Stage12LiquidTurnsPinkAndMariaTalksInRoom16() {
		Load("Stage12");
		Advance();
		Tap("TapLiquidAction:liquid");
		// A green channel below 0.5 is how the pink liquid is checked.
		Assert.True(Colour("liquid").g < 0.5f);
		// BtnRight gives no talk at first; five BtnLeft taps reach room16, after which BtnRight
		// runs a two-line talk once, and a return left and right gives none.
		Tap("BtnRight");
		Assert.False(Shown("adbanceBtn"));
		Tap("BtnLeft", "BtnLeft", "BtnLeft", "BtnLeft", "BtnLeft");
		Assert.True(Shown("room16"));
		Tap("BtnRight");
		Assert.Equal(2, Advance());
		Tap("BtnLeft", "BtnRight");
		Assert.False(Shown("adbanceBtn"));
	}

	[Fact]
	public void Stage13RingJewelAndTheBoxTalk() {
		Load("Stage13");
		Advance();
		// Breaking the ring removes ringUp from the items and puts the jewel in slot 1.
		Tap("GetRing:ring", "BrakeUpRing:ringUp");
		Assert.Equal(-1, Slot("st13_ring_up"));
		Assert.Equal(1, Slot("st13_jewel"));
		// Tapping the box with the jewel selected leaves the jewel out of selectItem and runs a
		// two-line talk; a second box tap gives no talk.
		Tap("BoxEvent:box", "itemBox1");
		Assert.NotEqual("st13_jewel", Sprite("selectItem"));
		Assert.Equal(2, Advance());
		Tap("BoxEvent:box");
		Assert.False(Shown("adbanceBtn"));
		Tap("St11BornSerif:bone");
		Assert.Equal("Just a bone.", Text("wordsText"));
		Tap("itemBox1", "SetJewel:setJewel");
		Assert.True(Cleared);
	}

	[Fact]
	public void Stage14HexaBoxOpensForTheJewel() {
		Load("Stage14");
		// Stage14 opens on its box line in the upper box without an Advance.
		Assert.Equal("A box with six sides.", Text("upSerif"));
		Tap("St14HexaBoxSerif:bgHexaBox");
		Assert.Equal("A box with six sides.", Text("wordsText"));
		// Code 619 hides bgTenkey; the box only reports opening after the book is tapped.
		Code(6, 1, 9);
		Assert.False(Shown("bgTenkey"));
		Tap("St12BookSerif:book", "St14HexaBoxSerif:bgHexaBox");
		Assert.Equal("It opened!", Text("wordsText"));
		Tap("GetJewel:jewel", "itemBox0", "SetJewel:hexaBox");
		Assert.True(Cleared);
	}

	/// <summary>
	/// Passing true plays the prison find and its exit, which shows and then hides eventPicture0;
	/// false skips both before the return.
	/// </summary>
	private void PlayStage15ToTheEntrance(bool _find) {
		Load("Stage15");
		Advance();
		// The lamp is in slot 1 and the key talk runs two lines.
		Assert.Equal(1, Slot("st15_lamp"));
		Tap("GetKeyEvent:key");
		Assert.Equal(2, Advance());
		if (_find) {
			Tap("FindFadeEffect:prison");
			Assert.True(Shown("eventPicture0"));
			Tap("FindFadeOutEffect:prisonExit");
			Assert.False(Shown("eventPicture0"));
		}
		Tap("BtnReturn");
		Assert.Equal(2, Advance());
	}

	[Fact]
	public void Stage15TheEntranceKeyOpensTheDoorThenTheFireBurns() {
		Load("Stage15");
		Advance();
		// A door tap before the key leaves the door shown.
		Tap("OpenEntranceDoor:entranceDoor");
		Assert.True(Shown("entranceDoor"));
		// After the key, the door tap hides the door and shows burnBg1, with fire and burnBg0
		// still hidden until BurnEffet runs.
		UseItem("st10_key_2", "OpenEntraceKey:entranceKey");
		Tap("OpenEntranceDoor:entranceDoor");
		Assert.True(Shown("burnBg1") && !Shown("entranceDoor"));
		Assert.False(Shown("fire") || Shown("burnBg0"));
		Call("Stage15.BurnEffet");
		Assert.True(Shown("fire") && Shown("burnBg2"));
		Assert.Equal(1f, Colour("eventPicture1").a);
	}

	[Fact]
	public void Stage15ThroughTheFindSceneGoesToHappyEnd() {
		// The find route clears, hides BtnLeft and lets Next_Secene load HappyEnd.
		PlayStage15ToTheEntrance(true);
		Assert.True(Cleared);
		Assert.False(Shown("BtnLeft"));
		Call("UIManager.Next_Secene");
		Assert.Equal("HappyEnd", Scene);
	}

	[Fact]
	public void Stage15WithoutTheFindSceneGoesToBadEnd() {
		// Without the find scene the return talk leads straight to BadEnd.
		PlayStage15ToTheEntrance(false);
		Assert.Equal("BadEnd", Scene);
	}
}
