// The game's start: loads a scene (Main unless one is named) on the engine stand-in and plays it from typed
// commands, printing everything the game and the stand-ins log as it happens.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Program {
	public static void Main(string[] args) {
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "Main");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = w.Length > 0 ? w[0] : "";
			if (command == "tap" && w.Length == 3) Engine.Tap(new Vector2(Number(w[1]), Number(w[2])));
			else if (command == "press" && w.Length == 2) {
				if (!Engine.Press(w[1])) Console.WriteLine(w[1] + " can't be pressed");
			} else if (command == "scroll" && w.Length == 2) {
				HorizontalScrollSnap snap = Engine.sceneObjects.Select(o => o.GetComponent<HorizontalScrollSnap>()).FirstOrDefault(s => s != null);
				if (snap == null) Console.WriteLine("There is no list to scroll here");
				else {
					snap.GoToScreen(int.Parse(w[1]));
					Engine.Frame();
				}
			} else if (command == "wait" && w.Length == 2) Engine.Run(Number(w[1]));
			else if (command == "look") Look();
			else if (command != "") Console.WriteLine("Commands: tap X Y, press NAME, scroll N, wait S, look, quit");
		}
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// The scene's name, then each active object with what a player would see of it.
	static void Look() {
		Console.WriteLine("Scene " + Engine.sceneName);
		foreach (GameObject go in Engine.sceneObjects.Where(o => o.activeInHierarchy)) {
			string seen = "";
			Text text = go.GetComponent<Text>();
			if (text != null) seen += " \"" + text.text.Replace("\n", "\\n") + "\"";
			Button button = go.GetComponent<Button>();
			if (button != null) seen += button.interactable ? " [button]" : " [button, can't be pressed]";
			Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
			if (sprite != null) seen += " sprite " + sprite.name;
			if (go.GetComponent<Collider2D>() != null) seen += " at " + (Vector2)go.transform.position;
			CanvasGroup group = go.GetComponent<CanvasGroup>();
			if (group != null) seen += " alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture);
			Console.WriteLine("  " + go.name + seen);
		}
	}
}
