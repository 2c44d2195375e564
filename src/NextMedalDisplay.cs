/*
 * Each frame, enables only the child at index globales.level + 1 and hides all others; none shows
 * past the last child.
 */
using UnityEngine;

public class NextMedalDisplay : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		for (int i=0;i<gameObject.transform.childCount;i++){
			if(i==globales.level + 1){
				gameObject.transform.GetChild(i).gameObject.SetActive(true);
			}
			else{
				gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}
