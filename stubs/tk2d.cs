// Stand-in for the 2D Toolkit package: a scene sprite with its colour.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	private Color tint = Color.white;
	public Color color {
		get { return tint; }
		set { tint = Harness.Tint(this, tint, value); }
	}
}
