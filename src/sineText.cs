using UnityEngine;
using UnityEngine.UI;

public class sineText : MonoBehaviour {

	//VARIABLES PUBLICAS____________________
	 public string message;           //MESSAGE TO TYPE//
	/// <summary>
	/// Range only limits the Inspector sliders. Values set from code are not clamped.
	/// </summary>
	[Range(0,3)]public float t;
	[Range(0,30)]public int diameter=0;
	[Range(-30,3)]public int offsetX=0;
	
	
	[Range(0,30)] public float dt = 0.1f;
	[Range(0,30)] public float amplitude = 1.0f;
	[Range(0,30)] public float frequency = 0.3f;
	
	
	/// <summary>
	/// Not assigned anywhere in this class.
	/// </summary>
	Text text;
	
	
	
	// Use this for initialization
	void Start () {
		
		
		
	}
	
	
	// Update is called once per frame
	void Update () { 
		
		
		
		
		
	}
	
	
}
