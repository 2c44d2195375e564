/*
 * Holds game-wide state in static fields and saves part of it through PlayerPrefs. Awake loads
 * saved values, measures the screen, creates the GUI matrix stack, applies the sound switches and
 * marks which challenges are unlocked; Start then runs the ProgController checks and measures the
 * camera again. Static helpers scale IMGUI drawing to a design size, pick random positions,
 * rotations and colours, and tint the camera. Instance methods toggle sound and control mode, fade
 * the scene colours for the current challenge, and wipe saved progress. Every sound change also
 * saves all persisted values, because soundCheck ends in setData.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class globales : MonoBehaviour {

	public static int hview;
	public static int wview;
    public static int numberOfGames;
    public static int level;
	public static int currentChallengeIndex;
	public static int meterScore;
    public static int contadorChallenge;
	public static int contadorChallengeAkku;
    public static int maxDistance;
    public static int maxDistanceNight;
    public static int totalLifeMeters;
    public static int nMinions;
    public static int lastTotalLifeMeters;
    public static int numberOfGameLevels;
    public static int lastGamePoints; 
    public static float speedHUD; 
    public static float camWidth;
    public static float camHeight;
    public static float WIDTH;
    public static float HEIGHT;
    public static float SCREENH;
    public static float SCREENW;

    /// <summary>
    /// Scales Time.deltaTime in morphCam's Lerp, so higher values reach the challenge colour faster
    /// and 0 leaves the colours where they are.
    /// </summary>
    [Range(0, 4)] public float changeColorTime;


    public static bool shaking = false;
    public static bool showNewRecord = false;
    public static bool showNewRecordNight = false;
    public static bool gameNight = false;
    public static bool passStage = false;
    public static bool isLandscape;
    public static bool ISWIDE;
    /// <summary>
    /// Cycles through 0, 1 and 2 in changeControlMode, and starts at 1 until a saved value is
    /// loaded.
    /// </summary>
    public static int controlsMode = 1;
    public static bool isReseted = false;
    public static bool showAdApple = false;
    public static bool showUnity = false;
    /// <summary>
    /// True means muted for both switches, because soundCheck copies them straight into
    /// AudioSource.mute.
    /// </summary>
    public static bool sfxSwitch = false;
    public static bool musicSwitch = false;

    public static Vector2 SCREENVECTOR;
    public static Vector2 SCREENSCALE;
    /// <summary>
    /// Used as a stack of GUI matrices: BeginGUI pushes and EndGUI pops. It is created in Awake, so
    /// BeginGUI must not run before Awake.
    /// </summary>
    private static List<Matrix4x4> stack;

    [SerializeField] public static bool collisionsOn = true;
    [SerializeField] public static bool dead;
    /// <summary>
    /// An instance copy of the static dead flag, refreshed every frame so that it shows in the
    /// Inspector, which does not serialize static fields.
    /// </summary>
    public bool deadTally;
    public static bool playerFelt = false;
    public static bool goldenVersion; 
    public static bool isContinue = true;
    public static Vector3 coordContinue;
    public static Color32 currentColor;
    /// <summary>
    /// Has one entry per challenge level, matching numberOfGameLevels. checkChallengeIndex sets the
    /// first currentChallengeIndex + 1 entries to true.
    /// </summary>
    [SerializeField] public static bool[] challengeIndex = new bool[40];

    [SerializeField] private int frameRate = 24;
    /// <summary>
    /// Indexed by currentChallengeIndex in morphCam, so it needs an entry for every challenge index
    /// the game can reach.
    /// </summary>
    public List<Color32> colors = new List<Color32>();

    public void Awake () {
	
        Application.targetFrameRate = frameRate;
		// Loading comes first so that soundCheck and checkChallengeIndex below work from saved
		// values rather than defaults.
		getData ();
		setCamera();
        stack =  new List<Matrix4x4>();

        goldenVersion = false;
        
        // soundCheck ends by calling setData, so every Awake writes the loaded values straight
        // back to PlayerPrefs.
        soundCheck();

        checkChallengeIndex();

        numberOfGameLevels = 40;


       
	}

    /// <summary>
    /// Example: with currentChallengeIndex 2, entries 0 to 2 become true and 3 to 39 false. An
    /// index of 39 or more unlocks all entries, and a negative one unlocks none.
    /// </summary>
    void checkChallengeIndex()
    {
        
        for (int i = 0; i < challengeIndex.Length; i++)
        {
            if (i <= currentChallengeIndex)
            {
                challengeIndex[i] = true;
            }
            else
            {
                challengeIndex[i] = false;
            }
        }
    }

    private void Start()
    {

        ProgController.CheckProgresionAndLevel();
        ProgController.WarmChallengeCheck();

        // Measures again because Start runs after the Awake calls of the scene's objects.
        setCamera();

        showAdApple = false;
    }

    /// <summary>
    /// Fades the surface material, the camera background and the fog toward
    /// colors[currentChallengeIndex], covering a fraction Time.deltaTime * changeColorTime of the
    /// remaining gap each frame. At 24 fps with changeColorTime 2 that is about 8% per frame. The
    /// loop ends once the surface colour compares equal to the target, and it needs an object
    /// tagged Surface.
    /// </summary>
    IEnumerator morphCam()
    {
       
        

        GameObject surface = GameObject.FindGameObjectWithTag("Surface");
        currentColor = colors[currentChallengeIndex];

        while (surface.GetComponent<Renderer>().material.color != currentColor)
        {
            surface.GetComponent<Renderer>().material.color = Color.Lerp(surface.GetComponent<Renderer>().material.color, currentColor, Time.deltaTime * changeColorTime);
            Camera.main.backgroundColor = Color.Lerp(Camera.main.backgroundColor, currentColor, Time.deltaTime * changeColorTime);
            RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, currentColor, Time.deltaTime * changeColorTime); 
            yield return null;
        }
    }

    public void setColor()
    {
        // Started by its string name, which lets StopCoroutine with the same string halt it.
        StartCoroutine("morphCam");
    }

    /// <summary>
    /// Pushes the current GUI.matrix, then multiplies in a uniform scale plus offset that fits a
    /// WIDTH x HEIGHT design into the screen and centres it along the spare axis. Example: a
    /// 1000x500 design on an 800x600 screen gives a ratio of 0.8 and a vertical offset of (600 -
    /// 400) * 0.5 = 100. Each call must be paired with EndGUI.
    /// </summary>
    public static void BeginGUI()
    {
        stack.Add(GUI.matrix);
        Matrix4x4 svMat;
        svMat = new Matrix4x4();

        float screenRatio = SCREENW / SCREENH;
        float targetRatio = WIDTH / HEIGHT;
        float ratio = 1.0f;
        Vector3 pos = Vector3.zero;

        // The screen is narrower than the design, so width sets the scale and the spare height is
        // split above and below.
        if (screenRatio < targetRatio)
        {

            ratio = SCREENW / WIDTH;
            pos.y += (SCREENH - HEIGHT * ratio) * 0.5f;
        }
        else
        {
            // Otherwise height sets the scale and the spare width is split left and right. Equal
            // ratios land here with a zero offset.
            ratio = SCREENH / HEIGHT;
            pos.x += (SCREENW - WIDTH * ratio) * 0.5f;
        }

        svMat.SetTRS(pos, Quaternion.identity, Vector3.one * ratio);
        GUI.matrix *= svMat;
    }

    public static void EndGUI()
    {
        // Restores the matrix that the matching BeginGUI pushed, so it needs that earlier push on
        // the stack.
        GUI.matrix = stack[stack.Count - 1];
        stack.RemoveAt(stack.Count - 1);
    }

    /// <summary>
    /// Returns false when fewer than two objects tagged Player exist, and true for two or more.
    /// </summary>
    public static bool checkPlayersMissing()
    {
        bool r = true;
        GameObject[] go = GameObject.FindGameObjectsWithTag("Player");
        if (go.Length < 2)
        {
            r = false;
        }
        return r;
    }

    public static void setCamera()
    {
        // The orthographic size is half the view height. For example, a size of 5 with a 16:9
        // aspect gives a view of 10 by about 17.78 world units.
        camHeight = Camera.main.orthographicSize * 2;
        camWidth = camHeight * Camera.main.aspect;
        SCREENW = Screen.width;
        SCREENH = Screen.height;
        // The design size is set equal to the screen size, so SCREENSCALE becomes (1, 1) and
        // BeginGUI scales by 1 with no offset while these values stand.
        WIDTH = SCREENW;
        HEIGHT = SCREENH;
        SCREENVECTOR = new Vector2(SCREENW, SCREENH);
        SCREENSCALE = new Vector2(SCREENW / WIDTH, SCREENH / HEIGHT);
    }

    private void Update()
    {
        deadTally = dead;
    }

    /// <summary>
    /// Writes the persisted statics to PlayerPrefs under keys equal to their field names, the same
    /// keys that getData reads back.
    /// </summary>
    public static void setData()
    {
        PlayerPrefs.SetInt("numberOfGames", numberOfGames);
        PlayerPrefs.SetInt("maxDistance", maxDistance);
        PlayerPrefs.SetInt("maxDistanceNight", maxDistanceNight);
        PlayerPrefs.SetInt("totalLifeMeters", totalLifeMeters);
        PlayerPrefs.SetInt("lastTotalLifeMeters", lastTotalLifeMeters);
        PlayerPrefs.SetInt("totalLifeMeters", totalLifeMeters);
        PlayerPrefs.SetInt("currentChallengeIndex", currentChallengeIndex);
        PlayerPrefs.SetInt("contadorChallengeAkku", contadorChallengeAkku);
        PlayerPrefs.SetInt("controlsMode", controlsMode);
        setSoundData();

        print("SAVE");
    }

    public static void setSoundData()
    {

        // The booleans are stored as ints through SetBool.
        SetBool("sfxSwitch", sfxSwitch);
        SetBool("musicSwitch", musicSwitch);

    }

    /// <summary>
    /// Each value loads only if its key exists. Otherwise the static keeps its current value, such
    /// as controlsMode's initial 1 on a first run.
    /// </summary>
    void getData()
    {
        print("GETTING DATA");

        if (PlayerPrefs.HasKey("numberOfGames"))
        {
            numberOfGames = PlayerPrefs.GetInt("numberOfGames");
            Debug.Log("loading... numberOfGames: " + numberOfGames);
        }

     

        if (PlayerPrefs.HasKey("maxDistance"))
        {
            maxDistance = PlayerPrefs.GetInt("maxDistance");
            Debug.Log("loading....maxDistance: " + maxDistance);
        }

        if (PlayerPrefs.HasKey("maxDistanceNight"))
        {
            maxDistanceNight = PlayerPrefs.GetInt("maxDistanceNight");
            Debug.Log("loading....maxDistanceNight: " + maxDistanceNight);
        }

        if (PlayerPrefs.HasKey("totalLifeMeters"))
        {
            totalLifeMeters = PlayerPrefs.GetInt("totalLifeMeters");
            Debug.Log("loading....totalLifeMeters: " + totalLifeMeters);
        }
        if (PlayerPrefs.HasKey("lastTotalLifeMeters"))
        {
            lastTotalLifeMeters = PlayerPrefs.GetInt("lastTotalLifeMeters");
            Debug.Log("loading....lastTotalLifeMeters: " + lastTotalLifeMeters);
        }

        if (PlayerPrefs.HasKey("currentChallengeIndex"))
        {
            currentChallengeIndex = PlayerPrefs.GetInt("currentChallengeIndex");
            Debug.Log("loading....currentChallengeIndex: " + currentChallengeIndex);
        }

        if (PlayerPrefs.HasKey("contadorChallengeAkku"))
        {
            contadorChallengeAkku = PlayerPrefs.GetInt("contadorChallengeAkku");
            Debug.Log("loading....contadorChallengeAkku: " + contadorChallengeAkku);
        }

         if (PlayerPrefs.HasKey("controlsMode"))
        {
            controlsMode = PlayerPrefs.GetInt("controlsMode");
            Debug.Log("loading....controlsMode: " + controlsMode);
        }

        if (PlayerPrefs.HasKey("sfxSwitch"))
        {
            sfxSwitch = GetBool("sfxSwitch");
            Debug.Log("loading... sfxSwitch: " + sfxSwitch);
        }

        if (PlayerPrefs.HasKey("musicSwitch"))
        {
            musicSwitch = GetBool("musicSwitch");
            Debug.Log("loading... musicSwitch: " + musicSwitch);


        }

    }

    /// <summary>
    /// Wipes all PlayerPrefs and resets the progress statics, then rebuilds dependent state in
    /// order: challenge flags from index 0, the ProgController checks, a colour fade back to
    /// colors[0], a save, and a return to the menu through the gameControl on this object.
    /// </summary>
    public void deleteData()
    {
        PlayerPrefs.DeleteAll();


        numberOfGames = -2;
        maxDistance = 0;
        maxDistanceNight = 0;
        totalLifeMeters = 0;
        lastTotalLifeMeters = 0;
        contadorChallenge = 0;
        contadorChallengeAkku = 0;
        cameraRails.checkpointPos = Vector3.zero;
        level = 0;
        // Must be reset before checkChallengeIndex and setColor, since both read it.
        currentChallengeIndex = 0;
        checkChallengeIndex();
        ProgController.WarmChallengeCheck();
        ProgController.CheckProgresionAndLevel();
        setColor();
        
        // Writes the emptied preferences to disk right away.
        PlayerPrefs.Save();
        isReseted = true;

        gameObject.GetComponent<gameControl>().toMenu();

        print(" DELETING __ ******** LEVEL " + level + " contadorChallenge " + contadorChallenge + " ChallengeLevel " + currentChallengeIndex + " maxDistance " + maxDistance + " meterScore " + meterScore + " passing " + passStage);

    }

    public void OnApplicationQuit()
    {

        // Destroys the object that carries this component as the application quits.
        Destroy(gameObject);

    }

    /// <summary>
    /// Stores true as 1 and false as 0, because PlayerPrefs has no bool type.
    /// </summary>
    private static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);

    }

    /// <summary>
    /// Any stored value other than 1 reads as false. A missing key reads as 0, so it is false too.
    /// </summary>
    private static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }

    /// <summary>
    /// Returns defaultValue only when the key is absent.
    /// </summary>
    private static bool GetBool(string name, bool defaultValue)
    {
        if (PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }

        return defaultValue;
    }


    /// <summary>
    /// Waits t seconds and then one more frame. Being static, it runs only when a caller starts it
    /// with StartCoroutine or yields it from another coroutine.
    /// </summary>
    public static IEnumerator sleep(float t)
    {
        yield return new WaitForSeconds(t);
        yield return null;
    }

    public static void clearMenu()
    {
        // Destroy takes effect at the end of the frame, so these objects can still be found until
        // then.
        GameObject[] go = GameObject.FindGameObjectsWithTag("Menu");
        foreach (GameObject c in go)
        {
            Destroy(c);
        }

    }

    public void changeControlMode()
    {
        controlsMode++;


        // Example: 2 becomes 3, which wraps to 0, so the mode cycles through 0, 1 and 2.
        if (controlsMode >= 3)
        {
            controlsMode = 0;
        }
        print("controlmode is " + controlsMode);
    }

    /// <summary>
    /// Picks a point inside the middle 80% of the main camera's view on both axes. A viewport z of
    /// 0 means a distance of zero from the camera, and z is dropped when the result becomes a
    /// Vector2.
    /// </summary>
    public static Vector2 getRandomPos()
    {
        float x = UnityEngine.Random.Range(0.1F, 0.9F);
        float y = UnityEngine.Random.Range(0.1F, 0.9F);

        return Camera.main.ViewportToWorldPoint(new Vector3(x, y, 0));
    }

    public static Vector3 getRandomRot()
    {
        // x and y fall in 0.1 to 0.9, and z is an angle from 0 to 360 degrees.
        float x = UnityEngine.Random.Range(0.1F, 0.9F);
        float y = UnityEngine.Random.Range(0.1F, 0.9F);
        float z = UnityEngine.Random.Range(0.0F, 360.0F);

        return new Vector3(x, y, z);
    }

    public static void setCameraLevelColor()
    {

        Color32 c = Camera.main.backgroundColor;

        // The offset ranges from −10 to 9, and each channel is kept within 0–255. For example,
        // 5 − 8 gives 0.
        c.r = (byte)Mathf.Clamp(c.r + UnityEngine.Random.Range(-10, 10), 0, 255);
        c.g = (byte)Mathf.Clamp(c.g + UnityEngine.Random.Range(-10, 10), 0, 255);
        c.b = (byte)Mathf.Clamp(c.b + UnityEngine.Random.Range(-10, 10), 0, 255);
        c.a = (byte)Mathf.Clamp(c.a + UnityEngine.Random.Range(-10, 10), 0, 255);

        Camera.main.backgroundColor = c;

    }

    public static void setCameraRandomColor()
    {

        Color32 c;

        // The integer Range excludes its maximum, so each channel, alpha included, falls in 10 to
        // 127.
        c.r = (byte)UnityEngine.Random.Range(10, 128);
        c.g = (byte)UnityEngine.Random.Range(10, 128);
        c.b = (byte)UnityEngine.Random.Range(10, 128);
        c.a = (byte)UnityEngine.Random.Range(10, 128);

        Camera.main.backgroundColor = c;

    }

    
    public static Color getRandomColor()
    {

        Color32 c;

        // Each colour channel falls in 150 to 254 with full alpha, and the Color32 converts to
        // Color on return.
        c.r = (byte)UnityEngine.Random.Range(150, 255);
        c.g = (byte)UnityEngine.Random.Range(150, 255);
        c.b = (byte)UnityEngine.Random.Range(150, 255);
        c.a = 255;


        return c;


    }

    public static void setGrey()
    {
        Color32 c;

        // One byte value fills all four channels, alpha included, which gives a neutral grey.
        byte p = 85;

        c.r = p;
        c.g = p;
        c.b = p;
        c.a = p;

        Camera.main.backgroundColor = c;


    }


    /// <summary>
    /// Spawns three copies of go at its position and moves each toward a point 10 units away in its
    /// direction. Vector3.Lerp clamps t, so at 24 fps Time.deltaTime * 100 is about 4.2 and each
    /// copy jumps the full 10 units, while above 100 fps it covers only part of the distance. Does
    /// nothing when go is null or destroyed.
    /// </summary>
    public static void lanzaEnDirecciones(GameObject go)
    {

        float r = 10;



        if (go)
        {


            // i takes the values 0, 120 and 240, so three copies are made, one in each direction.
            for (int i = 0; i < 360; i += 120)
            {
                GameObject a = Instantiate(go);

                float vx = Mathf.Cos(i * Mathf.Deg2Rad);
                float vy = Mathf.Sin(i * Mathf.Deg2Rad);
                Vector3 v = new Vector3(a.transform.position.x + r * vx, a.transform.position.y + r * vy, 0);

                a.transform.position = Vector3.Lerp(a.transform.position, v, Time.deltaTime * 100);

            }

        }
    }

    public void audioToggle()
    {

        // The button clip plays only on the branch that turns muting off, and it plays before
        // soundCheck applies the change. Both branches end in soundCheck, which also saves.
        if(sfxSwitch == true)
        {
            sfxSwitch = false;
            SoundManager.playButtonClip();
            soundCheck();
        }
        else
        {
            sfxSwitch = true;
            soundCheck();
        }
    }

    public void musicToggle()
    {
        // Flips musicSwitch, then soundCheck applies it to the music source and saves.
        if (musicSwitch == true)
        {
            musicSwitch = false;
            soundCheck();
        }


        else
        {
            musicSwitch = true;
            soundCheck();
        }

    }

    /// <summary>
    /// Copies sfxSwitch into the mute of the soundManager source and of every Player source, and
    /// copies musicSwitch into the music source. Player sources change only when the soundManager
    /// object exists, and each Player needs an AudioSource. Ends by saving all persisted values
    /// through setData.
    /// </summary>
    public void soundCheck()
    {

        GameObject sfxObj = GameObject.FindGameObjectWithTag("soundManager");
        GameObject musicObj = GameObject.FindGameObjectWithTag("music");

        if (sfxObj) 
        {
            sfxObj.GetComponent<AudioSource>().mute = sfxSwitch;

            
            GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");


            foreach (GameObject g in gos)
            {

                g.GetComponent<AudioSource>().mute = sfxSwitch;
                print(sfxSwitch);
            }
        
        }
        if(musicObj){

            musicObj.GetComponent<AudioSource>().mute = musicSwitch;

        }

        setData();

    }

    public static int RandomSign()
    {
        // Returns 1 or -1 with even odds: a Random.value below 0.5 gives 1.
        return UnityEngine.Random.value < .5 ? 1 : -1;
    }

    public void tweet()
    {
    }









}
