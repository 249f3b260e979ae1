// Stand-in for the NGUI package: the widgets the game's UI uses, with the colour, text and
// sprite name a player sees; a change of text or sprite is printed.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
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
