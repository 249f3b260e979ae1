/*
 * Plays whole scenes through Play's helpers and checks what a player would see. Most tests load a
 * stage and call Advance before any gimmick tap, then tap objects in order, send messages with
 * Call or enter digits with Code. The asserts read the printed screen, which objects are shown or
 * tappable, which item slot holds what, the current scene and what PlayerPrefs keeps. Tap targets
 * use Harness.Tap's Tag:Name form.
 */
using UnityEngine;
using Xunit;

/// <summary>What every stage rests on: the talk, the rooms, the items, the keypad, the clear.</summary>
public class GameTest : Play {
	[Fact]
	public void Stage1ClearsWithTheKeyOnTheLibraryDoor() {
		Load("Stage1");
		Advance();
		// The key goes to slot 0, itemBox0 selects it, and the door uses it up, which leaves its
		// slot at -1.
		Tap("GetItem:st1_key", "itemBox0", "OpenLibraryRoom:libraryDoor");
		Assert.True(Cleared);
		Assert.True(Shown("inActivs1"));
		Assert.Equal(-1, Slot("st1_key"));
	}

	[Fact]
	public void TheLibraryDoorWithNoKeySelectedDoesNotClear() {
		Load("Stage1");
		Advance();
		Tap("GetItem:st1_key", "OpenLibraryRoom:libraryDoor");
		Assert.False(Cleared);
		Assert.Equal(0, Slot("st1_key"));
		// Tapping the door with nothing selected must not even bring up the wrong-item line.
		Assert.NotEqual("Nothing happens.", Text("wordsText"));
	}

	[Fact]
	public void TheOpeningTalkShowsALineATapThenGivesTheGimmicksBack() {
		Load("Stage1");
		Assert.Equal("Where am I?", Text("wordsText"));
		Assert.Equal("O_gami_Surprise", Sprite("face0"));
		// While the talk runs this tap is ignored, so the key stays on screen.
		Tap("GetItem:st1_key");
		Assert.True(Shown("st1_key"));
		Tap("adbanceBtn");
		Assert.Equal("A library, it seems.", Text("wordsText"));
		Assert.Equal("Folmeed", Sprite("namePlate1"));
		Assert.Equal("Folmeed_Normal", Sprite("face1"));
		// The second advance ends the talk and hides the button; only then does the same tap pick
		// the key up.
		Tap("adbanceBtn");
		Assert.Equal("Then let's find the way out.", Text("wordsText"));
		Assert.False(Shown("adbanceBtn"));
		Tap("GetItem:st1_key");
		Assert.False(Shown("st1_key"));
	}

	[Fact]
	public void TheIllustrationFadesOutAndBackIn() {
		Load("Stage1");
		Advance();
		Call("Stage1.IlnesFadeOut");
		Assert.False(Shown("character0") || Shown("face0"));
		Call("Stage1.IlnesFadeIn");
		Assert.True(Shown("character0") && Shown("face0"));
		Assert.Equal(1f, Colour("face0").a);
	}

	[Fact]
	public void NoTapGetsThroughTheDefenceLayer() {
		Load("Stage1");
		Advance();
		Call("BtnManager.EnableDefence");
		// With the defence layer on, neither tap lands: the key stays and the room does not
		// change.
		Tap("GetItem:st1_key", "BtnRight");
		Assert.True(Shown("st1_key"));
		Assert.True(Shown("room0"));
		Call("BtnManager.DisableDefece");
		Tap("BtnRight");
		Assert.True(Shown("room1"));
	}

	[Fact]
	public void TheButtonsMoveRoundTheRoomsAndTheMapMarkFollows() {
		Load("Stage3");
		Advance();
		Tap("BtnRight");
		Assert.False(Shown("room0"));
		Assert.True(Shown("room1"));
		Assert.True(Shown("mapMark1"));
		Assert.False(Shown("mapMark0"));
		// From room1 two left taps reach room0 and then room19, so left from the first room wraps
		// to the last; the map button cannot be tapped there until BtnReturn brings back room0.
		Tap("BtnLeft", "BtnLeft");
		Assert.True(Shown("room19"));
		Assert.False(Tappable("mapShowBtn"));
		Tap("BtnReturn");
		Assert.True(Shown("room0"));
		Assert.True(Tappable("mapShowBtn"));
		Assert.True(Shown("mapMark0"));
	}

