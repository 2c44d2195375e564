using UnityEngine;

/// <summary>
/// This component has no behaviour; Update runs each frame with an empty body.
/// </summary>
public class HUD : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	}
}
