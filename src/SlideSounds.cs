using UnityEngine;

public class SlideSounds : MonoBehaviour {

	public AudioClip slideClip;
	// PlayerMove clears this when a turn ends.
	public bool Played;

	/// <summary>
	/// Plays the slide once for each turn; further calls in the same turn do nothing.
	/// </summary>
	public void PlaySlideSound(){
		if (!Played){
			AudioSource source = GetComponent<AudioSource>();
			source.clip = slideClip;
			source.Play();
			Played = true;
		}
	}
}
