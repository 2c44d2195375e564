// The tests' helper: loads the scene the program itself builds, with the statics of a fresh start,
// its own PlayerPrefs file and a captured output, and drives it frame by frame.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class GameScene
{
	static Dictionary<FieldInfo, object> statics;
	public static StringWriter Log;
	public static string PrefsPath;

	/// <summary>Loads "rumble" (or another scene) as a new start would, with LANG set to lang.</summary>
	public static void Load(string lang = "en_US.UTF-8", string prefs = null, string scene = "rumble")
	{
		ResetStatics();
		System.Environment.SetEnvironmentVariable("LANG", lang);
		PrefsPath = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
		Engine.PrefsPath = PrefsPath;
		Engine.Out = Log = new StringWriter();
		Program.RegisterScenes();
		Engine.LoadScene(scene);
		Frames(1);
	}

	// Every static of the game and the stand-ins goes back to its value at the first load.
	static void ResetStatics()
	{
		bool first = statics == null;
		if (first) statics = new Dictionary<FieldInfo, object>();
		foreach (Assembly a in new[] { typeof(globales).Assembly, typeof(Engine).Assembly })
			foreach (System.Type t in a.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || f.IsInitOnly) continue;
					if (first) statics[f] = f.GetValue(null) is System.Array arr ? arr.Clone() : f.GetValue(null);
					else f.SetValue(null, statics[f] is System.Array arr ? arr.Clone() : statics[f]);
				}
			}
		Engine.SetAxis("Horizontal", 0);
		Engine.SetAxis("Vertical", 0);
		Engine.SetButton("Fire1", false);
		Engine.SetKey(KeyCode.A, false);
		Engine.SetKey(KeyCode.S, false);
		Engine.SetKey(KeyCode.Space, false);
		Engine.SetTouch(null);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	/// <summary>Runs frames until the condition holds; fails after max frames.</summary>
	public static void Until(System.Func<bool> condition, int max = 3000)
	{
		for (int i = 0; i < max && !condition(); i++) Engine.Frame();
		Assert.True(condition(), "not reached in " + max + " frames");
	}

	public static void Tap()
	{
		Engine.SetButton("Fire1", true);
		Engine.Frame();
		Engine.SetButton("Fire1", false);
		Engine.Frame();
	}

	/// <summary>The space key for one frame, then a frame without it, as the start's space.</summary>
	public static void Space()
	{
		Engine.SetKey(KeyCode.Space, true);
		Engine.Frame();
		Engine.SetKey(KeyCode.Space, false);
		Engine.Frame();
	}

	/// <summary>The vertical axis for one frame, then a frame without it, as the start's up and down.</summary>
	public static void Vertical(float value)
	{
		Engine.SetAxis("Vertical", value);
		Engine.Frame();
		Engine.SetAxis("Vertical", 0);
		Engine.Frame();
	}

	public static void Click(string button)
	{
		Assert.True(Program.Click(button), button + " is not on screen");
	}

	public static GameObject Root(string name)
	{
		foreach (GameObject g in Engine.all) if (g.name == name && g.transform.parent == null) return g;
		return null;
	}

	public static gameControl Control { get { return Root("game").GetComponent<gameControl>(); } }
	public static globales Globals { get { return Root("game").GetComponent<globales>(); } }
	public static Transform Hud(int child) { return Root("HUD").transform.GetChild(child); }
	public static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	public static string Screen { get { return Engine.Render(); } }

	/// <summary>Starts a round from the menu and waits until the player rides.</summary>
	public static void Play()
	{
		Tap();
		Assert.Equal(gameControl.State.INGAME, gameControl.currentState);
		Frames(2);
	}

	/// <summary>Steers off the left side until the player falls.</summary>
	public static void SteerOff()
	{
		Engine.SetAxis("Horizontal", -1);
		Until(() => globales.playerFelt && !Player);
		Engine.SetAxis("Horizontal", 0);
		Frames(1);
	}

	public static string Prefs { get { return File.Exists(PrefsPath) ? File.ReadAllText(PrefsPath) : ""; } }
}
