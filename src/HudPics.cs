/*
 * Enables the first globales.level medal children.
 */
using UnityEngine;

public class HudPics : MonoBehaviour {

	public void showMedals(){
		// Hiding every child first clears medals left over from a higher earlier level.
		clearPics ();
		for (int i=0;i<globales.level;i++){
			gameObject.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	private void clearPics(){
		for (int i=0;i<gameObject.transform.childCount;i++){
			gameObject.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	public void shine(){
		for (int i=0;i<globales.level;i++){
			var Shine = gameObject.transform.GetChild(i).gameObject.transform.position;
		}

	}
}
