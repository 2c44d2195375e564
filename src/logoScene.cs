using UnityEngine;

public class logoScene : MonoBehaviour {

	public float timer;

	// Use this for initialization
	void Start () {
	
		Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Counts down from the Inspector value, then loads the rumble scene once it reaches zero
		// or less.
		timer -= Time.deltaTime;


		if(timer <= 0){

			Application.LoadLevel("rumble");

		}


	}
}
