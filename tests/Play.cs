using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test is a fresh launch of the game, played as a player does through the scenes example/ builds.
public abstract class Play : IDisposable {
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected Play() {
		Console.SetOut(log);
	}

	public void Dispose() {
		Console.SetOut(console);
	}

	protected string Log { get { return log.ToString(); } }

	protected int Count(string line) {
		return Log.Split('\n').Count(l => l.Contains(line));
	}

	/// A new launch: statics reset; PlayerPrefs kept only when the game is restarted.
	protected static void Launch(string scene, bool restart = false) {
		Engine.Reset(typeof(Ads).Assembly);
		if (!restart) File.Delete(PlayerPrefs.path);
		Scenes.Register();
		Engine.Load(scene);
	}

	protected static void ToBalls(bool restart = false) {
		Launch("Main", restart);
		Tap(0, 0);
	}

	protected static void ToGame() {
		ToBalls();
		Press("btPlay");
	}

	protected static void Tap(float x, float y) {
		Engine.Tap(new Vector2(x, y));
	}

	protected static void Press(string name) {
		Assert.True(Engine.Press(name), name + " can't be pressed");
	}

	protected static void Wait(float seconds) {
		Engine.Run(seconds);
	}

	protected static T Find<T>(string name) {
		return Engine.Find(name).GetComponent<T>();
	}

	protected static string Text(string name) {
		return Find<Text>(name).text;
	}

	protected static bool Shown(string name) {
		GameObject go = Engine.Find(name);
		return go != null && go.activeInHierarchy;
	}
}
