/*
 * Shows child 1 only while a Player-tagged object has a lower z than this object and this object's
 * y is -1 or lower.
 */
using UnityEngine;

public class cupulaVecinaTutorial : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.GetChild(1).gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

        // If no Player-tagged object exists, child 1 keeps its last state.
        if (GameObject.FindGameObjectWithTag("Player")) {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player.transform.position.z < transform.position.z) {
                if (!(transform.position.y > -1.0f)) { 
                    transform.GetChild(1).gameObject.SetActive(true);
                    return;
                }
                   
            }
            transform.GetChild(1).gameObject.SetActive(false);
        }
	}
}
