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

		// Shows the lifetime distance against the next target.
		levelText.text = globales.lastTotalLifeMeters.ToString() + " / " + ProgController.nextProgression;

	}
}
