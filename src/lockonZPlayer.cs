/*
 * Each frame, copies the z position of the first object tagged Player onto this object and keeps
 * this object's own x and y.
 */
using UnityEngine;

public class lockonZPlayer : MonoBehaviour {

	private GameObject player;
	
	// Update is called once per frame
	void Update () {
		player = GameObject.FindGameObjectWithTag("Player");
		
		if(player)
		{
			Vector3 changePos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, player.transform.position.z);
			gameObject.transform.position = changePos;
		
		}
	}
}
