/*
 * Checks smaller behaviours: the game over title's colour cycling, the menu decoration's random
 * mesh and drag rotation, keys that play a generated tone, extra players, effects that remove
 * themselves, the surface following the player, and the helper methods on globales. ToGameOver
 * reaches GAMEOVER by a fall and a tap, and ColourChanges samples the title colour once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptTests
{
	static Color32 TitleColour { get { return GameScene.Hud(0).GetComponent<Text>().color; } }

	// Frames in which the title's colour changed, over n frames.
	static int ColourChanges(int n)
	{
		// A change counts when a frame's colour differs from the one before it, so n frames give
		// at most n changes.
		int changes = 0;
		for (int i = 0; i < n; i++)
		{
			Color32 before = TitleColour;
			GameScene.Frames(1);
			if (!TitleColour.Equals(before)) changes++;
		}
		return changes;
	}

	static void ToGameOver()
	{
		GameScene.Play();
		GameScene.SteerOff();
		GameScene.Tap();
		Assert.Equal(gameControl.State.GAMEOVER, gameControl.currentState);
	}

	[Fact]
	public void GameOverTitleChangesColourOnlyInGameOver()
	{
		GameScene.Load();
		ToGameOver();
		// In game over the colour should change nearly every frame (at least 4 of 5). Every
		// channel should stay within 150–254, the same range getRandomColor gives.
		Assert.True(ColourChanges(5) >= 4);
		Color32 c = TitleColour;
		Assert.True(c.r >= 150 && c.r <= 254 && c.g >= 150 && c.g <= 254 && c.b >= 150 && c.b <= 254);
		GameScene.Tap();
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		// Two frames let the menu settle. The colour must then hold still for 10 frames, and a
		// second game over must restart the cycling without logging an exception.
		GameScene.Frames(2);
		Assert.Equal(0, ColourChanges(10));
		ToGameOver();
		Assert.True(ColourChanges(5) >= 4);
		Assert.DoesNotContain("Exception", GameScene.Log.ToString());
	}

	[Fact]
	public void MenuDecorationSharesOneRandomMeshAndTurnsWithADrag()
	{
		GameScene.Load();
		GameObject deco = GameScene.Root("figuraMenuDeco");
		List<Mesh> figuras = deco.GetComponent<selectMeshRandom>().figuras;
		MeshFilter[] pieces = { null, null, null };
		for (int i = 0; i < 3; i++) pieces[i] = deco.transform.GetChild(i).GetComponent<MeshFilter>();
		Assert.Contains(pieces[0].sharedMesh, figuras);
		// The meshes are cleared so the next return to the menu has to set them again.
		foreach (MeshFilter p in pieces) p.sharedMesh = null;
		GameScene.Play();
		GameScene.SteerOff();
		GameScene.Tap();
		GameScene.Tap();
		Assert.Equal(gameControl.State.MENU, gameControl.currentState);
		Assert.Contains(pieces[0].sharedMesh, figuras);
		Assert.All(pieces, p => Assert.Same(pieces[0].sharedMesh, p.sharedMesh));
		HashSet<Mesh> seen = new HashSet<Mesh>();
		// Sixty trips to the menu should pick more than one mesh from figuras.
		for (int i = 0; i < 60; i++) { GameScene.Control.toMenu(); seen.Add(pieces[0].sharedMesh); }
		Assert.True(seen.Count > 1);

		// A horizontal drag of 30 should turn the decoration about z only, and a vertical drag
		// about x only.
		Engine.SetTouch(new Vector2(30, 0));
		GameScene.Frames(1);
		Quaternion q = deco.transform.rotation;
		Assert.True(q.z != 0 && q.x == 0 && q.y == 0);
		deco.transform.rotation = Quaternion.identity;
		Engine.SetTouch(new Vector2(0, 30));
		GameScene.Frames(1);
		Engine.SetTouch(null);
		q = deco.transform.rotation;
		Assert.True(q.x != 0 && q.y == 0 && q.z == 0);
		// A drag down turns the other way.
		deco.transform.rotation = Quaternion.identity;
		Engine.SetTouch(new Vector2(0, -30));
		GameScene.Frames(1);
		Engine.SetTouch(null);
		// A downward drag of the same size gives the opposite x component.
		Assert.Equal(-q.x, deco.transform.rotation.x, 5);
	}

	[Fact]
	public void NoiseKeysPlayTheGeneratedClip()
	{
		GameScene.Load();
		GameObject sound = GameScene.Root("soundManager");
		SoundGen gen = sound.GetComponent<SoundGen>();
		AudioSource source = sound.GetComponent<AudioSource>();
		foreach (KeyCode key in new[] { KeyCode.A, KeyCode.S })
		{
			// Clearing the log for each key ties the sound line to this key press.
			GameScene.Log.GetStringBuilder().Clear();
			// Known values let the test see the press change the frequency and reset the position
			// to 0.
			gen.frequency = 440;
			gen.position = 7;
			Engine.SetKey(key, true);
			GameScene.Frames(1);
			Engine.SetKey(key, false);
			Assert.Contains("sound: MySinusoid", GameScene.Log.ToString());
			Assert.Equal("MySinusoid", source.clip.name);
			Assert.Equal(0.1f, source.volume);
			Assert.NotEqual(440f, gen.frequency);
			Assert.Equal(0, gen.position);
		}
	}

	[Fact]
	public void ExtraPlayersAre10ApartWithTheirIds()
	{
		GameScene.Load();
		playersController pc = GameScene.Root("game").GetComponent<playersController>();
		// Each created player sits 10 further along x, with an id equal to its list index: x 0, 10
		// and 20.
		for (int i = 0; i < 3; i++) pc.CreatePlayer();
		Assert.Equal(3, pc.playersList.Count);
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(i * 10f, pc.playersList[i].transform.position.x);
			Assert.Equal(i, pc.playersList[i].GetComponent<PlayerMove>().playerID);
		}
	}

	[Fact]
	public void EffectsEndThemselves()
	{
		GameScene.Load();
		// Its first frame runs Start, which plays the sound; then it lives 14 frames.
		GameObject jump = Object.Instantiate(GameScene.Control.player.GetComponent<PlayerMove>().jumpDust);
		GameScene.Frames(1);
		Assert.Contains("sound: dust", GameScene.Log.ToString());
		Assert.Equal(0.5f, jump.GetComponent<AudioSource>().pitch);
		// After 14 frames in all the object still exists, and the fifteenth frame removes it.
		GameScene.Frames(13);
		Assert.True(jump);
		GameScene.Frames(1);
		Assert.False(jump);

		GameObject dust = Object.Instantiate(GameScene.Control.cubesControllerObj.GetComponent<cubesController>().jumpdustPrefab);
		// The particle lifetime times 24 gives a frame count. The object should survive life - 1
		// frames and be gone within 3 more.
		int life = (int)(dust.GetComponent<ParticleSystem>().lifetime * 24);
		GameScene.Frames(life - 1);
		Assert.True(dust);
		GameScene.Frames(3);
		Assert.False(dust);

		GameObject hole = Object.Instantiate(GameScene.Control.holePrefab);
		// The hole grows while left alone. goShrink reverses this at once, and the object is
		// destroyed within 100 frames.
		GameScene.Frames(2);
		float grown = hole.transform.localScale.x;
		GameScene.Frames(2);
		Assert.True(hole.transform.localScale.x > grown);
		grown = hole.transform.localScale.x;
		hole.GetComponent<GrowSphere>().goShrink();
		GameScene.Frames(1);
		Assert.True(hole.transform.localScale.x < grown);
		GameScene.Until(() => !hole, 100);

		Transform surface = GameScene.Root("surface").transform;
		Vector3 start = surface.position;
		GameScene.Play();
		GameScene.Frames(20);
		// Once the round runs, the surface follows only the player's z; its x and y stay where
		// they started.
		Assert.Equal(GameScene.Player.transform.position.z, surface.position.z);
		Assert.NotEqual(start.z, surface.position.z);
		Assert.Equal(start.x, surface.position.x);
		Assert.Equal(start.y, surface.position.y);
	}

	[Fact]
	public void GlobalesValueHelpersStayInTheirRanges()
	{
		GameScene.Load();
		Matrix4x4 before = GUI.matrix;
		// BeginGUI and EndGUI must pair up. EndGUI restores the matrix from before BeginGUI, and
		// one more EndGUI with nothing saved throws.
		globales.BeginGUI();
		GUI.matrix = new Matrix4x4();
		globales.EndGUI();
		Assert.Equal(before, GUI.matrix);
		Assert.Throws<System.ArgumentOutOfRangeException>(() => globales.EndGUI());

		Camera cam = Camera.main;
		// These are the full view width and height of the orthographic camera. Random positions
		// must lie within 40% of them on each side of the camera's centre.
		float w = cam.orthographicSize * 2 * cam.aspect, h = cam.orthographicSize * 2;
		HashSet<int> signs = new HashSet<int>();
		for (int i = 0; i < 200; i++)
		{
			Vector2 p = globales.getRandomPos();
			Assert.InRange(p.x, cam.transform.position.x - 0.4f * w, cam.transform.position.x + 0.4f * w);
			Assert.InRange(p.y, cam.transform.position.y - 0.4f * h, cam.transform.position.y + 0.4f * h);
			Vector3 r = globales.getRandomRot();
			Assert.True(r.x >= 0.1f && r.x <= 0.9f && r.y >= 0.1f && r.y <= 0.9f && r.z >= 0 && r.z <= 360);
			Color32 c = globales.getRandomColor();
			Assert.True(c.r >= 150 && c.r <= 254 && c.g >= 150 && c.g <= 254 && c.b >= 150 && c.b <= 254 && c.a == 255);
			signs.Add(globales.RandomSign());

			// The start colour puts two channels near the ends: red at 5 and blue at 250.
			Color32 old = new Color32(5, 100, 250, 128);
			cam.backgroundColor = old;
			globales.setCameraLevelColor();
			Color32 n = cam.backgroundColor;
			// Near 0 or 255 a channel stops there instead of wrapping to the other end.
			foreach (int d in new[] { n.r - old.r, n.g - old.g, n.b - old.b, n.a - old.a })
				Assert.InRange(d, -10, 9);
			globales.setCameraRandomColor();
			n = cam.backgroundColor;
			// Random camera colours use 10–127 on every channel, alpha included.
			Assert.True(n.r >= 10 && n.r <= 127 && n.g >= 10 && n.g <= 127 && n.b >= 10 && n.b <= 127 && n.a >= 10 && n.a <= 127);
		}
		// Over 200 draws, both signs should appear.
		Assert.Equal(new HashSet<int> { 1, -1 }, signs);
		globales.setGrey();
		Assert.Equal(new Color32(85, 85, 85, 85), (Color32)cam.backgroundColor);
	}

	static IEnumerator SleepThen(float t, bool[] done)
	{
		// Yields the wait that sleep returns, then marks done.
		yield return globales.sleep(t);
		done[0] = true;
	}

	[Fact]
	public void GlobalesSceneHelpersDoWhatTheySay()
	{
		GameScene.Load();
		GameObject shot = new GameObject("shot");
		shot.transform.position = new Vector3(5, 5, 0);
		// Expects three clones at radius 10 around (5, 5), in 120° steps; for example, i = 1 gives
		// about (0, 13.66).
		globales.lanzaEnDirecciones(shot);
		List<GameObject> copies = Engine.all.FindAll(g => g.name == "shot(Clone)");
		Assert.Equal(3, copies.Count);
		for (int i = 0; i < 3; i++)
		{
			float a = i * 120 * Mathf.Deg2Rad;
			Vector3 p = copies[i].transform.position;
			Assert.Equal(5 + 10 * Mathf.Cos(a), p.x, 3);
			Assert.Equal(5 + 10 * Mathf.Sin(a), p.y, 3);
		}

		// The check reports false with no Player-tagged object added and with one added, and true
		// with two.
		Assert.False(globales.checkPlayersMissing());
		GameObject one = new GameObject("one") { tag = "Player" };
		Assert.False(globales.checkPlayersMissing());
		GameObject two = new GameObject("two") { tag = "Player" };
		Assert.True(globales.checkPlayersMissing());
		Object.Destroy(one);
		Object.Destroy(two);

		GameObject menu = new GameObject("menuItem") { tag = "Menu" };
		// clearMenu destroys Menu-tagged objects, but Unity carries out Destroy at the end of the
		// frame, so the object survives until a frame passes.
		globales.clearMenu();
		Assert.True(menu);
		GameScene.Frames(1);
		Assert.False(menu);

		bool[] done = { false };
		// A one-second sleep is not finished after 24 frames, but it is after 26.
		GameScene.Globals.StartCoroutine(SleepThen(1f, done));
		GameScene.Frames(24);
		Assert.False(done[0]);
		GameScene.Frames(2);
		Assert.True(done[0]);
	}
}
