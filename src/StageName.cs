using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class StageName : MonoBehaviour {

	// Stages are shown counting from 1, so index 0 reads as "WORLD 1".
	public void setStageName(){
		GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("world") + " " + (globales.currentChallengeIndex + 1);
	}
}