	[Fact]
	public void AGimmickViewOpensAndBtnCloseClosesIt() {
		Load("Stage3");
		Advance();
		Assert.False(Shown("UpUnderClock"));
		// Three short-pin taps and six long-pin taps are what open the view under the clock.
		Tap("MoveShortPin:clockPinBtn0", "MoveShortPin:clockPinBtn0", "MoveShortPin:clockPinBtn0");
		for (int index = 0; index < 6; index++) {
			Tap("MoveLongPin:clockPinBtn1");
		}
		Assert.True(Shown("UpUnderClock"));
		Tap("BtnClose");
		Assert.False(Shown("UpUnderClock"));
	}

	[Fact]
	public void AnItemIsPickedUpShownLargeSelectedAndUsedUp() {
		Load("Stage3");
		Advance();
		Tap("GetKinfe:kinfe");
		Assert.False(Shown("kinfe"));
		Assert.Equal(1, Slot("st3_knife"));
		// The large view is shown during the pickup and hidden again before the tap's frames end,
		// so only the printed screen records it.
		Assert.Contains("screenUpItem shown", screen);
		Assert.False(Shown("screenUpItem"));
		// The key lands in slot 2 while itemBox1 selects the knife, so the door answers with the
		// wrong-item line and stays.
		Tap("GetItem:st3_key", "itemBox1", "OpenKitchenRoom:kitchenDoor");
		Assert.True(Shown("kitchenDoor"));
		Assert.Equal("Nothing happens.", Text("wordsText"));
		Tap("itemBox2");
		Assert.Equal("st3_key", Sprite("selectItem"));
		Tap("OpenKitchenRoom:kitchenDoor");
		Assert.False(Shown("kitchenDoor"));
		Assert.Equal("It opened!", Text("wordsText"));
		Assert.Equal(-1, Slot("st3_key"));
		Assert.Equal("", Sprite("selectItem"));
	}

	[Fact]
	public void TheItemBoxIsLockedWhileATalkHoldsIt() {
		Load("Stage5");
		Advance();
		Code(5, 2, 8, 1);
		// While the talk that follows these taps holds the item box, itemBox0 selects nothing;
		// after Advance it selects the key.
		Tap("GetItem:st5_key", "GetKey:bgKey", "itemBox0");
		Assert.NotEqual("st5_key", Sprite("selectItem"));
		Advance();
		Tap("itemBox0");
		Assert.Equal("st5_key", Sprite("selectItem"));
	}

	[Fact]
	public void TheRightCodeOpensEachKeypad() {
		Load("Stage5");
		Advance();
		Code(5, 2, 8, 1);
		// A right code unlocks what lies behind it and turns the keypad's buttons off.
		Assert.True(Tappable("shelfDoor") && Tappable("bgKey") && !Tappable("tenkeyBtn5"));
		Assert.Equal("It opened!", Text("wordsText"));
		Load("Stage7");
		Advance();
		Code(3, 1, 4);
		Assert.False(Shown("tenkey"));
		Load("Stage8");
		Advance();
		Code(0, 9, 2, 6);
		Assert.True(Tappable("yardHole") && !Tappable("bgTenkey"));
		Load("Stage10");
		Advance();
		Code(7, 7, 3);
		Assert.True(Tappable("shelfDoor") && Tappable("st10_knife"));
		Load("Stage12");
		Advance();
		Code(4, 0, 6, 2);
		Assert.True(Cleared);
		Load("Stage14");
		// Stage14 is keyed in with no Advance after its load.
		Code(6, 1, 9);
		Assert.True(Tappable("hexaBox"));
		Load("Stage15");
		Advance();
		Code(2, 5, 5, 0);
		Assert.True(Tappable("masterRoomShelf"));
	}

	[Fact]
	public void AWrongCodeIsClearedAndOpensNothing() {
		Load("Stage5");
		Advance();
		Code(5, 2, 8, 2);
		Assert.Equal("Wrong number.", Text("wordsText"));
		Assert.False(Tappable("bgKey"));
		// The wrong digits are cleared, not kept in front, so the right code still opens it
		// afterwards.
		Code(5, 2, 8, 1);
		Assert.True(Tappable("bgKey"));
	}

