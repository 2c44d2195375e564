using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Colorinchos : MonoBehaviour {

	private Text myText;
	private bool triggeredCoroutine;

	// Use this for initialization
	void Start () {
		myText = GetComponent<Text>();
		triggeredCoroutine = false;
	}

	private IEnumerator coloring(){

		// The loop ends by itself once the state leaves GAMEOVER.
		while(gameControl.currentState == gameControl.State.GAMEOVER){
			yield return new WaitForSeconds(.5f*Time.deltaTime);
			myText.color = globales.getRandomColor ();
		}

	}
	// Update is called once per frame
	void Update () {
		// The flag keeps a second coroutine from starting on every frame of game over. It is
		// cleared once the state leaves GAMEOVER (the title is off in INGAME, where its Update does
		// not run) so the next game over restarts it.
		if(!triggeredCoroutine && gameControl.currentState == gameControl.State.GAMEOVER){
			StartCoroutine("coloring");
			triggeredCoroutine = true;
		}
		if(triggeredCoroutine && gameControl.currentState != gameControl.State.GAMEOVER){
			triggeredCoroutine = false;
		}
	}

}
