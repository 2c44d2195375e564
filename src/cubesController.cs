/*
 * Keeps pools of rocks, domes and ramps placed at lower z than the player. Start clears tagged
 * leftovers and runs addRocas, which creates each pool with pauses between objects. After that,
 * Update starts makeRocks on every in-game frame, and makeRocks re-places any prop whose z exceeds
 * the player's by more than THRESHOLD_TO_SPAWN. Each placement goes through assignTras and then
 * checkCollisions, which parks a crowded prop far away so a later pass re-places it. The rock
 * count follows the current challenge through nMaxRocasPerLevel, and the controller's transform
 * follows the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cubesController : MonoBehaviour
{

    void Start()
    {
        // Runs before the pools are filled so objects tagged Rock, cupula or rampas that are still
        // in the scene are removed.
        clearElements();
        meshArray = new ArrayList();
        itemsDeployed = false;
        // StartCoroutine runs addRocas at once up to its first yield, so its first loop test reads
        // nMaxRocas before setNumRocasDueNivel replaces it.
        StartCoroutine("addRocas");
        lastChallengeIndex = globales.currentChallengeIndex;
        setNumRocasDueNivel();
    }
    void setNumRocasDueNivel() {

        // nMaxRocasPerLevel needs an entry for every challenge index that is reached, or this
        // throws ArgumentOutOfRangeException.
        nMaxRocas = nMaxRocasPerLevel[globales.currentChallengeIndex];
    }
    /// <summary>
    /// Rocks near the continue point move 1000 units toward negative z from the controller, the
    /// side assignTras spawns on, with an x shift from Random.Range(30, -30). Domes and ramps stay
    /// where they are.
    /// </summary>
    public void destroyAreaPropsForContinue() {


        foreach (var rock in rocas) {

            if (globales.playerFelt) {
                // After a fall, x is left out of the test: only the continue point's y and z are
                // used, with x set to 0.
                Vector3 rockCoord = new Vector3(0, globales.coordContinue.y, globales.coordContinue.z);
                if (Vector3.Distance(rockCoord, rock.transform.position) < removeRockSpawnArea) {

                    print("distancia roca: " + Vector3.Distance(globales.coordContinue, rock.transform.position));
                    rock.transform.position = new Vector3(transform.position.x + Random.Range(30, -30), transform.position.y, transform.position.z - 1000);
                    
                }
            }
            else {

               

                if (Vector3.Distance(globales.coordContinue, rock.transform.position) < removeRockSpawnArea) { 
                    rock.transform.position = new Vector3(transform.position.x + Random.Range(30, -30), transform.position.y, transform.position.z - 1000);
                }
            }
        }
    }

    public void clearElements() {

        GameObject[] currentRocks = GameObject.FindGameObjectsWithTag("Rock");
        foreach (GameObject tempRock in currentRocks)
        {
            Destroy(tempRock);
        }
        GameObject[] currentCups = GameObject.FindGameObjectsWithTag("cupula");
        foreach (GameObject tempCup in currentCups)
        {
            Destroy(tempCup);
        }
        GameObject[] currentRamps = GameObject.FindGameObjectsWithTag("rampas");
        foreach (GameObject tempRam in currentRamps)
        {
            Destroy(tempRam);
        }
        // The neighbouring dome is kept rather than destroyed, and is reset to (0, -1, -135) with
        // its first child at the same offset makeRocks gives domes.
        var cupulaVecina = GameObject.FindGameObjectWithTag("cupulaVecina");
        if (cupulaVecina) {
            cupulaVecina.transform.position = new Vector3(0, -1, -135);
            cupulaVecina.transform.GetChild(0).transform.localPosition = new Vector3(0, 1.75f, 0);
        }
        System.Array.Clear(currentRocks, 0, currentRocks.Length);
        System.Array.Clear(currentCups, 0, currentCups.Length);
        System.Array.Clear(currentRamps, 0, currentRamps.Length);
    }


    /// <summary>
    /// generationPos is how far beyond the player, toward negative z, assignTras starts placing
    /// props.
    /// </summary>
    [Header("POS Z WHERE ROCS RE-GENERATE")]
    [Header("PARAMETROS")]
    public int generationPos = 0;
    [Range(100, 1000)]
    public int THRESHOLD_TO_SPAWN;
    /// <summary>
    /// distMaxPropX bounds the random x in assignTras, and distMaxPropsEachOtherZ bounds the extra
    /// depth added beyond generationPos.
    /// </summary>
    [Range(10, 680)]
    public float distMaxPropX;
    [Range(10, 680)]
    public float distMaxPropsEachOtherZ;
    [Range(20, 2600)]
    public float distFade;
    [Range(0, 1)]
    public float intervaloCreacionRoca;
    [Range(0, 1)]
    public float intervaloCreacionCupula;
    [Range(0, 1)]
    public float intervaloCreacionRampa;
    [Range(0.1f,10)]
    public float maxScale;
    [Range(0.1f, 10)]
    public float minScale;
    [Range(0.1f, 10)]
    public float maxWaitCreating;
    [Range(0, 6)]
    public int nMaxCupulas;
    [Range(0, 6)]
    public int nMaxRampas;

    Vector3 camScreen;

    /// <summary>
    /// Set to true once addRocas has created all three pools.
    /// </summary>
    public static bool itemsDeployed;

    public ArrayList meshArray;

    [Header("ROCAS")]
    public GameObject roca;
    [Header("ROCAS")]
    public GameObject cupulaG;
    
    public GameObject rampaG;
    
    public GameObject jumpdustPrefab;

    /// <summary>
    /// Overwritten from nMaxRocasPerLevel in Start and whenever the challenge changes.
    /// </summary>
    [Header("  ")]
    public int nMaxRocas;

    [Header("CUPULAS POR UP")]
    public GameObject cupulaCheck;
    public GameObject currentCupulaCheck;


    /// <summary>
    /// addRocas indexes these by its loop counter, so they must be empty when it starts.
    /// </summary>
    public List<GameObject> rocas = new List<GameObject>();
    public List<GameObject> cupulas = new List<GameObject>();
    public List<GameObject> rampas = new List<GameObject>();
    public List<int> nMaxRocasPerLevel = new List<int>();

    [Header("TIPOS")]
    public List<Mesh> Modelos = new List<Mesh>();
    /// <summary>
    /// removeRockSpawnArea is the radius cleared around the continue point;
    /// removeRockCheckpointArea is the minimum spacing checkCollisions keeps between props.
    /// </summary>
    [Range(1,100)]
    public float removeRockSpawnArea;
    [Range(1, 300)]
    public float removeRockCheckpointArea;
    /// <summary>
    /// This is the chance that a passed ramp is moved. assignMesh also uses it as the chance of
    /// picking the current challenge's own mesh.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float randomObstaclesFactor;

    int lastChallengeIndex = 0;

	// Update is called once per frame
	void Update () {
        

        if (gameControl.currentState == gameControl.State.INGAME) {
            
            // A new coroutine starts every in-game frame, and the ramp loop waits seconds per
            // ramp, so several runs can be active at once.
            StartCoroutine("makeRocks");
         

        }
        ResetSelfPosition();
        
        if (globales.currentChallengeIndex != lastChallengeIndex) {
            setNumRocasDueNivel();
            lastChallengeIndex = globales.currentChallengeIndex;
        }
           
    }

    /// <summary>
    /// Because the controller follows the player, props moved by destroyAreaPropsForContinue land
    /// relative to the player; with no player the controller parks at (0, 0, -100).
    /// </summary>
    void ResetSelfPosition() {

        if (gameControl.currentPlayerStatic)
        {
            transform.position = gameControl.currentPlayerStatic.transform.position;
        }
        else {

            transform.position = new Vector3(0, 0, -100.0f);
        }

    } 
    
   /// <summary>
   /// Rocks get a position, rotation, scale and mesh; domes get only a position; ramps get a
   /// position and a colour.
   /// </summary>
   public IEnumerator addRocas()
     {

        for (int i = 0; i < nMaxRocas; i++)
        {
            GameObject temp = Instantiate(roca);
            rocas.Add(temp);
            assignTras(rocas[i]);
            assignRot(rocas[i]);
            assignScale(rocas[i]);
            assignMesh(rocas[i]);

            yield return new WaitForSeconds(intervaloCreacionRoca);
        }
        
        for (int i = 0; i < nMaxCupulas; i++)
        {
            GameObject cupu = Instantiate(cupulaG);
            cupulas.Add(cupu);
            assignTras(cupulas[i]);
            yield return new WaitForSeconds(intervaloCreacionCupula);
        }

        for (int i = 0; i < nMaxRampas; i++)
        {
            GameObject rampa = Instantiate(rampaG);
            rampas.Add(rampa);
            assignTras(rampas[i]);
            rampas[i].GetComponent<MeshRenderer>().material.color = getRandomColor(globales.currentColor);
            yield return new WaitForSeconds(intervaloCreacionRampa);
        }
        itemsDeployed = true;
        yield return new WaitForSeconds(0);
        
    }

    public IEnumerator makeRocks()
    {
        if (gameControl.currentPlayerStatic && !globales.passStage)
        {
            
            for (int i = 0; i < nMaxRocas; i++)
            {
                float dist = -1.0f;
                // Adds a rock while the list is shorter than nMaxRocas, so it holds what the loop
                // uses.
                if (rocas.Count < nMaxRocas)
                {
                    GameObject temp = Instantiate(roca);
                    rocas.Add(temp);
                }
                // Example: with the player at z -500, a rock at z -250 gives dist 250. With
                // THRESHOLD_TO_SPAWN at 200 the rock is recycled, and a dust effect is left at its
                // old spot.
                dist = rocas[i].transform.position.z - gameControl.currentPlayerStatic.transform.position.z;
                if (dist > THRESHOLD_TO_SPAWN)
                {
                    Instantiate(jumpdustPrefab, rocas[i].transform.position, Quaternion.identity);
                    assignTras(rocas[i]);
                    assignRot(rocas[i]);
                    assignScale(rocas[i]);
                    assignMesh(rocas[i]);
                }
            }
            for (int i = 0; i < rocas.Count; i++)
            {
                // Removes entries from index nMaxRocas on when the level count drops. Because
                // RemoveAt shifts later items down, one pass can skip some of them.
                if (i >= nMaxRocas)
                {
                    Destroy(rocas[i]);
                    rocas.RemoveAt(i);
                }
            }

            for (int i = 0; i < nMaxCupulas; i++)
            {
                float distcupu = -1.0f;
                // distcupu stays -1 until the dome pool is full, and -1 never passes a threshold
                // whose range starts at 100.
                if (cupulas.Count >= nMaxCupulas) {
                    distcupu = cupulas[i].transform.position.z - gameControl.currentPlayerStatic.transform.position.z;
                }
                if (distcupu > THRESHOLD_TO_SPAWN)
                {
                    // The Vector2 becomes (0, 1.75, 0), the same child offset clearElements gives
                    // the neighbouring dome.
                    var resetCupulaPos = new Vector2(0, 1.75f);
                    cupulas[i].transform.GetChild(0).transform.localPosition = resetCupulaPos;
                    assignTras(cupulas[i]);
                }
            }

            for (int i = 0; i < nMaxRampas; i++)
            {
                float distrampa = -1.0f;
                if (rampas.Count >= nMaxRampas)
                {
                    distrampa = rampas[i].transform.position.z - gameControl.currentPlayerStatic.transform.position.z;
                }
                if (distrampa > THRESHOLD_TO_SPAWN && Random.value < randomObstaclesFactor )
                {
                    var resetRampaPos = new Vector2(0, 1.75f);
                    rampas[i].transform.localPosition = resetRampaPos;
                    assignTras(rampas[i]);
                    rampas[i].GetComponent<MeshRenderer>().material.color = getRandomColor(globales.currentColor);
                    rampas[i].GetComponent<MeshCollider>().convex = true;
                    yield return new WaitForSeconds(intervaloCreacionRampa);
                }
                // This wait of 1 to maxWaitCreating seconds runs for every ramp index, so one pass
                // over the ramps spans many frames.
                yield return new WaitForSeconds(Random.Range(1,maxWaitCreating));
            }
        yield return new WaitForSeconds(0);
        }
    }

    

    /// <summary>
    /// x is drawn between the player's x and a random value within plus or minus distMaxPropX; for
    /// example, player x 10 and an inner draw of -40 give x in [-40, 10]. z is the player's z minus
    /// generationPos minus up to distMaxPropsEachOtherZ. Without a player, g is left unchanged.
    /// </summary>
    public void assignTras(GameObject g)
    {
        if (gameControl.currentPlayerStatic)
        {
            float x = Random.Range(gameControl.currentPlayerStatic.transform.position.x, Random.Range(-distMaxPropX, distMaxPropX));
            float posZ = gameControl.currentPlayerStatic.transform.position.z - generationPos - Random.Range(0, distMaxPropsEachOtherZ);
            g.transform.position = new Vector3(x, 0, posZ);
            checkCollisions(g);

        }

    }
    /// <summary>
    /// A prop closer than removeRockCheckpointArea sends g to z 2000 + i*10; a clash with rocas[3]
    /// gives 2030. makeRocks then treats g as passed once that z exceeds the player's by
    /// THRESHOLD_TO_SPAWN. Later loops test the new position.
    /// </summary>
    void checkCollisions(GameObject g) {

        for (int i = 0; i < rocas.Count; i++)
        {
            if (Vector3.Distance(g.transform.position, rocas[i].transform.position) < removeRockCheckpointArea && g != rocas[i])
            {
                g.transform.position = new Vector3(0, 0, 2000 + (i * 10));
            }
        }
        for (int i = 0; i < cupulas.Count; i++)
        {
            if (Vector3.Distance(g.transform.position, cupulas[i].transform.position) < removeRockCheckpointArea && g != cupulas[i])
            {
                g.transform.position = new Vector3(0, 0, 2000 + (i * 10));
            }
        }
        for (int i = 0; i < rampas.Count; i++)
        {
            if (Vector3.Distance(g.transform.position, rampas[i].transform.position) < removeRockCheckpointArea && g != rampas[i])
            {
                g.transform.position = new Vector3(0, 0, 2000 + (i * 10));
            }
        }


    }


    public void assignRot(GameObject g)
    {
        // The controller's own pitch and roll are kept. Only the yaw is random, in whole degrees
        // from 0 to 358.
        Quaternion newRot = Quaternion.Euler(transform.rotation.eulerAngles.x, Random.Range(0, 359), transform.rotation.eulerAngles.z);
        g.transform.rotation = newRot;
    }

    public void assignScale(GameObject g)
    {
        float rand = Random.Range(minScale, maxScale);
        g.transform.localScale = new Vector3(rand, rand, rand);
    }
    public void assignMesh(GameObject g)
    {

        // With chance 1 - randomObstaclesFactor the mesh comes from indices below
        // currentChallengeIndex, since the int Random.Range excludes its maximum. Otherwise it is
        // the current index's mesh, so Modelos needs currentChallengeIndex + 1 entries. At index
        // 0, both branches use entry 0.
        if (Random.value > randomObstaclesFactor)
        {
            Mesh tempMesh = Modelos[Random.Range(0, globales.currentChallengeIndex)];
            g.GetComponent<MeshFilter>().sharedMesh = tempMesh;
            g.GetComponent<MeshCollider>().sharedMesh = tempMesh;
            g.GetComponent<MeshCollider>().convex = true;
            g.GetComponent<MeshRenderer>().material.color = getRandomColor(globales.currentColor);
        }
        else {
            Mesh tempMesh = Modelos[globales.currentChallengeIndex];
            g.GetComponent<MeshFilter>().sharedMesh = tempMesh;
            g.GetComponent<MeshCollider>().sharedMesh = tempMesh;
            g.GetComponent<MeshCollider>().convex = true;
            g.GetComponent<MeshRenderer>().material.color = getRandomColor(globales.currentColor);
        }



    }

    public Color getRandomColor()
    {
        Color32 temp = new Color32();
        // Each channel is a whole value from 130 to 179, because the int overload excludes 180.
        temp.r = (byte)Random.Range(130, 180);
        temp.g = (byte)Random.Range(130, 180);
        temp.b = (byte)Random.Range(130, 180);
        temp.a = 255;
        return temp;
    }

    public Color getRandomColor(Color32 col)
    {
        Color32 temp = Color.white;
        // Each channel is a random shade up to 49 above the input's, kept within 255, and the
        // colour is made fully opaque by Color.white's alpha.
        temp.r = (byte)Mathf.Clamp(Random.Range(col.r, col.r+50), col.r, 255);
        temp.g = (byte)Mathf.Clamp(Random.Range(col.g, col.g+50), col.g, 255);
        temp.b = (byte)Mathf.Clamp(Random.Range(col.b, col.b+50), col.b, 255);

        return temp;
    }

    public Vector2 getRandomPos(Vector2 a, Vector2 b)
    {
        // Each component is drawn on its own, between the matching components of a and b.
        float x = Random.Range(a.x, b.x);
        float y = Random.Range(a.y, b.y);
        return new Vector2(x, y);
    }

    public Vector3 getRandomPos(Vector3 a, Vector3 b)
    {
        float x = Random.Range(a.x, b.x);
        float y = Random.Range(a.y, b.y);
        float z = Random.Range(a.z, b.z);
        return new Vector3(x, y, z);
    }

    public float getRandomFloat(float a, float b)
    {
        return Random.Range(a, b);
    }


    private IEnumerator wait(float frecuency)
    {

        while (frecuency > 0)
        {
            frecuency--;
        }
        yield return null;
    }
}
