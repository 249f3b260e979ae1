/*
 * Holds the game's fixed words and the enums that tag them. TextTable rows are keyed by scene name
 * and read by position, so the order of entries inside a row is what callers rely on. Conversation
 * lines are written as "Chara/Face/words" strings that Talk turns into Serif objects when
 * TextTable is first used. A line that fails to parse therefore breaks the first access to any
 * table, not just the scene it belongs to.
 */
using System.Collections.Generic;

/// <summary>
/// The game's words: who talks, with what face, the lines of each scene and its items.
/// </summary>
namespace GameTextData {
	/// <summary>
	/// Each Talk line must begin with one of these names exactly, with the same case.
	/// </summary>
	public enum CharaName { O_gami, Folmeed, Volg, Solcie, Maria }
	/// <summary>
	/// The second field of each Talk line must match one of these.
	/// </summary>
	public enum CharaFaceType { Normal, Smile, Angry, Surprise }
	/// <summary>
	/// ON plays the sound in ItemManager.ItemGet and in BtnManager's moves.
	/// </summary>
	public enum SoundSwitch { ON, OFF }
	/// <summary>
	/// GetCollection parses object names against these values, and CheckCompleteCollection requires
	/// every one of them, so a new value raises what counts as complete.
	/// </summary>
	public enum Collection { Picture, Book, Pen, MonsterBook, Key }

	/// <summary>
	/// One line of a conversation: who speaks, with what face, and the words.
	/// </summary>
	public class Serif {
		public CharaName chara;
		public CharaFaceType face;
		public string text;
	}

	/// <summary>
	/// Each lookup uses the current scene's name, so a scene with no row in a table throws
	/// KeyNotFoundException when it is read. StageSerif is read by position, so Stage3's only real
	/// line sits at index 5 and LoadStageSerif(5) returns it. ItemName order sets the numbers
	/// ItemGet takes. Stage15's row lists st10_key_2 as its fourth entry.
	/// </summary>
	public static class TextTable {
		/// <summary>
		/// 0 no effect, 1 to 4 the characters' own lines, 5 a wrong code, 9 opened; the rest
		/// are the objects' lines.
		/// </summary>
		public static readonly string[] CommonSerif = {
			"Nothing happens.",
			"Folmeed: Hmph. Keep looking.",
			"Volg: I'm watching you.",
			"Solcie: ...",
			"Maria: I'm right here.",
			"Wrong number.",
			"A big cake.",
			"A kitchen knife.",
			"A lump of meat.",
			"It opened!",
			"The left lamp is out.",
			"The right lamp is out.",
			"A yellow ball.",
			"A key hangs here.",
			"A nail holds the left side.",
			"A nail holds the right side.",
			"An old bone.",
			"An empty bottle.",
			"A thick book.",
			"A box full of dust.",
			"A box with six sides.",
		};

		/// <summary>Per scene, the object lines LoadStageSerif reads.</summary>
		public static readonly Dictionary<string, string[]> StageSerif = new Dictionary<string, string[]> {
			{ "Stage3", new[] { "", "", "", "", "", "The cake is already cut." } },
			{ "Stage6", new[] { "I put the meat on the board.", "It still needs frying.", "The meat is done.", "No use for a knife now." } },
			{ "Stage8", new[] { "I can crawl under here." } },
			{ "Stage10", new[] { "", "The lamp is lit.", "", "", "", "The ball broke." } },
			{ "Stage11", new[] { "", "", "The nail is out." } },
			{ "Stage12", new[] { "", "The book shows a hint.", "", "The liquid turned pink.", "The bottle is empty now." } },
			{ "Stage13", new[] { "", "The box is clean.", "", "", "", "", "Just a bone.", "An old book." } },
			{ "Stage15", new[] { "", "", "", "The key is gone from here.", "Where could the key be?" } },
		};

