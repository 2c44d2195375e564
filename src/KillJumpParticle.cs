/*
 * Plays its optional sound at half pitch, muted when globales.sfxSwitch is true, then yields
 * fourteen frames and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class KillJumpParticle : MonoBehaviour {

	int t = 14;
	private AudioSource audio;
	// Use this for initialization
	IEnumerator Start () {
		if (GetComponent<AudioSource>()!=null){
			audio = GetComponent<AudioSource>();
			audio.mute = globales.sfxSwitch;
			audio.pitch = 0.5f;
			audio.Play();

		}
		while (t>0){
			t--;
			yield return new WaitForSeconds(0);
		}
		Destroy (this.gameObject);
	}
	

}
