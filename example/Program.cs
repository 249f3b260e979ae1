using System;
using UnityEngine;

/// <summary>
/// The start: loads a scene (Title by default) on the engine stand-in and plays it from commands
/// read one a line: tap Name, tap Tag:Name, swipe dx dy, call Component.Method [value], wait seconds.
/// </summary>
public static class Program {
	public static void Main(string[] _args) {
		Scenes.Setup();
		Harness.Load(_args.Length > 0 ? _args[0] : "Title");
		string line;
		while ((line = Console.ReadLine()) != null) {
			Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
	}

	private static void Command(string[] _words) {
		if (_words.Length == 0) {
			return;
		}
		try {
			switch (_words[0]) {
			case "tap":
				Harness.Tap(_words[1]);
				break;
			case "swipe":
				Harness.Swipe(float.Parse(_words[1]), float.Parse(_words[2]));
				break;
			case "call":
				if (!Harness.Call(_words[1], _words.Length > 2 ? string.Join(" ", _words, 2, _words.Length - 2) : null)) {
					Console.WriteLine("no component " + _words[1]);
				}
				break;
			case "wait":
				Harness.Wait(float.Parse(_words[1]));
				break;
			default:
				Console.WriteLine("unknown command " + _words[0]);
				break;
			}
		} catch (Exception _error) when (_error is IndexOutOfRangeException || _error is FormatException) {
			Console.WriteLine("usage: tap Name | tap Tag:Name | swipe dx dy | call Component.Method [value] | wait seconds");
		}
	}
}
