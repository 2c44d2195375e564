using UnityEngine;

public class cameraRails : MonoBehaviour {

	public static Vector3 initPos;
	public static Vector3 checkpointPos;
	public float initOrthoSize;
	public float distanceCamera;

	// Keeps the starting position and zoom so toGame can put the camera back each round.
	void Awake () {
		initPos = transform.position;
		initOrthoSize = GetComponent<Camera>().orthographicSize;
	}
	
	// Update is called once per frame
	void Update () {
		if (gameControl.currentState == gameControl.State.INGAME){
			if (gameControl.currentPlayerStatic){
				// Only z follows the player, keeping the starting offset; the player starts at z 0
				// and runs toward -z.
				float z = gameControl.currentPlayerStatic.transform.position.z + initPos.z;
				transform.position = new Vector3(transform.position.x, transform.position.y, z);

				// One unit is one meter.
				distanceCamera = initPos.z - transform.position.z;
				globales.meterScore = (int)distanceCamera;
			}
		}
	}
}
