using UnityEngine;
using UnityEngine.UI;

public class DisplayLevel : MonoBehaviour {

	private Text levelText;

	// Use this for initialization
	void Start () {
		levelText = GetComponent<Text> ();

	}
	
	// Update is called once per frame
	void Update () {

		// Shows the distance against the next target, with the target truncated to a whole number.
		levelText.text = globales.lastTotalLifeMeters.ToString() + " / " + (int)ProgController.nextProgression;

	}
}
