using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scenes share the engine's static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes as the example does: a load, taps through the game's Update, calls standing
/// for buttons and animation events; what the screen printed is kept.
/// </summary>
public abstract class Play {
	protected readonly List<string> screen = new List<string>();

	protected Play() {
		Scenes.Setup();
		PlayerPrefs.DeleteAll();
		Harness.Screen = screen.Add;
	}

	protected static void Load(string _scene) {
		Harness.Load(_scene);
	}
	protected static void Tap(params string[] _targets) {
		foreach (string target in _targets) {
			Harness.Tap(target);
		}
	}
	protected static void Call(params string[] _targets) {
		foreach (string target in _targets) {
			Assert.True(Harness.Call(target), target);
		}
	}
	/// <summary>Taps the advance button until the talk closes it.</summary>
	protected static int Advance() {
		int taps = 0;
		while (Obj("adbanceBtn") != null && Shown("adbanceBtn")) {
			Tap("adbanceBtn");
			taps++;
			Assert.True(taps < 20, "the talk never closes");
		}
		return taps;
	}
	protected static void Code(params int[] _digits) {
		Tap(_digits.Select(d => "Tenkey:tenkeyBtn" + d).ToArray());
	}
	protected static void UseItem(string _item, string _target) {
		Tap("GetItem:" + _item);
		Tap("itemBox" + Slot(_item), _target);
	}

	protected static GameObject Obj(string _name) {
		return Harness.Find(_name);
	}
	protected static bool Shown(string _name) {
		return Obj(_name).activeSelf;
	}
	protected static bool Tappable(string _name) {
		return ((Behaviour)Obj(_name).GetComponent<Collider>() ?? Obj(_name).GetComponent<Collider2D>()).enabled;
	}
	protected static string Text(string _name) {
		return Obj(_name).GetComponent<UILabel>().text;
	}
	protected static string Sprite(string _name) {
		return Obj(_name).GetComponent<UISprite>().spriteName;
	}
	protected static Color Colour(string _name) {
		GameObject obj = Obj(_name);
		return ((Component)obj.GetComponent<UIWidget>() ?? (Component)obj.GetComponent<tk2dSprite>() ?? obj.GetComponent<SpriteRenderer>()).GetColor();
	}
	protected static int Slot(string _item) {
		return Enumerable.Range(0, Harness.ArrayLength).FirstOrDefault(i => Sprite("itemBox" + i) == _item, -1);
	}
	protected static int Held(string _item) {
		return Enumerable.Range(0, Harness.ArrayLength).Count(i => Sprite("itemBox" + i) == _item);
	}
	protected static string Scene {
		get { return Application.loadedLevelName; }
	}
	protected static bool Cleared {
		get { return Shown("clearBtns"); }
	}
}
