/*
 * Drives the game scene through GameScene's loading, frame stepping and simulated input, then
 * checks the menu flow, HUD visibility and label colours, and what ends up in the saved prefs.
 * Each test starts with GameScene.Load, which may be given a locale and a prefs file built by
 * PrefsFile. After each action the test reads static state such as gameControl.currentState and
 * fields of globales. HUD entries are reached by child index through GameScene.Hud; the
 * highlighted menu option's label is white and the others are grey. Saving is checked through
 * SavedOnQuit, which quits before it reads the prefs text.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Saved progress shared by several tests; the 120 comes back on screen as the "BEST 120"
	/// label.
	/// </summary>
	const string Progress = "maxDistance=120\ntotalLifeMeters=2500\nnumberOfGames=3\n";

	// A prefs file holding the given lines.
	static string PrefsFile(string text)
	{
		// A fresh Guid in the name gives each call its own file, so two tests do not share prefs.
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
		File.WriteAllText(path, text);
		return path;
	}

	// The colour of a HUD option's label (its child 0).
	static Color Label(int child) { return GameScene.Hud(child).GetChild(0).GetComponent<Text>().color; }
	/// <summary>
	/// Checks the entry's own active flag only, not whether its parents are active.
	/// </summary>
	static bool Shown(int child) { return GameScene.Hud(child).gameObject.activeSelf; }
	/// <summary>
	/// The dome hint is the second child of the "cupulaVecina" root object.
	/// </summary>
	static GameObject Hint { get { return GameScene.Root("cupulaVecina").transform.GetChild(1).gameObject; } }

	// The saved prefs, as written when the program quits.
	static string SavedOnQuit() { Engine.Quit(); return GameScene.Prefs; }

	/// <summary>
	/// Sums the absolute RGB differences and ignores alpha; for example, white against a 0.5 grey
	/// gives 0.5 × 3 = 1.5. It only has to show that one colour moves closer to another.
	/// </summary>
	static float Distance(Color a, Color b) { return Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b); }

	[Fact]
	public void LogoLoadsTheGameAfterItsTimer()
	{
		GameScene.Load(scene: "logo");
		// After 100 frames the logo is still showing. The game root must then appear within 60
		// more frames, and one further frame lets the logo root go.
		GameScene.Frames(100);
		Assert.Null(GameScene.Root("game"));
		GameScene.Until(() => GameScene.Root("game") != null, 60);
		GameScene.Frames(1);
		Assert.Null(GameScene.Root("logo"));
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		Assert.Contains("label #FFFFFF PLAY", GameScene.Screen);
	}

	[Fact]
	public void LaunchReadsSavedProgressAndShowsMenu()
	{
		// sfxSwitch=1 is added to the shared progress, so the sound option's marker (HUD 11, child
		// 1) should start out active.
		GameScene.Load(prefs: PrefsFile(Progress + "sfxSwitch=1\n"));
		Assert.Equal(120, globales.maxDistance);
		Assert.Equal(2500, globales.totalLifeMeters);
		Assert.Equal(3, globales.numberOfGames);
		Assert.True(globales.sfxSwitch);
		string screen = GameScene.Screen;
		// Each label is matched with its leading space and trailing newline, so it must end a
		// screen line, as in " BEST 120\n".
		foreach (string label in new[] { "PLAY", "SOUND", "MUSIC", "RESET PROGRESS", "HOW TO PLAY", "BEST 120" })
			Assert.Contains(" " + label + "\n", screen);
		Assert.True(GameScene.Hud(11).GetChild(1).gameObject.activeSelf);
		// With 2500 lifetime meters, the first two medal children are expected to show and the
		// third is not.
		Transform medals = GameScene.Hud(48);
		Assert.True(medals.GetChild(0).gameObject.activeSelf && medals.GetChild(1).gameObject.activeSelf);
		Assert.False(medals.GetChild(2).gameObject.activeSelf);

		// The surface material should ease toward the colour of the current challenge: closer
		// after 10 frames, and exactly equal within 600 frames.
		Material surface = GameObject.FindGameObjectWithTag("Surface").GetComponent<Renderer>().material;
		Color target = (Color)GameScene.Globals.colors[globales.currentChallengeIndex];
		float before = Distance(surface.color, target);
		GameScene.Frames(10);
		Assert.True(Distance(surface.color, target) < before);
		GameScene.Until(() => surface.color == target, 600);
	}

	[Fact]
	public void BestRecordOnlyOver20AndHowToOnlyUnder10Games()
	{
		// Both values sit on the boundary. A best of exactly 20 keeps the best label (HUD 17)
		// hidden, and exactly 10 games hides the how-to option (HUD 44), while PLAY (HUD 3) stays
		// visible.
		GameScene.Load(prefs: PrefsFile("maxDistance=20\nnumberOfGames=10\n"));
		Assert.False(Shown(17));
		Assert.False(Shown(44));
		Assert.True(Shown(3));
	}

	[Fact]
	public void UpAndDownMoveTheHighlightAndWrap()
	{
		GameScene.Load();
		// The menu options from top to bottom, by HUD index: PLAY, SOUND, MUSIC, RESET PROGRESS.
		int[] options = { 3, 11, 12, 38 };
		// Each press of down (-1) moves the highlight one place. Step 1 lights index 1 (HUD 11),
		// and step 4 lights 4 % 4 = 0, so the highlight is back on PLAY after wrapping past the
		// last option.
		for (int step = 1; step <= 4; step++)
		{
			GameScene.Vertical(-1);
			for (int i = 0; i < options.Length; i++)
				Assert.Equal(i == step % 4 ? Color.white : Color.grey, Label(options[i]));
		}
		// Pressing up from PLAY wraps to the last option, HUD 38.
		GameScene.Vertical(1);
		Assert.Equal(Color.white, Label(38));
		Assert.Equal(Color.grey, Label(3));
	}

	[Fact]
	public void SoundOptionMutesAndIsSaved()
	{
		GameScene.Load();
		// One press down puts the highlight on SOUND. The tap then turns sfxSwitch on, which mutes
		// the soundManager source.
		GameScene.Vertical(-1);
		GameScene.Tap();
		Assert.True(globales.sfxSwitch);
		Assert.True(GameObject.FindGameObjectWithTag("soundManager").GetComponent<AudioSource>().mute);
		Assert.True(GameScene.Hud(11).GetChild(1).gameObject.activeSelf);
		Assert.Contains("sfxSwitch=1", SavedOnQuit());

		// Loading again from the prefs path just written carries sfxSwitch=1 into the new run, so
		// this tap turns the switch off and unmutes the source.
		GameScene.Load(prefs: GameScene.PrefsPath);
		GameScene.Vertical(-1);
		GameScene.Tap();
		Assert.False(globales.sfxSwitch);
		Assert.False(GameObject.FindGameObjectWithTag("soundManager").GetComponent<AudioSource>().mute);
		Assert.False(GameScene.Hud(11).GetChild(1).gameObject.activeSelf);
		Assert.Contains("sound: button", GameScene.Log.ToString());
	}

	[Fact]
	public void MusicOptionMutesAndIsSaved()
	{
		GameScene.Load();
		// Two presses down reach MUSIC.
		GameScene.Vertical(-1);
		GameScene.Vertical(-1);
		GameScene.Tap();
		Assert.True(globales.musicSwitch);
		Assert.True(GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>().mute);
		Assert.True(GameScene.Hud(12).GetChild(1).gameObject.activeSelf);
		Assert.Contains("musicSwitch=1", SavedOnQuit());
	}

	[Fact]
	public void PauseStopsTimeAndResumeRunsIt()
	{
		GameScene.Load();
		GameScene.Play();
		GameScene.Click("pause");
		Assert.Equal(gameControl.State.PAUSE, gameControl.currentState);
		// With timeScale at 0 the player's z must not move over 10 frames; after resume it must
		// change.
		Assert.Equal(0f, Time.timeScale);
		float z = GameScene.Player.transform.position.z;
		GameScene.Frames(10);
		Assert.Equal(z, GameScene.Player.transform.position.z);
		GameScene.Click("resume");
		Assert.Equal(gameControl.State.INGAME, gameControl.currentState);
		Assert.Equal(1f, Time.timeScale);
		GameScene.Frames(10);
		Assert.NotEqual(z, GameScene.Player.transform.position.z);
	}

	[Fact]
	public void OneMoreTimeStartsANewRound()
	{
		GameScene.Load();
		GameScene.Play();
		// A fall followed by a tap ends the round at GAMEOVER.
		GameScene.SteerOff();
		GameScene.Tap();
		Assert.Equal(gameControl.State.GAMEOVER, gameControl.currentState);
		// This is the second game since the fresh load, so numberOfGames should reach 2, and the
		// player and bar are spawned again within two frames.
		GameScene.Click("onemoretime");
		GameScene.Frames(2);
		Assert.Equal(gameControl.State.INGAME, gameControl.currentState);
		Assert.Equal(2, globales.numberOfGames);
		Assert.NotNull(GameScene.Player);
		Assert.NotNull(GameScene.Root("bar(Clone)"));
	}

	[Fact]
	public void SettingsOpenFromMenuAndFromRound()
	{
		GameScene.Load();
		GameScene.Click("settings");
		Assert.Equal(gameControl.State.SETTINGS, gameControl.currentState);
		GameScene.Click("ok");
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		Assert.True(Shown(3));

		GameScene.Play();
		// From inside a round, "back" opens settings; previousState is expected to read MENU, and
		// HUD 6 is shown.
		GameScene.Click("back");
		Assert.Equal(gameControl.State.SETTINGS, gameControl.currentState);
		Assert.Equal(gameControl.State.MENU, GameScene.Control.previousState);
		Assert.True(Shown(6));
	}

	[Fact]
	public void ControlsCycleShowTheModeAndAreSaved()
	{
		GameScene.Load();
		GameScene.Click("settings");
		Transform modes = GameScene.Hud(46);
		// The expected mode before each click. It starts at 1, and each click advances it by one,
		// wrapping from 2 to 0. The loop asserts before it clicks, so the fourth click leaves the
		// mode at 2, which setData and the quit must then save.
		foreach (int mode in new[] { 1, 2, 0, 1 })
		{
			Assert.Equal(mode, globales.controlsMode);
			// Exactly one of the three children is active: the one for the current mode.
			for (int i = 0; i < 3; i++)
				Assert.Equal(i == mode, modes.GetChild(i).gameObject.activeSelf);
			GameScene.Click("controls");
		}
		globales.setData();
		Assert.Contains("controlsMode=2", SavedOnQuit());
	}

	[Fact]
	public void ResetYesWipesProgressAndHidesTheOption()
	{
		GameScene.Load(prefs: PrefsFile(Progress));
		// Three presses down reach RESET PROGRESS, and the tap opens the confirmation screen.
		for (int i = 0; i < 3; i++) GameScene.Vertical(-1);
		GameScene.Tap();
		Assert.Equal(gameControl.State.RESET, gameControl.currentState);
		// The confirmation screen opens on HUD 52, and up moves the highlight to HUD 51. Tapping
		// 51 wipes both the prefs and the in-memory progress, and hides the reset option.
		Assert.Equal(Color.white, Label(52));
		Assert.Equal(Color.grey, Label(51));
		GameScene.Vertical(1);
		Assert.Equal(Color.white, Label(51));
		Assert.Equal(Color.grey, Label(52));
		GameScene.Tap();
		Assert.DoesNotContain("maxDistance", GameScene.Prefs);
		Assert.Equal(0, globales.maxDistance);
		Assert.Equal(0, globales.totalLifeMeters);
		Assert.Equal(0, globales.level);
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		Assert.False(Shown(38));
	}

	[Fact]
	public void ResetNoKeepsProgress()
	{
		GameScene.Load(prefs: PrefsFile(Progress));
		for (int i = 0; i < 3; i++) GameScene.Vertical(-1);
		GameScene.Tap();
		// The second tap answers with the starting choice, HUD 52, which leaves the loaded
		// progress and prefs as they were.
		GameScene.Tap();
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		Assert.Equal(120, globales.maxDistance);
		Assert.Contains("maxDistance=120", GameScene.Prefs);
		Assert.True(Shown(38));

		// The space key that opens the reset screen does not also answer it.
		for (int i = 0; i < 3; i++) GameScene.Vertical(-1);
		GameScene.Space();
		Assert.Equal(gameControl.State.RESET, gameControl.currentState);
	}

	[Fact]
	public void LabelsFollowTheDeviceLanguage()
	{
		// The first argument is the device locale; Spanish labels are expected, including the best
		// label.
		GameScene.Load("es_ES.UTF-8", PrefsFile(Progress));
		Assert.Contains("label #FFFFFF JUGAR", GameScene.Screen);
		Assert.Contains("MEJOR 120", GameScene.Screen);
		GameScene.Play();
		// The hint only appears during a round, so the test waits up to 600 frames for it before
		// reading its text.
		GameScene.Until(() => Hint.activeSelf, 600);
		GameScene.Frames(1);
		Text hint = Hint.GetComponent<Text>();
		Assert.StartsWith("GIRA", hint.text);
		Assert.EndsWith(" METROS", GameScene.Hud(1).GetComponent<Text>().text);

		// A language change at runtime relabels the existing texts after one frame. The switch
		// back to Spanish is checked with no frame in between.
		SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
		GameScene.Frames(1);
		Assert.StartsWith("STEER", hint.text);
		Assert.EndsWith(" METERS", GameScene.Hud(1).GetComponent<Text>().text);
		Assert.Equal("BEST 120", GameScene.Hud(17).GetComponent<Text>().text);
		SmartLocalization.LanguageManager.Instance.ChangeLanguage("es");
		Assert.StartsWith("GIRA", hint.text);
	}

	[Fact]
	public void OtherLanguagesShowEnglish()
	{
		// A null locale is covered as well as an unsupported one.
		foreach (string lang in new[] { "fr_FR.UTF-8", null })
		{
			GameScene.Load(lang);
			Assert.Contains("label #FFFFFF PLAY", GameScene.Screen);
		}
	}

	[Fact]
	public void HowToShowsTheTutorialAndOkGoesBack()
	{
		GameScene.Load();
		GameScene.Click("howto");
		Assert.Equal(gameControl.State.TUTORIAL, gameControl.currentState);
		Assert.Contains("tutorial #", GameScene.Screen);
		GameScene.Click("ok2");
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		// Leaving the tutorial with "ok2" should hide HUD 45 again.
		Assert.False(Shown(45));
	}

	[Fact]
	public void DomeHintShowsOncePastTheDome()
	{
		GameScene.Load();
		Assert.False(Hint.activeSelf);
		GameScene.Play();
		Assert.False(Hint.activeSelf);
		// The hint appears once the player is past z -136. Moving the dome to z -135 and stepping
		// one frame should hide it again.
		GameScene.Until(() => GameScene.Player.transform.position.z < -136, 600);
		GameScene.Frames(1);
		Assert.True(Hint.activeSelf);
		GameScene.Root("cupulaVecina").transform.position = new Vector3(0, 0, -135);
		GameScene.Frames(1);
		Assert.False(Hint.activeSelf);
	}
}
