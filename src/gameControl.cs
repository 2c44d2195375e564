/*
 * Runs the game's screen flow as a state machine: the static currentState picks which input block
 * in Update acts each frame, and the transition methods set a new state and then call updateHUD so
 * the HUD matches it. The component owns the runtime instances made from prefabs (player, cubes
 * controller, bar, hole and music) and either reuses or rebuilds them on each transition. Shared
 * run data lives in static fields of globales, such as dead, isContinue, the scores and
 * coordContinue, which Update polls every frame. When no Player-tagged object remains, the run
 * either enters CONTINUE or is flagged dead, and a dead flag leads through finishGame to saved
 * scores and GAMEOVER. Awake must cache the HUD component before Start or Update calls updateHUD.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

using System.Collections.Generic;

public class gameControl : MonoBehaviour {

	/// <summary>
	/// The value is subtracted from a z coordinate to place the bar behind the player; for example,
	/// z 0 with 800 puts the bar at z -800.
	/// </summary>
	[Range(200,1600)]
	public float offsetToBarReappear;
	/// <summary>
	/// MAINMENU has the same underlying value as MENU, so a comparison against either one matches
	/// the same state.
	/// </summary>
	public enum State{MENU,INGAME,GAMEOVER, WORLDMENU, SELECTED, PAUSE, SETTINGS,CONTINUE, LEVELUP, TUTORIAL, RESET, MAINMENU = MENU} 
	[SerializeField]
	public static State currentState = State.MENU;
	/// <summary>
	/// Copied from currentState at the end of each Update, after input handling.
	/// </summary>
	public State statusTally;
	/// <summary>
	/// Screen to return to from SETTINGS, RESET or TUTORIAL; BackButton restores it.
	/// </summary>
	public State previousState;
	public playersController playercon;



	//Global variables
	public GameObject player;
	/// <summary>
	/// When this instance is destroyed, Unity's overloaded null check treats it as missing and
	/// Update looks for a player by tag.
	/// </summary>
	GameObject currentPlayer;
	public static GameObject currentPlayerStatic;

	public GameObject playerTally;
	public GameObject cubesControllerObj;
	GameObject currentCubesController;
	public GameObject bar;
	GameObject currentBar;
	public GameObject terrain;
	GameObject currentTerrain;
	public GameObject music;
	GameObject currentMusic;

	public GameObject figuraMenuDeco;
	selectMeshRandom meshRandomDeco;

	GameObject currentlights;

	public GameObject HUD;
	/// <summary>
	/// Cached in Awake; the component is searched for in the HUD's children, so Botones may sit on
	/// a child object.
	/// </summary>
	Botones headUpDisplay;
	public GameObject stageNameObj;
    public GameObject metricsTotalMeters;
    public GameObject medals;
	public GameObject holePrefab;
	GameObject currentHole;
	public static float stageTime;
	public static bool slowMotion;
    public static bool slowDead;
    GameCenterSingleton gameCenter;

	public bool changeStageFlag;

	void Awake (){
		Cursor.visible =false;
		headUpDisplay = HUD.GetComponentInChildren<Botones> ();
		playercon = this.gameObject.GetComponent<playersController> ();
		meshRandomDeco = figuraMenuDeco.GetComponent<selectMeshRandom> ();

	}

	/// <summary>
	/// Resets static flags, finds the tagged terrain and lights (setGameNight uses the lights) and
	/// creates the first music instance before the menu is shown.
	/// </summary>
	void Start () {
		currentState = State.MENU;
		headUpDisplay.updateHUD ();
		slowDead = false;
		currentTerrain = GameObject.FindGameObjectWithTag ("Surface");

		currentlights = GameObject.FindGameObjectWithTag ("light");
		currentMusic = Instantiate (music);
		this.GetComponent<globales> ().soundCheck ();

		ProgController.CheckProgresionAndLevel ();
		ProgController.WarmChallengeCheck ();
		medals.GetComponent<HudPics> ().showMedals ();
		this.gameObject.GetComponent<globales> ().setColor ();
	}

	public void callScoreTable(){
	}


	/// <summary>
	/// Runs on every INGAME frame. With no Player-tagged objects left, isContinue chooses between
	/// the CONTINUE screen and setting globales.dead, which Update turns into finishGame later in
	/// the same frame.
	/// </summary>
	void checkNoPlayers(){
		GameObject[] playersLeft = GameObject.FindGameObjectsWithTag ("Player");
		if (playersLeft.Length < 1 && globales.isContinue) {
			currentState = State.CONTINUE;
			headUpDisplay.updateHUD ();
		} else if (playersLeft.Length < 1) {
			globales.dead = true;
		}
	}

	float maxBg;
	float remainingBg;
	/// <summary>
	/// Set when Fire1 is released and cleared when it is pressed, so a full tap counts once; each
	/// state block clears it after acting on it.
	/// </summary>
	bool fire;
	/// <summary>
	/// Only the block of the state the frame starts in handles input, so a state changed by one
	/// block is not handled again by a later block in the same frame.
	/// </summary>
	void Update () {
		//movil
			if(Input.GetButtonDown("Fire1")){
				fire = false;
			}
			if (Input.GetButtonUp ("Fire1")) {
				fire = true;
			}


		//*************** CONTINUE STATE *****************
		if (currentState == State.CONTINUE) {
			//movil | teclado
			//nota: el boton izq I es el fire1, el le izq O es el Fire2
			if (fire || Input.GetKeyUp (KeyCode.Joystick1Button16) || Input.GetKeyUp (KeyCode.Joystick2Button16) || Input.GetKeyUp (KeyCode.Joystick3Button16) || Input.GetKeyDown (KeyCode.Space)) {
				// Ending the continue offer clears isContinue and then runs finishGame, so the
				// scores are saved and the state becomes GAMEOVER.
				fire = false;
				endGameGoToScores ();
				headUpDisplay.updateHUD ();
			}//
		}//END OF CONTINUE


		//*************** GAMEOVER STATE *****************
		else if (currentState == State.GAMEOVER) {
			//movil | teclado
			//nota: el boton izq I es el fire1, el le izq O es el Fire2
			if (fire || Input.GetKeyUp (KeyCode.Joystick1Button16) || Input.GetKeyUp (KeyCode.Joystick2Button16) || Input.GetKeyUp (KeyCode.Joystick3Button16) || Input.GetKeyDown (KeyCode.Space)) {
				fire = false;
				// From GAMEOVER, any confirm input removes the players and hole and returns to the
				// menu.
				toMenu ();
				headUpDisplay.updateHUD ();
			}//
		}//END OF GAMEOVER








		//************* MENU STATE **************
		else if (currentState == State.MENU) {
			//movil | teclado
			if (fire || Input.GetKeyDown (KeyCode.Joystick1Button16) || Input.GetKeyDown (KeyCode.Joystick2Button16) || Input.GetKeyDown (KeyCode.Joystick3Button16) || Input.GetKeyDown (KeyCode.Space)) {
				fire = false;
				// Botones.currentP is the highlighted option: p0p starts a run, p1p toggles audio,
				// p2p toggles music and p3p opens the reset confirmation.
				switch (Botones.currentP) {
				case Botones.PlayersMenuOption.p0p:
					toGame ();
					headUpDisplay.updateHUD ();//Actualizamos la UI
					break;
				case Botones.PlayersMenuOption.p1p:
					this.GetComponent<globales> ().audioToggle ();
					headUpDisplay.updateHUD ();
					break;
				case Botones.PlayersMenuOption.p2p:
					this.GetComponent<globales> ().musicToggle ();
					headUpDisplay.updateHUD ();
					break;
				case Botones.PlayersMenuOption.p3p:
					toReset ();
					headUpDisplay.updateHUD ();
					headUpDisplay.buttonsnd ();
					break;
				}//END OF SWITCH
			}
		}
		//END OF MENU STATE







		//*************** RESET STATE *****************
		else if(currentState == State.RESET){
			//movil | teclado
			//nota: el boton izq I es el fire1, el le izq O es el Fire2
			if (fire || Input.GetKeyDown (KeyCode.Joystick1Button16) || Input.GetKeyDown (KeyCode.Joystick2Button16) || Input.GetKeyDown (KeyCode.Joystick3Button16) || Input.GetKeyDown (KeyCode.Space)) {
				fire = false;
				// In RESET, p0p deletes the saved data and stays in RESET, while p1p goes back;
				// toReset preselects p1p, so confirming at once cancels.
				switch (Botones.currentP) {
				case Botones.PlayersMenuOption.p0p:
					this.GetComponent<globales> ().deleteData ();
					break;
				case Botones.PlayersMenuOption.p1p:
					BackButton ();
					break;
				}//END OF SWITCH
			}//
		}//END OF RESET









		else if (currentState == State.LEVELUP) {
			if (fire || Input.GetKeyDown (KeyCode.Joystick1Button16) || Input.GetKeyDown (KeyCode.Joystick2Button16) || Input.GetKeyDown (KeyCode.Joystick3Button16) || Input.GetKeyDown (KeyCode.Space)) {
				fire = false;
				// The LEVELUP screen is dismissed straight to the menu.
				toMenu ();
			}
		}//END OF LEVELUP


		if (currentPlayer) {
			if (currentPlayer && (currentPlayer.GetComponent<PlayerMove> ().isJumping == false)) {
				// Sets the scale back to (2, 8, 2) on every frame the player is not jumping.
				currentPlayer.transform.localScale = new Vector3 (2, 8, 2);
			}
			currentPlayerStatic = currentPlayer;//Ref static player
		} else {
			// Picks up a player that another component spawned, if one exists.
			selectPlayer ();//Busca player
		}


		//START OF REINICIO AL MORIR
		if (currentState == State.INGAME) {
			fire = false;//A tap while riding is not kept for the screen after a fall
			checkNoPlayers ();
		}//END OF REINICIO AL MORIR


		//Control de fin de juego por muerte
		statusTally = currentState;
			
		// SETTINGS and LEVELUP are excluded, so a dead flag waits until those screens close.
		if (globales.dead == true && currentState != State.SETTINGS && currentState != State.LEVELUP) {
			finishGame ();
			currentCubesController.SetActive (false);
		}

	}//END OF UPDATE




	/// <summary>
	/// Clears dead first so that it runs only once per death, then removes the players, spawns the
	/// hole and hides the cubes controller. The end clip plays only when the run was still INGAME
	/// rather than in CONTINUE. setScores runs before setData, so the updated maxima are already in
	/// globales when they are saved.
	/// </summary>
	public void finishGame(){
		globales.dead = false;
		clearPlayer ();
		createHole ();
		currentCubesController.SetActive (false);
		headUpDisplay.updateHUD ();
		//Si el estado procede de uno de juego activo su sonido se para al pasar a GameOver
		if(currentState == State.INGAME){
			SoundManager.playEndGameClip ();
		}
		currentState = State.GAMEOVER;
		headUpDisplay.updateHUD ();

		setScores ();
		toGameOverRoomSetDataAndAds ();

	}

	void createHole(){
		if (!currentHole) {
			// The hole appears at height 40, 500 units before the continue point; a continue point
			// of (10, _, 3000) gives (10, 40, 2500).
			Vector3 coordCreate = new Vector3 (globales.coordContinue.x, 40f, globales.coordContinue.z - 500f);
			currentHole = Instantiate (holePrefab, coordCreate, Quaternion.identity);
		}


	}

	/// <summary>
	/// Moves the hole to the continue point at height 0 and starts it shrinking without destroying
	/// it, so createHole makes no new hole while this one still exists.
	/// </summary>
	void deleteHole(){
		if (currentHole) {
			Vector3 coordCreate = new Vector3 (globales.coordContinue.x, 0f, globales.coordContinue.z);
			currentHole.transform.position = coordCreate;
			currentHole.GetComponent<GrowSphere> ().goShrink ();
		}
	}
	void ShowMetrics(){
        headUpDisplay.updateHUD();
        metricsTotalMeters.SetActive (true);
		metricsTotalMeters.GetComponent<totalMetersText> ().showMetricsEndGame ();
	
	}


	public void endGameGoToScores(){
		globales.isContinue = false;//We MUST
		finishGame ();
	}
		
	//Rutina que almacena la puntuacion actual y la maxima de las anteriores y suma el total en metros para estadisticas
	public void setScores(){
		// The comparison is strict, so matching the old best does not count as a record.
		if(globales.meterScore > globales.maxDistance){
			globales.maxDistance = globales.meterScore;
            globales.showNewRecord = true;



        }

		// The night record is tracked apart from the main record and is only updated in night
		// games.
		if(globales.gameNight && globales.meterScore > globales.maxDistanceNight)
		{
			globales.maxDistanceNight = globales.meterScore;
			print ("nightScore " + globales.maxDistanceNight);
			globales.showNewRecordNight = true;
		}


		//Sumamos los metros totales en cada partida para las estadisticas
		print(globales.totalLifeMeters);
		// Each run adds its distance to the lifetime total; toGame keeps the value from before the
		// run in lastTotalLifeMeters.
		globales.totalLifeMeters += globales.meterScore;


		ShowMetrics();



	}
	void setGameNumber()
	{
		globales.numberOfGames++;
		print ("NUMBER OF GAMES " + globales.numberOfGames);
	}
	void setGameNight(){
		// Every tenth game is a night game: counts 10, 20 and 30 turn the lights off.
		// setGameNumber runs first, so the first run has a count of 1.
		if (globales.numberOfGames % 10 == 0 && globales.numberOfGames != 0) {
			globales.gameNight = true;
			currentlights.SetActive (false);
		} else {
			globales.gameNight = false;
			currentlights.SetActive (true);
		}

	}




	/// <summary>
	/// Replaces the music instance with a fresh one, stops every sound and sets mute from
	/// musicSwitch, so true mutes the music.
	/// </summary>
	void setMusic(){
		Destroy (currentMusic);
		currentMusic = Instantiate (music);
			SoundManager.StopAllSounds ();
			currentMusic.GetComponent<AudioSource> ().mute = globales.musicSwitch;
	}
	void resetContinue(){
		// Each new run gets one continue; continueGameCountDown uses it up.
		if (globales.isContinue == false) {
			globales.isContinue = true;
		}
	
	}

	/// <summary>
	/// Order matters here: the game count is increased before setGameNight reads it. CreatePlayer
	/// reuses a living player, while CreateCubes always builds a new controller.
	/// </summary>
	public void toGame(){	
		//Reset DEAD

		globales.dead = false;
		globales.isReseted = false;
		currentState = State.INGAME;
		headUpDisplay.updateHUD ();
		globales.passStage = false;
		setMusic ();
		setGameNumber ();
		setGameNight ();
		resetContinue ();
		SoundManager.playStartClip ();
		globales.lastTotalLifeMeters = globales.totalLifeMeters;
		stageNameObj.SetActive (true);
		stageNameObj.GetComponent<StageName> ().setStageName ();
		globales.showNewRecord = false;
		globales.showNewRecordNight = false;


		CreatePlayer ();
		CreateCubes ();
		// The camera is put back to its starting size, offset and position so that every run
		// begins with the same view.
		Camera.main.orthographicSize = Camera.main.GetComponent<cameraRails>().initOrthoSize;
		Camera.main.GetComponent<cameraRails> ().distanceCamera = 0.0f;		
		Camera.main.transform.position = cameraRails.initPos;
		// An existing bar is kept where it is. A new bar is placed from the player prefab's own
		// position, moved back by offsetToBarReappear.
		if (!currentBar) {
			currentBar = Instantiate (bar);
			Vector3 barCoorInitPos = new Vector3 (player.transform.position.x, player.transform.position.y, player.transform.position.z - offsetToBarReappear);
			currentBar.transform.position = barCoorInitPos;
		}

		ProgController.WarmChallengeCheck ();
		cameraRails.checkpointPos = Vector3.zero;
		globales.contadorChallenge = 0;
		print ("******** LEVEL " + globales.level + " contadorChallenge " + globales.contadorChallenge + " ChallengeLevel " + globales.currentChallengeIndex + " maxDistance " + globales.maxDistance + " meterScore " + globales.meterScore + " passing " + globales.passStage);
	}

	public void toTutorial(){
		previousState = currentState;
		currentState = State.TUTORIAL;
		headUpDisplay.updateHUD ();

	}



	/// <summary>
	/// Any existing controller is destroyed and replaced, so every run starts with a fresh
	/// controller at (0, 0, -400).
	/// </summary>
	void CreateCubes(){
		if (!currentCubesController) {
			Vector3 coordInitCrea = new Vector3 (0, 0, -400); 
			currentCubesController = Instantiate (cubesControllerObj, coordInitCrea, Quaternion.identity);
		} else {
			
			Destroy (currentCubesController);
			Vector3 coordInitCrea = new Vector3 (0, 0, -400);
			currentCubesController = Instantiate (cubesControllerObj, coordInitCrea, Quaternion.identity);

		}
	}

	/// <summary>
	/// A player is only created at the origin when no living player is referenced.
	/// </summary>
	void CreatePlayer(){
		if (!currentPlayer) {
			currentPlayer = Instantiate (player, Vector3.zero, Quaternion.identity);
		}
	}





	public void showAdToContinue (){
	ShowOptions options = new ShowOptions ();
	// The callback resumes the run only for an ad that finished playing.
	options.resultCallback = result => {
			if (result == ShowResult.Finished) {
				continueGameCountDown ();
			}
	};
	Advertisement.Show (null,options);
	continueGameCountDown ();
	}
	/// <summary>
	/// Resumes the run at globales.coordContinue. Clearing isContinue means the next fall ends the
	/// run. The bar is placed offsetToBarReappear behind the continue point, the cubes controller
	/// is turned back on with the props in that area cleared, and the hole shrinks away.
	/// </summary>
	public void continueGameCountDown (){
		globales.dead = false;
		currentState = State.INGAME;
		headUpDisplay.updateHUD ();

		//Barrera de nuevo
		if (!currentBar) {
			currentBar = Instantiate (bar);
		}
		Vector3 barCoorInitPos = new Vector3 (player.transform.position.x, player.transform.position.y, globales.coordContinue.z - offsetToBarReappear);
		currentBar.transform.position = barCoorInitPos;
		globales.isContinue = false;
		globales.passStage = false;
		currentCubesController.SetActive (true);
		currentCubesController.GetComponent<cubesController> ().destroyAreaPropsForContinue ();
		deleteHole ();
		SoundManager.playStartClip ();
		globales.showNewRecord = false;
		globales.showNewRecordNight = false;
		//Coordenada de player
		if (!currentPlayer) {
			// After a fall the player comes back at x 0; otherwise it keeps the x of the continue
			// point.
			if (globales.playerFelt) {
				Vector3 coordContinuePlayer = new Vector3 (0, 0, globales.coordContinue.z);
				currentPlayer = Instantiate (player, coordContinuePlayer, Quaternion.identity);
			} else {
				Vector3 coordContinuePlayer = new Vector3 (globales.coordContinue.x, 0, globales.coordContinue.z);
				currentPlayer = Instantiate (player, coordContinuePlayer, Quaternion.identity);
			}
		}
	}







	/// <summary>
	/// Takes the first Player-tagged object found; when there are none, currentPlayer is left
	/// unchanged.
	/// </summary>
	public  void selectPlayer(){
		GameObject[] allPlayers = GameObject.FindGameObjectsWithTag ("Player");
		foreach (GameObject player in allPlayers) {
			currentPlayer = player.gameObject;
			currentPlayerStatic = currentPlayer;
			break;
		}
	}

	//CORRUTINAS  ***************************
	IEnumerator waitForTouchDown(){
		// Yields one frame at a time until at least one touch is down.
		while (Input.touchCount < 1) {
			yield return null;
		}
	}
	IEnumerator waitTime(float seconds){
		int t = 0;
		while (t < seconds) {
			t++;
			yield return new WaitForSeconds (2.0f);
		}
		yield return null;
	}
//CORRUTINAS  ***************************

	public void setLastKills(){
		// Copies this run's distance into lastGamePoints.
		globales.lastGamePoints = globales.meterScore;
	
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so tag searches made later in the same frame
	/// can still return these players.
	/// </summary>
	public void clearPlayer(){
		GameObject[] allPlayers = GameObject.FindGameObjectsWithTag ("Player");
		foreach (GameObject player in allPlayers) {
			Destroy (player);
		}
	}



	/// <summary>
	/// Highlights the first menu option, removes the players and hole, and hides the cubes
	/// controller without destroying it, because the next toGame replaces it. The music is
	/// restarted, and the medals, menu shapes and colour are refreshed.
	/// </summary>
	public void toMenu (){
		
		//Reset dead
		globales.dead = false;

		currentState = State.MENU;
		Botones.currentP = Botones.PlayersMenuOption.p0p;
		headUpDisplay.updateHUD ();
		
			
		clearPlayer();
		deleteHole ();
		
		if (currentCubesController) {
			currentCubesController.SetActive(false);
		}

		medals.GetComponent<HudPics> ().showMedals();//mostramos las medallas seleccionadas
		SoundManager.StopAllSounds ();
		if (!currentMusic) {
			currentMusic = Instantiate (music);
		}

		setMusic ();		
		meshRandomDeco.SetFiguras ();
		this.gameObject.GetComponent<globales> ().setColor ();
	}

	public void destroyProps(){
		// Removes every Rock-tagged object in the scene.
		GameObject[] allRocks = GameObject.FindGameObjectsWithTag ("Rock");
		foreach (GameObject rock in allRocks) {
			Destroy (rock);
		}
	}


	public void toGameOverRoomSetDataAndAds(){
		// Saves the run's data through globales.setData and starts the hole shrinking.
		globales.setData();
		deleteHole ();
	}

	public void toSettings(){
		// Records the current screen so that BackButton can return to it.
		previousState = currentState;
		currentState = State.SETTINGS;
		headUpDisplay.updateHUD ();
	}

	public void toReset(){
		Botones.currentP = Botones.PlayersMenuOption.p1p;
		previousState = currentState;
		currentState = State.RESET;
		headUpDisplay.updateHUD ();
	}

	public void pauseGame(){
		currentState = State.PAUSE;
		headUpDisplay.updateHUD ();
		// A time scale of 0 stops time-based movement while Update keeps reading input; backToGame
		// and restartGame set it back to 1.
		Time.timeScale = 0f;
	}

	public void backToGame (){
		currentState = State.INGAME;
		headUpDisplay.updateHUD ();
		Time.timeScale = 1f;
	}

	/// <summary>
	/// The barrier and controller are destroyed first so that toGame builds new ones instead of
	/// keeping the old ones; Destroy waits for the end of the frame, so the references are cleared.
	/// </summary>
	public void restartGame(){
		Time.timeScale = 1f;
		Destroy (currentBar);
		Destroy (currentCubesController);
		clearPlayer();
		currentBar = null;
		currentPlayer = null;
		toGame ();
	}
	/// <summary>
	/// currentState always ends as previousState. The earlier steps matter only for their side
	/// effects: pauseGame sets the time scale to 0 when a player exists, and leaving RESET resets
	/// the highlighted option.
	/// </summary>
	public void BackButton(){
		headUpDisplay.buttonsnd ();
		if (currentPlayer != null) {
			pauseGame ();
		}
		if (currentState == State.RESET) {
			currentState = State.MENU;
			Botones.currentP = Botones.PlayersMenuOption.p0p;
		}

		if (previousState == State.MENU) {
			medals.GetComponent<HudPics> ().showMedals ();
		}
		currentState = previousState;
		print ("aqui");
		headUpDisplay.updateHUD ();


	}

	public void BackButtonToSettings(){
		toSettings ();
		// Overwrites the previousState that toSettings recorded, so going back from settings
		// always leads to the menu.
		previousState = State.MENU;
		headUpDisplay.buttonsnd ();
		headUpDisplay.updateHUD ();
	}

	public void destroyAllPlayers(){
		// Destroys every Player-tagged object, as clearPlayer does.
		GameObject[] allPlayers = GameObject.FindGameObjectsWithTag ("Player");
		foreach (GameObject player in allPlayers) {
			Destroy (player);
		}
	}

	public void OnApplicationQuit(){
		// Destroys this controller's object when the application quits.
		Destroy (this.gameObject);
	}

}
