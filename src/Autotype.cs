using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Autotype : MonoBehaviour {

	public float letterPause = 0.05f;
	private string message;
	private Text textComp;

	// The LocalizedText on this object has already set the text, so it is kept as the message.
	void Start () {
		textComp = GetComponent<Text>();
		message = textComp.text;
		textComp.text = "";
	}

	public void TriggerText(){
		StartCoroutine(TypeText());
	}

	// Adds one letter every letterPause seconds.
	private IEnumerator TypeText(){
		textComp.text = "";
		foreach (char letter in message){
			textComp.text += letter;
			yield return new WaitForSeconds(letterPause);
		}
	}
}