		/// <summary>Per scene, the items ItemGet gives by number.</summary>
		public static readonly Dictionary<string, string[]> ItemName = new Dictionary<string, string[]> {
			{ "Stage1", new[] { "st1_key" } },
			{ "Stage3", new[] { "chara_maria", "st3_knife", "st3_key" } },
			{ "Stage5", new[] { "st5_key" } },
			{ "Stage7", new[] { "chara_hat", "st7_knife", "st7_pencil", "st7_key" } },
			{ "Stage8", new[] { "st8_backyard_key" } },
			{ "Stage9", new[] { "st9_key", "st9_frame", "st9_jewel" } },
			{ "Stage10", new[] { "st10_knife", "st10_key_2" } },
			{ "Stage11", new[] { "st11_coin" } },
			{ "Stage12", new[] { "st12_pink_liquid" } },
			{ "Stage13", new[] { "st13_ring_up", "st13_jewel" } },
			{ "Stage14", new[] { "st14_cross", "st14_jewel" } },
			{ "Stage15", new[] { "chara_maria", "st15_lamp", "st15_rouya_key", "st10_key_2" } },
		};

		/// <summary>Per scene, its conversations; each line is "Chara/Face/words".</summary>
		public static readonly Dictionary<string, Serif[][]> Conversation = new Dictionary<string, Serif[][]> {
			{ "Stage1", new[] {
				Talk("O_gami/Surprise/Where am I?", "Folmeed/Normal/A library, it seems.", "O_gami/Normal/Then let's find the way out."),
			} },
			{ "Stage2", new[] {
				Talk("O_gami/Normal/Another room.", "Folmeed/Normal/Look up at that step.", "O_gami/Smile/Let's climb."),
			} },
			{ "Stage3", new[] {
				Talk("O_gami/Normal/A clock room.", "Maria/Smile/I'll come with you.", "O_gami/Smile/Thank you, Maria."),
			} },
			{ "Stage4", new[] {
				Talk("O_gami/Normal/A mirror room.", "Folmeed/Normal/Don't trust the mirror.", "O_gami/Normal/I'll be careful."),
				Talk("Volg/Angry/Who are you?", "Volg/Normal/Hmm...", "O_gami/Surprise/Just passing through.", "O_gami/Normal/Can you help me?", "Volg/Normal/Follow me.", "Volg/Normal/This way.", "Volg/Smile/Here we are.", "O_gami/Smile/Thanks."),
				Talk("Folmeed/Normal/Volg is on our side now."),
				Talk("O_gami/Surprise/Something moved in the mirror.", "Folmeed/Angry/A devil's face!", "O_gami/Normal/It's gone now."),
				Talk("Folmeed/Normal/Listen.", "Folmeed/Smile/Watch the window.", "O_gami/Normal/The window, then."),
			} },
			{ "Stage5", new[] {
				Talk("O_gami/Normal/A dusty room.", "Volg/Normal/Clean that glass.", "O_gami/Normal/All right."),
				Talk("Folmeed/Normal/The mark on the glass is a hint."),
				Talk("O_gami/Surprise/A key in the safe!", "Volg/Smile/Bring it to me.", "O_gami/Normal/I will."),
				Talk("Volg/Normal/Bring me the key."),
			} },
			{ "Stage6", new[] {
				Talk("O_gami/Normal/A kitchen.", "Folmeed/Smile/I'm hungry.", "O_gami/Normal/Let's cook."),
				Talk("Volg/Normal/Fry the meat."),
				Talk("Folmeed/Smile/Meat, please."),
			} },
			{ "Stage7", new[] {
				Talk("O_gami/Normal/A child's room.", "Folmeed/Normal/Take this hat.", "O_gami/Smile/A hat?", "Folmeed/Normal/You'll see."),
				Talk("Volg/Normal/Not now."),
				Talk("O_gami/Normal/Here is your hat.", "Folmeed/Smile/My hat!", "Folmeed/Normal/Look at Volg."),
				Talk("Folmeed/Smile/Thank you again."),
				Talk("Solcie/Normal/You found me.", "O_gami/Surprise/Who are you?", "Solcie/Smile/Solcie.", "O_gami/Normal/Nice to meet you."),
			} },
			{ "Stage8", new[] {
				Talk("O_gami/Normal/A back yard.", "Solcie/Normal/Something is under the tree.", "O_gami/Normal/Let's look."),
				Talk("Solcie/Normal/Try the hole."),
			} },
			{ "Stage9", new[] {
				Talk("O_gami/Normal/A study.", "Solcie/Normal/Pins on the frame.", "O_gami/Normal/Let's pull them."),
				Talk("Solcie/Normal/Look behind the frame."),
			} },
			{ "Stage10", new[] {
				Talk("O_gami/Normal/The entrance hall.", "Folmeed/Normal/The door is near.", "O_gami/Smile/At last."),
				Talk("Volg/Normal/Wait.", "O_gami/Surprise/Volg?", "Volg/Smile/Talk to Folmeed."),
				Talk("Folmeed/Normal/Listen.", "O_gami/Normal/Yes?", "Folmeed/Smile/The key is yours."),
				Talk("O_gami/Normal/The key fits.", "Folmeed/Normal/Wait.", "O_gami/Surprise/The lights!", "Volg/Angry/Who's there?", "Folmeed/Normal/Hush.", "O_gami/Normal/They're gone.", "O_gami/Normal/Let's go."),
			} },
			{ "Stage11", new[] {
				Talk("O_gami/Surprise/A cellar.", "Folmeed/Normal/Look at the door.", "O_gami/Normal/Nailed shut."),
			} },
			{ "Stage12", new[] {
				Talk("O_gami/Normal/A laboratory.", "Maria/Normal/Bottles everywhere.", "O_gami/Normal/Let's look."),
				Talk("Maria/Smile/You came.", "O_gami/Normal/Maria, what now?", "Maria/Normal/Mix the pink one."),
			} },
			{ "Stage13", new[] {
				Talk("O_gami/Normal/A storeroom.", "Folmeed/Normal/Dust everywhere.", "O_gami/Normal/Let's search."),
				Talk("O_gami/Surprise/A box!", "Folmeed/Normal/Leave it.", "O_gami/Normal/All right."),
			} },
			{ "Stage14", new[] {
				Talk("O_gami/Normal/A box with six sides."),
			} },
			{ "Stage15", new[] {
				Talk("O_gami/Normal/The last room.", "Folmeed/Normal/Find the key.", "O_gami/Normal/I will."),
				Talk("O_gami/Normal/..."),
				Talk("O_gami/Surprise/Outside!", "Folmeed/Smile/Fresh air.", "O_gami/Smile/We made it."),
				Talk("O_gami/Surprise/The front door key!", "Folmeed/Normal/Go to the entrance.", "O_gami/Normal/Yes."),
				Talk("O_gami/Normal/We saw that face.", "Folmeed/Normal/Then we know the truth.", "O_gami/Smile/Let's leave together."),
				Talk("O_gami/Normal/The door opens.", "Folmeed/Angry/Something is wrong.", "O_gami/Surprise/No!"),
			} },
		};

		private static Serif[] Talk(params string[] _lines) {
			Serif[] serifs = new Serif[_lines.Length];
			for (int index = 0; index < _lines.Length; index++) {
				// With a count of 3 only the first two slashes split, so the words may contain
				// slashes: "O_gami/Surprise/Where am I?" gives O_gami, Surprise and "Where am I?".
				// A line with fewer than two slashes leaves parts too short, and reading it
				// throws.
				string[] parts = _lines[index].Split(new[] { '/' }, 3);
				// Enum.Parse throws on an unknown name, and since this runs while the static
				// tables are built, the first use of TextTable fails.
				serifs[index] = new Serif {
					chara = (CharaName)System.Enum.Parse(typeof(CharaName), parts[0]),
					face = (CharaFaceType)System.Enum.Parse(typeof(CharaFaceType), parts[1]),
					text = parts[2],
				};
			}
			return serifs;
		}
	}
}
