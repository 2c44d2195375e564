/*
 * Plays rounds through GameScene and checks riding physics, steering, falls and continues, game
 * over scoring, level progression, on-screen controls and sounds. Sounds are checked through
 * "sound: name" lines in GameScene.Log: Mark records the log's length before an action, and Since
 * returns only what was written after it. The first fall of a round gives CONTINUE, and a tap
 * after it gives GAMEOVER, as SteerOffAndTap asserts. Prefs built by Saved seed the lifetime
 * meters and game counts so that a round lands on a chosen boundary.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
	// A prefs file holding these lines, for GameScene.Load(prefs: ...).
	static string Saved(params string[] lines)
	{
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
		File.WriteAllLines(path, lines);
		return path;
	}

	// The log written since mark, and how many times a line occurs in it.
	static string Since(int mark) { return GameScene.Log.ToString().Substring(mark); }
	static int Mark { get { return GameScene.Log.ToString().Length; } }
	/// <summary>
	/// Counts whole lines after trimming, so "sound: slide" matches only lines that are exactly
	/// that, not lines that merely contain it.
	/// </summary>
	static int Lines(string log, string line) { return log.Split('\n').Count(l => l.Trim() == line); }

	static GameObject Child(Transform parent, string name)
	{
		// Searches direct children only and returns the first child with that name, or null.
		for (int i = 0; i < parent.childCount; i++) if (parent.GetChild(i).gameObject.name == name) return parent.GetChild(i).gameObject;
		return null;
	}

	// The meters shown on the HUD ("meters #RRGGBB 123 METERS").
	static int HudMeters()
	{
		// Split on spaces, "meters #RRGGBB 123 METERS" has the number at index 2. First throws
		// when no meters line is on screen.
		string line = GameScene.Screen.Split('\n').First(l => l.StartsWith("meters #"));
		return int.Parse(line.Split(' ')[2]);
	}

	static void SteerOffAndTap()
	{
		GameScene.SteerOff();
		Assert.Equal(gameControl.State.CONTINUE, gameControl.currentState);
		GameScene.Tap();
		Assert.Equal(gameControl.State.GAMEOVER, gameControl.currentState);
	}

	[Fact]
	public void PlayStartsRoundWithPlayerObstaclesAndStageName()
	{
		GameScene.Load();
		int games = globales.numberOfGames, mark = Mark;
		GameScene.Play();
		// Play itself raises the game count and starts both the music and the start sound.
		Assert.Equal(games + 1, globales.numberOfGames);
		Assert.Contains("sound: music", Since(mark));
		Assert.Contains("sound: start", Since(mark));
		// 24 frames give the spawners time to place the player, the rocks and the bar.
		GameScene.Frames(24);
		Assert.NotNull(GameScene.Player);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Rock"));
		Assert.NotNull(GameScene.Root("bar(Clone)"));
		Assert.Contains(GameScene.Screen.Split('\n'), l => l.StartsWith("label #") && l.EndsWith(" WORLD 1"));
		Assert.False(globales.gameNight);

		// The tenth game is a night round: lights off.
		GameScene.Load(prefs: Saved("numberOfGames=9"));
		// The light is fetched before Play because FindGameObjectWithTag only finds active
		// objects, and the night round deactivates it.
		GameObject light = GameObject.FindGameObjectWithTag("light");
		GameScene.Play();
		Assert.True(globales.gameNight);
		Assert.False(light.activeSelf);
	}

	[Fact]
	public void RideSpeedsUpToCapCountsMetersAndRecyclesRocks()
	{
		GameScene.Load();
		GameScene.Play();
		PlayerMove move = GameScene.Player.GetComponent<PlayerMove>();
		Rigidbody body = GameScene.Player.GetComponent<Rigidbody>();
		// Velocity z is negative downhill, so going faster shows as a value more than 1 below the
		// starting speed after 24 frames.
		float speed = body.velocity.z;
		int meters = HudMeters();
		GameScene.Frames(24);
		Assert.True(body.velocity.z < speed - 1, "not faster downhill: " + body.velocity.z);
		Assert.True(HudMeters() > meters);
		// Once fallSpeed reaches the cap, it must still sit exactly on it 48 frames later.
		GameScene.Until(() => move.fallSpeed <= move.maxFallSpeed, 600);
		GameScene.Frames(48);
		Assert.Equal(move.maxFallSpeed, move.fallSpeed);
		// Riding straight at the cap pushes the board neither way.
		Assert.Equal(0f, GameScene.Player.transform.position.x);

		// Rocks passed by more than THRESHOLD_TO_SPAWN are placed again ahead, with a level model.
		cubesController cubes = GameScene.Root("cubesController(Clone)").GetComponent<cubesController>();
		// By now the player is past z -1000, far enough down the slope that the first rocks have
		// been passed and recycled.
		Assert.True(GameScene.Player.transform.position.z < -1000);
		// A positive value means the rock is behind the player, because the player travels toward
		// negative z.
		System.Func<GameObject, float> ahead = r => r.transform.position.z - GameScene.Player.transform.position.z;
		// Bounds for a recycled rock: no more than THRESHOLD_TO_SPAWN behind, and no further ahead
		// than generationPos plus distMaxPropsEachOtherZ, each bound with 10 of slack.
		float behind = cubes.THRESHOLD_TO_SPAWN + 10, front = -cubes.generationPos - cubes.distMaxPropsEachOtherZ - 10;
		// makeRocks recycles the first nMaxRocas of its pool.
		GameObject[] pool = cubes.rocas.Take(cubes.nMaxRocas).ToArray();
		// Waits up to 24 frames for the whole pool to fall inside the bounds, since recycling may
		// lag by a few frames.
		for (int i = 0; i < 24 && !pool.All(r => ahead(r) <= behind && ahead(r) >= front); i++) GameScene.Frames(1);
		Assert.All(pool, r => Assert.InRange(ahead(r), front, behind));
		// Each recycled rock must carry one of the Modelos meshes.
		Assert.All(pool, r => Assert.Contains(r.GetComponent<MeshFilter>().sharedMesh, cubes.Modelos));
	}

	[Fact]
	public void SteeringLeftSlidesOncePerTurnWithParticles()
	{
		GameScene.Load();
		GameScene.Play();
		GameObject player = GameScene.Player;
		int mark = Mark;
		// Holding the axis at -1 for 12 frames should emit particles and move x below 0. The slide
		// sound should play once for the turn, not once per frame.
		Engine.SetAxis("Horizontal", -1);
		GameScene.Frames(12);
		Assert.True(player.GetComponent<ParticleSystem>().particleCount > 0);
		Engine.SetAxis("Horizontal", 0);
		Assert.True(player.transform.position.x < 0);
		Assert.Equal(1, Lines(Since(mark), "sound: slide"));
	}

	[Fact]
	public void GoingHighScalesPlayerAndLandingLeavesDust()
	{
		GameScene.Load();
		GameScene.Play();
		GameObject player = GameScene.Player;
		// Lifts the player to y 8 but keeps its z; one frame later its scale should be about 2
		// (between 1.9 and 2.01).
		player.transform.position = new Vector3(0, 8, player.transform.position.z);
		GameScene.Frames(1);
		Assert.InRange(player.transform.localScale.x, 1.9f, 2.01f);
		int mark = Mark;
		// Waits up to 48 frames for the landing dust; the player should by then be near the
		// ground. One frame later the dust's Start has set its pitch to 0.5 and logged the dust
		// sound.
		GameScene.Until(() => GameScene.Root("jumpDust(Clone)") != null, 48);
		Assert.True(player.transform.position.y < 1);
		GameScene.Frames(1);
		Assert.Equal(0.5f, GameScene.Root("jumpDust(Clone)").GetComponent<AudioSource>().pitch);
		Assert.Contains("sound: dust", Since(mark));
	}

	[Fact]
	public void FirstFallOffersContinueThatPutsPlayerBackOnce()
	{
		GameScene.Load();
		GameScene.Play();
		// A tap while riding is not taken as the tap that ends the round.
		GameScene.Tap();
		GameScene.SteerOff();
		GameScene.Frames(1);
		Assert.Equal(gameControl.State.CONTINUE, gameControl.currentState);
		Assert.True(globales.meterScore > 0);
		// HUD 29 is the continue offer shown after the first fall of a day round.
		Assert.True(GameScene.Hud(29).gameObject.activeSelf);

		// The continue point is recorded at the fall; a rock is then placed near it before
		// watching.
		Vector3 fall = globales.coordContinue;
		GameObject rock = RockNear(fall);
		GameScene.Click("watch");
		Assert.Equal(gameControl.State.INGAME, gameControl.currentState);
		// Continuing puts the player back at x 0 and y 0, at the fall's z.
		Assert.Equal(new Vector3(0, 0, fall.z), GameScene.Player.transform.position);
		AssertMovedAway(rock, fall);

		// A second fall in the same round goes straight to GAMEOVER, so continue is offered only
		// once.
		GameScene.Tap();
		GameScene.SteerOff();
		GameScene.Frames(1);
		Assert.Equal(gameControl.State.GAMEOVER, gameControl.currentState);

		// No ad offer in a night round.
		GameScene.Load(prefs: Saved("numberOfGames=9"));
		GameScene.Play();
		GameScene.SteerOff();
		// A night round still enters CONTINUE, but without the HUD 29 offer.
		Assert.Equal(gameControl.State.CONTINUE, gameControl.currentState);
		Assert.False(GameScene.Hud(29).gameObject.activeSelf);
	}

	// A rock put 22 m from the fall point, well within removeRockSpawnArea.
	static GameObject RockNear(Vector3 fall)
	{
		GameObject rock = GameObject.FindGameObjectsWithTag("Rock")[0];
		rock.transform.position = new Vector3(10, 0, fall.z - 20);
		return rock;
	}

	// After a fall only y and z of the continue point count.
	static void AssertMovedAway(GameObject rock, Vector3 fall)
	{
		float area = GameScene.Root("cubesController(Clone)").GetComponent<cubesController>().removeRockSpawnArea;
		// The rock that RockNear placed at x 10 and 20 back starts sqrt(10² + fall.y² + 20²) away,
		// at least 22.4. The continue has to push it out to removeRockSpawnArea or further.
		Vector3 point = new Vector3(0, fall.y, fall.z);
		Assert.True(Vector3.Distance(point, rock.transform.position) >= area, "rock at " + rock.transform.position + ", continue point " + point);
	}

	[Fact]
	public void GameOverKeepsRecordAddsLifetimeMetersAndSaves()
	{
		GameScene.Load();
		// Equalling the best is no new record.
		GameScene.Play();
		GameScene.SteerOff();
		// Setting the best to this round's score before the tap makes the score equal to the
		// record, not greater.
		globales.maxDistance = globales.meterScore;
		GameScene.Tap();
		Assert.Equal(gameControl.State.GAMEOVER, gameControl.currentState);
		Assert.False(globales.showNewRecord);
		Assert.False(GameScene.Hud(15).gameObject.activeSelf);
		// A tap in GAMEOVER returns to the menu before the next round.
		GameScene.Tap();

		GameScene.Play();
		// Riding 24 frames before the fall builds a score meant to beat the best set in the first
		// round.
		GameScene.Frames(24);
		int total = globales.totalLifeMeters;
		SteerOffAndTap();
		int meters = globales.meterScore;
		Assert.Equal(meters, globales.maxDistance);
		Assert.True(GameScene.Hud(15).gameObject.activeSelf);
		Assert.Contains(GameScene.Screen.Split('\n'), l => l.StartsWith("record #") && l.EndsWith("NEW RECORD!"));
		// The lifetime total grows by exactly this round's meters.
		Assert.Equal(total + meters, globales.totalLifeMeters);

		// The count-up toward the next medal.
		Scrollbar bar = Child(GameScene.Hud(39), "bar").GetComponent<Scrollbar>();
		// After game over, lastTotalLifeMeters counts up to totalLifeMeters. On the way, the medal
		// bar should grow and the coin sound should play more than ten times.
		int mark = Mark;
		GameScene.Frames(2);
		float size = bar.size;
		GameScene.Until(() => globales.lastTotalLifeMeters == globales.totalLifeMeters, 600);
		Assert.True(bar.size > size);
		Assert.True(Lines(Since(mark), "sound: coin") > 10);

		// The quit writes the prefs, and both values are read back from the file.
		Engine.Quit();
		Assert.Contains("maxDistance=" + meters, File.ReadAllLines(GameScene.PrefsPath));
		Assert.Contains("totalLifeMeters=" + (total + meters), File.ReadAllLines(GameScene.PrefsPath));
	}

	[Fact]
	public void SpaceMovesOneScreenAtATime()
	{
		GameScene.Load();
		GameScene.Play();
		GameScene.SteerOff();
		// The first Space turns CONTINUE into GAMEOVER and the second goes to MENU. Each press
		// moves one screen, and no new round starts, so the count stays at 1.
		GameScene.Space();
		Assert.Equal(gameControl.State.GAMEOVER, gameControl.currentState);
		GameScene.Space();
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		Assert.Equal(1, globales.numberOfGames);
	}

	[Fact]
	public void LevelsFollowLifetimeMeterSteps()
	{
		GameScene.Load();
		// Each row is {lifetime meters, level, current step, next step}. 999 is still level 0 with
		// the next step at 1000, and 1000 reaches level 1. From 40000 up the level stays at 40
		// with int.MaxValue as the next step, so 45000 gives the same row.
		foreach (int[] c in new[] { new[] { 999, 0, 0, 1000 }, new[] { 1000, 1, 1000, 2000 }, new[] { 40000, 40, 40000, int.MaxValue }, new[] { 45000, 40, 40000, int.MaxValue } })
		{
			globales.totalLifeMeters = c[0];
			ProgController.CheckProgresionAndLevel();
			Assert.Equal(c[1], globales.level);
			Assert.Equal(c[2], ProgController.currentProgression);
			Assert.Equal(c[3], ProgController.nextProgression);
		}
		// With the level left at 40 by the last row, the challenge index is expected to be 39.
		ProgController.WarmChallengeCheck();
		Assert.Equal(39, globales.currentChallengeIndex);
	}

	[Fact]
	public void CountPassingNextStepLevelsUp()
	{
		// Starting at 990 with the count-up already caught up, any round over 10 meters crosses
		// the 1000 step; for example, 990 + 15 = 1005 gives level 1.
		GameScene.Load(prefs: Saved("totalLifeMeters=990", "lastTotalLifeMeters=990"));
		GameScene.Play();
		SteerOffAndTap();
		Assert.True(globales.meterScore > 10);
		GameScene.Until(() => gameControl.currentState == gameControl.State.LEVELUP, 600);
		Assert.Equal(1, globales.level);
		Assert.Equal("medal1", Child(GameScene.Hud(39), "popup").GetComponent<Image>().sprite.name);
		// The level-up screen stops the music.
		Assert.False(GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>().isPlaying);
		Text typed = Child(GameScene.Hud(39), "textPopup").GetComponent<Text>();
		string congrats = SmartLocalization.LanguageManager.Instance.GetTextValue("congrats");
		// The popup text types itself out: it is not complete at first, and it is complete after
		// 72 frames.
		Assert.NotEqual(congrats, typed.text);
		GameScene.Frames(72);
		Assert.Equal(congrats, typed.text);
		// Three full turns end upright.
		Assert.Equal(1f, Mathf.Abs(Child(GameScene.Hud(39), "popup").transform.rotation.w), 4);
		// The screen lists the popup with its sprite name.
		Assert.Contains(GameScene.Screen.Split('\n'), l => l == "popup [medal1]");

		GameScene.Tap();
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		// After the tap, the first medal is shown in the menu.
		Assert.True(GameScene.Hud(48).GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void TapInGameOverGoesBackToMenuWithNewDecoration()
	{
		// With 2000 lifetime meters, the second medal child should show and the third should not.
		GameScene.Load(prefs: Saved("totalLifeMeters=2000"));
		GameScene.Play();
		SteerOffAndTap();
		Transform deco = GameScene.Root("figuraMenuDeco").transform;
		// Clearing the decoration meshes shows that the return to the menu assigns them again,
		// with one mesh shared by every piece.
		for (int i = 0; i < deco.childCount; i++) deco.GetChild(i).GetComponent<MeshFilter>().sharedMesh = null;
		int mark = Mark;
		GameScene.Tap();
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		Transform medals = GameScene.Hud(48);
		Assert.True(medals.gameObject.activeSelf);
		Assert.True(medals.GetChild(1).gameObject.activeSelf);
		Assert.False(medals.GetChild(2).gameObject.activeSelf);
		Mesh mesh = deco.GetChild(0).GetComponent<MeshFilter>().sharedMesh;
		Assert.NotNull(mesh);
		for (int i = 1; i < deco.childCount; i++) Assert.Same(mesh, deco.GetChild(i).GetComponent<MeshFilter>().sharedMesh);
		Assert.Contains("sound: music", Since(mark));
	}

	[Fact]
	public void OnScreenLeftButtonSteersOnlyInRound()
	{
		GameScene.Load();
		// The default controls mode is 1. In the menu the left button is not on screen, so
		// Program.Click reports false.
		Assert.Equal(1, globales.controlsMode);
		Assert.False(Program.Click("left"));
		GameScene.Play();
		Assert.True(GameScene.Hud(47).gameObject.activeSelf);
		GameScene.Click("left");

		GameObject player = GameScene.Player;
		PlayerMove move = player.GetComponent<PlayerMove>();
		float x = player.transform.position.x;
		// setLeft and unSetLeft act as the button's press and release. The player should move left
		// within 6 frames, and after the release the slide sound is not marked as played.
		move.setLeft();
		GameScene.Frames(6);
		Assert.True(player.transform.position.x < x);
		move.unSetLeft();
		GameScene.Frames(1);
		Assert.False(player.GetComponent<SlideSounds>().Played);
	}

	[Fact]
	public void StartAndEndSoundsPlayUnlessEffectsMuted()
	{
		GameScene.Load();
		int mark = Mark;
		GameScene.Play();
		// Clearing isContinue makes the first fall end at GAMEOVER directly, without the continue
		// screen.
		globales.isContinue = false;
		GameScene.SteerOff();
		Assert.Equal(gameControl.State.GAMEOVER, gameControl.currentState);
		Assert.Contains("sound: start", Since(mark));
		Assert.Contains("sound: endgame", Since(mark));
		GameScene.Tap();

		// Down and a tap toggle SOUND on the menu, which mutes effects; up returns the highlight
		// to PLAY.
		GameScene.Vertical(-1);
		GameScene.Tap();
		Assert.True(globales.sfxSwitch);
		GameScene.Vertical(1);
		mark = Mark;
		GameScene.Play();
		globales.isContinue = false;
		GameScene.SteerOff();
		Assert.Equal(gameControl.State.GAMEOVER, gameControl.currentState);
		// With effects muted, neither the start sound nor the end sound is logged.
		Assert.DoesNotContain("sound: start", Since(mark));
		Assert.DoesNotContain("sound: endgame", Since(mark));
	}
}