	[Fact]
	public void AClearSavesAndGoesNextRetriesOrGoesHome() {
		Load("Stage1");
		Advance();
		Tap("GetItem:st1_key", "itemBox0", "OpenLibraryRoom:libraryDoor");
		Call("UIManager.DisableClearBtn");
		Assert.False(Cleared);
		// StageManager.Save reads 1 from the name Stage1 and keeps it as the highest clear.
		Assert.Equal(1, PlayerPrefs.GetInt("ClearStage"));
		Call("UIManager.Next_Secene");
		Assert.Equal("Stage2", Scene);
		Call("UIManager.Retry_Secene");
		// Retry reloads the current scene, which by now is Stage2.
		Assert.Equal("Stage2", Scene);
		Call("UIManager.GoToHome");
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void NextWaitsForTheJointScreen() {
		Load("Stage1");
		Obj("inActivs1").SetActive(false);
		Call("UIManager.Next_Secene");
		// With inActivs1 hidden the Next call does nothing: the scene stays and the fade stays at
		// alpha 0.
		Assert.Equal("Stage1", Scene);
		Assert.Equal(0f, Colour("fadeAnime").a);
		Obj("inActivs1").SetActive(true);
		Call("UIManager.Next_Secene");
		Assert.Equal("Stage2", Scene);
	}

	[Fact]
	public void ObjectLinesChangeWithProgress() {
		Load("Stage12");
		Advance();
		Tap("St12BottleSerif:bottle");
		Assert.Equal("An empty bottle.", Text("wordsText"));
		Tap("TapLiquidAction:liquid", "St12BottleSerif:bottle");
		Assert.Equal("The liquid turned pink.", Text("wordsText"));
		Tap("TapLiquidAction:liquid", "St12BottleSerif:bottle");
		Assert.Equal("The bottle is empty now.", Text("wordsText"));
		// The third bottle line is O_gami's, set on the left name plate.
		Assert.Equal("O_gami", Sprite("namePlate0"));
		Tap("TapLiquidAction:liquid");
		Assert.Equal(1, Held("st12_pink_liquid"));
	}

	[Fact]
	public void ACharacterSaysItsOwnLine() {
		Load("Stage1");
		Advance();
		Tap("VolgSerif:volg");
		Assert.Equal("Volg: I'm watching you.", Text("upSerif"));
		Assert.Equal("Volg", Sprite("upSerifChara"));
	}

	[Fact]
	public void CollectionsAreKeptAcrossScenesUntilAllAreHeld() {
		Load("Stage2");
		Advance();
		Tap("GetCollection:collectionPicture");
		Assert.False(Shown("collectionPicture"));
		foreach (string stage in new[] { "Stage4", "Stage6", "Stage8" }) {
			Load(stage);
			Advance();
			Tap("GetCollection:" + (stage == "Stage4" ? "collectionBook" : stage == "Stage6" ? "collectionPen" : "collectionMonsterBook"));
		}
		// Each pickup is saved as a PlayerPrefs flag of 1 under its collection's name, and the
		// flags survive the loads between stages.
		Assert.Equal(1, PlayerPrefs.GetInt("CollectionMonsterBook"));
		Assert.Equal(1, PlayerPrefs.GetInt("CollectionPicture"));
		PlayStage10ToTheEntrance();
		Assert.True(Cleared);
	}

	[Fact]
	public void Stage10WithoutEveryCollectionEndsBad() {
		PlayStage10ToTheEntrance();
		Assert.Equal("BadEnd", Scene);
		Assert.Equal("true", PlayerPrefs.GetString("BadEnd"));
	}

	private void PlayStage10ToTheEntrance() {
		Load("Stage10");
		Advance();
		Code(7, 7, 3);
		Tap("GetKey:key");
		// The key's slot is looked up rather than fixed, since it follows whatever was picked up
		// before it.
		Tap("itemBox" + Slot("st10_key_2"), "TryOpenEntraceKey:entrance");
		Assert.Equal(-1, Slot("st10_key_2"));
		Assert.Equal(1, PlayerPrefs.GetInt("CollectionKey"));
		Assert.Equal(6, Advance());
	}
}
