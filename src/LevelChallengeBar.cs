/*
 * Holds a scrollbar reference and integer values set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelChallengeBar : MonoBehaviour {
	
	public Scrollbar bar;
	[Range(0,1000)]
	public int slide;
	public int runner;
	public int top;
	private bool sameLevel = true;


}
