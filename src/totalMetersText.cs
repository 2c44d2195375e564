/*
 * Animates the end-of-game meter tally. A coroutine raises globales.lastTotalLifeMeters by one
 * about every 0.01 seconds toward totalLifeMeters, fills a scrollbar with progress between two
 * ProgController thresholds, and plays a coin sound at each step. If the tally passes the next
 * threshold while the game is in GAMEOVER, it switches to LEVELUP, updates the HUD, shows the
 * popups, stops the music and ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class totalMetersText : MonoBehaviour {

	public Scrollbar bar;
	public GameObject Popup;
	public GameObject TextPopup;
	public GameObject MusicObj;
	public AudioSource music;
	
	void Awake(){
		
		
		findMusic();
		
		
	}

    void findMusic()
    {
        
        MusicObj = GameObject.FindGameObjectWithTag("music");
		music = MusicObj.GetComponent<AudioSource>();
    }

	public void showMetricsEndGame(){
		
		StartCoroutine(CountUpMeters());
		
		
	}

	public IEnumerator CountUpMeters(){
	
		
			while(globales.lastTotalLifeMeters < globales.totalLifeMeters &&  gameControl.currentState == gameControl.State.GAMEOVER)
		{
			
			
			if(globales.lastTotalLifeMeters > ProgController.nextProgression)
			{ ProgController.CheckProgresionAndLevel();
			  	gameControl.currentState = gameControl.State.LEVELUP;
			gameObject.transform.parent.GetComponent<Botones>().updateHUD();
		
			Popup.GetComponent<PriceImage>().showPopUpPrice();

			TextPopup.GetComponent<Autotype>().TriggerText();
					
			
				if(music){
					music.Stop();
				}
				else{

			findMusic();	
			music.Stop();
				}
					
			
			
			yield break;
			}
			
			
			float interval =  (float)ProgController.nextProgression - ProgController.currentProgression;
			// Example: thresholds of 100 and 200 with a tally of 150 give a bar size of 0.5.
			float quota = (globales.lastTotalLifeMeters - (float)ProgController.currentProgression)/interval;
			
			bar.size = quota; 
			
			
			globales.lastTotalLifeMeters++;
			SoundManager.playCoinClip();

			yield return new WaitForSeconds(0.01f);
			
		}
	
	
	
	}
}
