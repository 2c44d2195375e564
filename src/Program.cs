// The start of the game outside Unity. There are no scene files: the two scenes, "logo" and
// "rumble", are built here in code as the engine would load them, registered with the engine
// stand-in, and played from commands typed one a line on standard input.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// A HUD button: the object that has to be on screen, and what clicking it does.
	/// </summary>
	public class HudButton {
		public GameObject target;
		public System.Action onClick;
	}

	/// <summary>
	/// HUD buttons by label key. Filled each time "rumble" is built, because every load makes new
	/// objects, and emptied when "logo" is built.
	/// </summary>
	public static Dictionary<string, HudButton> buttons = new Dictionary<string, HudButton>();

	// The rumble scene's gameControl; null while the logo scene is loaded.
	static gameControl control;

	// The game's levels; the per-level lists have one entry for each, the per-stage ones one more.
	const int LEVELS = 40;

	const string USAGE = "usage: wait [N] | tap | space | up | down | left | right | straight | key NAME | drag DX DY | click NAME | show | quit";

	public static void Main (string[] args) {
		RegisterScenes ();
		Engine.LoadScene ("logo");
		string line;
		while ((line = System.Console.In.ReadLine ()) != null) {
			if (!Run (line)) {
				break;
			}
		}
		Engine.Quit ();
	}

	public static void RegisterScenes () {
		Engine.RegisterScene ("logo", BuildLogo);
		Engine.RegisterScene ("rumble", BuildRumble);
	}

	/// <summary>
	/// Clicks a HUD button by its label key, only while its object is active in the hierarchy.
	/// Returns whether it was clicked.
	/// </summary>
	public static bool Click (string name) {
		HudButton button;
		if (name == null || !buttons.TryGetValue (name, out button)) {
			return false;
		}
		if (button.target == null || !button.target.activeInHierarchy) {
			return false;
		}
		button.onClick ();
		return true;
	}

	//COMMANDS  ***************************

	// Runs one typed command; false only for quit.
	static bool Run (string line) {
		string[] w = line.Split ((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return true;
		}
		string cmd = w [0];
		int n;
		float dx, dy;
		KeyCode key;

		if (cmd == "quit" && w.Length == 1) {
			return false;
		}
		else if (cmd == "wait" && w.Length <= 2) {
			n = 1;
			if (w.Length == 2 && !int.TryParse (w [1], NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) {
				Usage ();
				return true;
			}
			for (int i = 0; i < n; i++) {
				Engine.Frame ();
			}
		}
		else if (cmd == "tap" && w.Length == 1) {
			Engine.SetButton ("Fire1", true);
			Engine.Frame ();
			Engine.SetButton ("Fire1", false);
			Engine.Frame ();
		}
		else if (cmd == "space" && w.Length == 1) {
			Engine.SetKey (KeyCode.Space, true);
			Engine.Frame ();
			Engine.SetKey (KeyCode.Space, false);
			Engine.Frame ();
		}
		else if ((cmd == "up" || cmd == "down") && w.Length == 1) {
			Engine.SetAxis ("Vertical", cmd == "up" ? 1f : -1f);
			Engine.Frame ();
			Engine.SetAxis ("Vertical", 0f);
			Engine.Frame ();
		}
		else if (cmd == "left" && w.Length == 1) {
			Engine.SetAxis ("Horizontal", -1f);
		}
		else if (cmd == "right" && w.Length == 1) {
			Engine.SetAxis ("Horizontal", 1f);
		}
		else if (cmd == "straight" && w.Length == 1) {
			Engine.SetAxis ("Horizontal", 0f);
		}
		else if (cmd == "key" && w.Length == 2 && System.Enum.TryParse (w [1], true, out key) && System.Enum.IsDefined (typeof(KeyCode), key)) {
			Engine.SetKey (key, true);
			Engine.Frame ();
			Engine.SetKey (key, false);
			Engine.Frame ();
		}
		else if (cmd == "drag" && w.Length == 3
			&& float.TryParse (w [1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
			&& float.TryParse (w [2], NumberStyles.Float, CultureInfo.InvariantCulture, out dy)) {
			Engine.SetTouch (new Vector2 (dx, dy));
			Engine.Frame ();
			Engine.SetTouch (null);
		}
		else if (cmd == "click" && w.Length == 2) {
			if (!Click (w [1])) {
				Engine.Out.WriteLine ("button " + w [1] + " is not on screen");
			}
		}
		else if (cmd == "show" && w.Length == 1) {
			if (control) {
				Engine.Out.WriteLine ("state: " + gameControl.currentState);
			}
			// Every line the renderer makes ends with a newline.
			Engine.Out.Write (Engine.Render ());
		}
		else {
			Usage ();
		}
		return true;
	}

	static void Usage () {
		Engine.Out.WriteLine (USAGE);
	}

	//SCENES  ***************************

	static void BuildLogo () {
		control = null;
		buttons.Clear ();
		new GameObject ("logo").AddComponent<logoScene> ().timer = 2f;
	}

	static void BuildRumble () {
		buttons.Clear ();

		// Per-level assets and tables: globales.level runs 0..40, so the per-stage lists have 41.
		List<Color32> colors = new List<Color32> ();
		List<int> rocksPerLevel = new List<int> ();
		List<Mesh> rockMeshes = new List<Mesh> ();
		List<Sprite> medalSprites = new List<Sprite> ();
		for (int i = 0; i < LEVELS; i++) {
			colors.Add (new Color32 ((byte)(40 + i * 5), (byte)(220 - i * 4), (byte)(i * 53 % 256), 255));
			rocksPerLevel.Add (6 + i / 4);
			rockMeshes.Add (new Mesh { name = "rock" + i });
			medalSprites.Add (new Sprite { name = "medal" + (i + 1) });
		}
		List<float> hSpeeds = new List<float> ();
		List<float> inertias = new List<float> ();
		for (int i = 0; i <= LEVELS; i++) {
			hSpeeds.Add (2f + i * 0.05f);
			inertias.Add (0.5f + i * 0.02f);
		}
		List<Mesh> decoMeshes = new List<Mesh> ();
		for (int i = 0; i < 4; i++) {
			decoMeshes.Add (new Mesh { name = "deco" + i });
		}

		//PREFABS
		GameObject jumpDust = new GameObject ("jumpDust");
		AudioSource dustSound = jumpDust.AddComponent<AudioSource> ();
		dustSound.clip = Clip ("dust");
		dustSound.playOnAwake = false;
		jumpDust.AddComponent<ParticleSystem> ();
		jumpDust.AddComponent<KillJumpParticle> ();
		Engine.Prefab (jumpDust);

		GameObject player = new GameObject ("player");
		player.tag = "Player";
		PlayerMove move = player.AddComponent<PlayerMove> ();
		move.fallSpeed = -30f;
		move.maxFallSpeed = -160f;
		move.hSpeedCatalog = hSpeeds;
		move.intertiaPerStage = inertias;
		move.deccelerationTurn = 0.5f;
		move.timeOutside = 1f;
		move.gr = new Vector3 (0, -60, 0);
		move.jumpDust = jumpDust;
		player.AddComponent<Rigidbody> ().drag = 0.5f;
		player.AddComponent<AudioSource> ();
		player.AddComponent<SlideSounds> ().slideClip = Clip ("slide");
		player.AddComponent<TrailRenderer> ();
		player.AddComponent<ParticleSystem> ();
		Engine.Prefab (player);

		GameObject rock = Engine.Prefab (Solid ("rock", "Rock"));
		GameObject dome = Solid ("dome", "cupula");
		Obj ("top", dome).AddComponent<MeshFilter> ();
		Engine.Prefab (dome);
		GameObject ramp = Engine.Prefab (Solid ("ramp", "rampas"));

		GameObject dust = new GameObject ("dust");
		dust.AddComponent<ParticleSystem> ().lifetime = 0.5f;
		dust.AddComponent<destroyParticle> ();
		Engine.Prefab (dust);

		GameObject cubes = new GameObject ("cubesController");
		cubesController cc = cubes.AddComponent<cubesController> ();
		cc.generationPos = 150;
		cc.THRESHOLD_TO_SPAWN = 100;
		cc.distMaxPropX = 60f;
		cc.distMaxPropsEachOtherZ = 300f;
		cc.intervaloCreacionRoca = 0.05f;
		cc.intervaloCreacionCupula = 0.05f;
		cc.intervaloCreacionRampa = 0.05f;
		cc.minScale = 1f;
		cc.maxScale = 3f;
		cc.maxWaitCreating = 2f;
		cc.nMaxCupulas = 2;
		cc.nMaxRampas = 2;
		cc.roca = rock;
		cc.cupulaG = dome;
		cc.rampaG = ramp;
		cc.jumpdustPrefab = dust;
		cc.nMaxRocasPerLevel = rocksPerLevel;
		cc.nMaxRocas = rocksPerLevel [0];
		cc.Modelos = rockMeshes;
		cc.removeRockSpawnArea = 60f;
		cc.removeRockCheckpointArea = 8f;
		cc.randomObstaclesFactor = 0.5f;
		Engine.Prefab (cubes);

		GameObject bar = Engine.Prefab (new GameObject ("bar"));

		GameObject hole = new GameObject ("hole");
		GrowSphere grow = hole.AddComponent<GrowSphere> ();
		grow.maxGrow = 60f;
		grow.growRatio = 2f;
		Paint (hole);
		Engine.Prefab (hole);

		GameObject music = new GameObject ("music");
		music.tag = "music";
		music.AddComponent<AudioSource> ().clip = Clip ("music");
		Engine.Prefab (music);

		//SCENE OBJECTS
		// gameControl's references are set at the end, once the HUD exists.
		GameObject game = new GameObject ("game");
		globales globals = game.AddComponent<globales> ();
		globals.colors = colors;
		globals.changeColorTime = 2f;
		gameControl gc = game.AddComponent<gameControl> ();
		game.AddComponent<playersController> ().player = player;

		GameObject cam = new GameObject ("camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3 (0, 60, 40);
		cam.AddComponent<Camera> ().orthographicSize = 40f;
		cam.AddComponent<cameraRails> ();

		GameObject surface = new GameObject ("surface");
		surface.tag = "Surface";
		Paint (surface).material.color = Color.grey;
		surface.AddComponent<lockonZPlayer> ();

		new GameObject ("light").tag = "light";

		GameObject sound = new GameObject ("soundManager");
		sound.tag = "soundManager";
		sound.AddComponent<AudioSource> ();
		SoundManager sm = sound.AddComponent<SoundManager> ();
		sm.startClip = Clip ("start");
		sm.endGameClip = Clip ("endgame");
		sm.buttonClip = Clip ("button");
		sm.coinClip = Clip ("coin");
		sound.AddComponent<SoundGen> ();

		GameObject cupula = new GameObject ("cupulaVecina");
		cupula.tag = "cupulaVecina";
		cupula.transform.position = new Vector3 (0, -1, -135);
		cupula.AddComponent<cupulaVecinaTutorial> ();
		GameObject cupulaDome = Obj ("dome", cupula);
		cupulaDome.AddComponent<MeshFilter> ();
		Paint (cupulaDome);
		Localize (TextObj ("hint", cupula), "tutorial");

		GameObject deco = new GameObject ("figuraMenuDeco");
		deco.AddComponent<selectMeshRandom> ().figuras = decoMeshes;
		deco.AddComponent<movePiece> ().showing = true;
		for (int i = 0; i < 3; i++) {
			GameObject piece = Obj ("piece" + i, deco);
			piece.AddComponent<MeshFilter> ();
			Paint (piece);
		}

		//HUD
		// Botones finds its children by index, so this order is the HUD's layout; unnamed ones are
		// panels.
		GameObject hud = new GameObject ("HUD");
		Botones botones = hud.AddComponent<Botones> ();
		hud.AddComponent<HUD> ();
		string[] names = {
			"gameover", "meters", "settings", "play", "pause", null, "ok", "leaderboard", "back", "resume",
			"settingsLabel", "sound", "music", null, null, "record", null, "best", null, null,
			null, null, null, "night", "world", null, null, "endgame", "continue", "watch",
			null, null, "onemoretime", "level", "nextMedal", "congrats", "ok2", null, "reset", "metrics",
			null, null, "next", null, "howto", "tutorial", "controlsPanel", "touchButtons", "medals", "resetPanel",
			"areyousure", "yesdelete", "nodelete"
		};
		GameObject[] c = new GameObject[names.Length];
		GameObject[] label = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) {
			c [i] = TextObj (names [i] ?? "panel" + i, hud);
		}
		foreach (int i in new int[] { 3, 6, 7, 9, 10, 11, 12, 24, 27, 28, 32, 36, 38, 44, 51, 52 }) {
			label [i] = TextObj ("label", c [i]);
		}
		// The mark shown while the switch is true (muted).
		Sprite mark = new Sprite { name = "muted" };
		TextObj ("on", c [11]).AddComponent<Image> ().sprite = mark;
		TextObj ("on", c [12]).AddComponent<Image> ().sprite = mark;

		// The best label and the how-to entry are only ever switched on, so they start off.
		c [17].SetActive (false);
		c [44].SetActive (false);
		c [0].AddComponent<Colorinchos> ();
		c [1].AddComponent<distanceText> ();
		c [17].AddComponent<LastRecord> ();
		label [24].AddComponent<StageName> ();
		c [33].AddComponent<DisplayLevel> ();

		// Child k shows medal k, the next one to earn; child 0 has none.
		c [34].AddComponent<NextMedalDisplay> ();
		for (int k = 0; k <= LEVELS; k++) {
			ImageObj ("next" + k, c [34], k >= 1 ? medalSprites [k - 1] : null);
		}

		// The end-of-round count toward the next medal; inactive until gameControl shows it.
		totalMetersText metrics = c [39].AddComponent<totalMetersText> ();
		metrics.bar = Obj ("bar", c [39]).AddComponent<Scrollbar> ();
		metrics.Popup = ImageObj ("popup", c [39], null);
		metrics.Popup.AddComponent<PriceImage> ().spriteList = medalSprites;
		metrics.TextPopup = TextObj ("textPopup", c [39]);
		Localize (metrics.TextPopup, "congrats");
		metrics.TextPopup.AddComponent<Autotype> ();
		c [39].SetActive (false);

		// The three control modes, then the row that cycles them.
		TextObj ("acelero", c [46]);
		TextObj ("buttons", c [46]);
		TextObj ("touch", c [46]);
		GameObject controls = TextObj ("controls", c [46]);

		GameObject left = TextObj ("left", c [47]);
		GameObject right = TextObj ("right", c [47]);

		c [48].AddComponent<HudPics> ();
		for (int k = 1; k <= LEVELS; k++) {
			ImageObj ("medal" + k, c [48], medalSprites [k - 1]);
		}

		gc.offsetToBarReappear = 400f;
		gc.player = player;
		gc.cubesControllerObj = cubes;
		gc.bar = bar;
		gc.music = music;
		gc.figuraMenuDeco = deco;
		gc.HUD = hud;
		gc.stageNameObj = label [24];
		gc.metricsTotalMeters = c [39];
		gc.medals = c [48];
		gc.holePrefab = hole;
		control = gc;

		//BUTTONS
		Wire ("play", label [3], gc.toGame);
		Wire ("sound", label [11], () => { globals.audioToggle (); botones.updateHUD (); });
		Wire ("music", label [12], () => { globals.musicToggle (); botones.updateHUD (); });
		Wire ("reset", label [38], gc.toReset);
		Wire ("howto", label [44], gc.toTutorial);
		Wire ("pause", c [4], gc.pauseGame);
		Wire ("resume", label [9], gc.backToGame);
		Wire ("settings", c [2], gc.toSettings);
		Wire ("back", c [8], gc.BackButtonToSettings);
		Wire ("ok", label [6], gc.BackButton);
		Wire ("ok2", label [36], gc.BackButton);
		Wire ("controls", controls, () => { globals.changeControlMode (); botones.updateHUD (); });
		Wire ("endgame", label [27], gc.endGameGoToScores);
		Wire ("watch", c [29], gc.showAdToContinue);
		Wire ("onemoretime", label [32], gc.restartGame);
		Wire ("yesdelete", label [51], globals.deleteData);
		Wire ("nodelete", label [52], gc.BackButton);
		// The on-screen steering buttons are held for one frame.
		Wire ("left", left, () => { move.setLeft (); Engine.Frame (); move.unSetLeft (); });
		Wire ("right", right, () => { move.setRight (); Engine.Frame (); move.unSetRight (); });
	}

	//HELPERS  ***************************

	// A new object, made a child of parent when there is one.
	static GameObject Obj (string name, GameObject parent) {
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	// A new object with an empty Text.
	static GameObject TextObj (string name, GameObject parent) {
		GameObject go = Obj (name, parent);
		go.AddComponent<Text> ();
		return go;
	}

	static GameObject ImageObj (string name, GameObject parent, Sprite sprite) {
		GameObject go = Obj (name, parent);
		go.AddComponent<Image> ().sprite = sprite;
		return go;
	}

	// An obstacle: a tagged mesh with a collider and its own material.
	static GameObject Solid (string name, string tag) {
		GameObject go = new GameObject (name);
		go.tag = tag;
		go.AddComponent<MeshFilter> ();
		go.AddComponent<MeshCollider> ();
		Paint (go);
		return go;
	}

	// A MeshRenderer with its own material, whose colour the scripts change.
	static MeshRenderer Paint (GameObject go) {
		MeshRenderer r = go.AddComponent<MeshRenderer> ();
		r.material = new Material ();
		return r;
	}

	static void Localize (GameObject go, string key) {
		go.AddComponent<SmartLocalization.Editor.LocalizedText> ().localizedKey = key;
	}

	// A blank placeholder clip with the given name.
	static AudioClip Clip (string name) {
		return AudioClip.Create (name, 44100, 1, 44100, false, null, null);
	}

	static void Wire (string name, GameObject target, System.Action onClick) {
		buttons [name] = new HudButton { target = target, onClick = onClick };
	}
}
