// Stand-in for the NGUI package: the widgets the game's UI uses, with the colour, text and
// sprite name a player sees; a change of text or sprite, or one that shows or hides it, is printed.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	private Color tint = Color.white;
	public Color color {
		get { return tint; }
		set { tint = Harness.Tint(this, tint, value); }
	}
}

public class UISprite : UIWidget {
	private string sprite;
	public string spriteName {
		get { return sprite; }
		set {
			sprite = value;
			Harness.Print(name + " = " + value);
		}
	}
}

public class UI2DSprite : UIWidget { }

public class UILabel : UIWidget {
	private string label = "";
	public string text {
		get { return label; }
		set {
			label = value;
			Harness.Print(name + ": " + value);
		}
	}
}

public class UIPanel : MonoBehaviour { }

public class UIInput : MonoBehaviour { }
