using UnityEngine;
using SmartLocalization;

public class LastRecord : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// The text is rebuilt every frame, so a new record or a language change shows at once.
		gameObject.GetComponent<UnityEngine.UI.Text>().text = LanguageManager.Instance.GetTextValue("best")+" "+ globales.maxDistance.ToString();
	}
}
