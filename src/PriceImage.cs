using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PriceImage : MonoBehaviour {

	public List<Sprite> spriteList = new List<Sprite>();
	private Image pic;
	private int rotationFactor;

	Image Pic {		
		get { 
			return pic; 
		}
		set { 
			pic = value; 
		}
	} 

	public void showPopUpPrice(){
		rotationFactor = 0;


		pic = GetComponent<Image> ();
		// The index is level-1, so level must be at least 1 and no more than the sprite count.
		pic.sprite = spriteList[globales.level-1];


		StartCoroutine (rotateGem());


	}

	IEnumerator rotateGem(){
		Vector2 r;
		// Thirty degrees per frame up to and including 1080 gives three full turns over 37 frames,
		// ending upright.
		while(rotationFactor <= 1080){
			r.y = rotationFactor;
			r.x = transform.rotation.eulerAngles.x;
			pic.rectTransform.rotation=Quaternion.Euler(r);
			rotationFactor += 30;
			yield return null;
		}

	}
}
