// Stand-in for the 2D Toolkit package: a scene sprite with its colour.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
}
