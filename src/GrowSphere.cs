/*
 * Grows a black disc's x and z scale by growRatio per frame up to maxGrow; goShrink then shrinks
 * it six times as fast and flattens it, and Update destroys it once scale turns negative.
 */
using UnityEngine;
using System.Collections;

public class GrowSphere : MonoBehaviour {

	private float grow;
	[Range(10,3800)]
	public float maxGrow;
	public float growRatio;
	private bool shrinking;

	// Use this for initialization
	void Start () {
		grow = .1f;
		gameObject.GetComponent<Renderer>().material.color = Color.black;
		shrinking = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The shrinking flag stops this growth from undoing the shrink.
		if(grow<maxGrow && !shrinking){
			grow += (growRatio);
		transform.localScale = new Vector3(grow,10,grow);
		}

		if(transform.localScale.x<0){
			Destroy(this.gameObject);
		}
	}

	public void goShrink(){
		StartCoroutine (Shrink());
	}

	public IEnumerator Shrink(){
		shrinking = true;

		while (transform.localScale.x>0){
			grow -= (growRatio*6);
			transform.localScale = new Vector3(grow,.1f,grow);
			yield return new WaitForSeconds(0);
		}
	}
}
