using UnityEngine;

/// <summary>
/// Plays the effect clips on the AudioSource of the object tagged soundManager. The music is
/// another object and is not touched here.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip startClip;
	public AudioClip endGameClip;
	public AudioClip buttonClip;
	public AudioClip coinClip;

	private static SoundManager instance;
	private AudioSource source;

	void Awake () {
		instance = this;
		source = GetComponent<AudioSource>();
	}

	// One-shots, so a new sound does not cut off the one playing.
	static void play(AudioClip clip){
		instance.source.PlayOneShot(clip);
	}

	public static void playStartClip(){
		play(instance.startClip);
	}

	public static void playEndGameClip(){
		play(instance.endGameClip);
	}

	public static void playButtonClip(){
		play(instance.buttonClip);
	}

	public static void playCoinClip(){
		play(instance.coinClip);
	}

	public static void StopAllSounds(){
		instance.source.Stop();
	}
}
