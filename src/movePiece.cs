using UnityEngine;

public class movePiece : MonoBehaviour {

	public bool showing;
	public float hSpeed = 16;
	public Vector3 backPos;


	// Update is called once per frame
	void Update () {


		if(showing == true && Input.touchCount>0)
		{
			 Vector3 dir = Input.GetTouch(0).deltaPosition;
			
			float horz = Mathf.Abs(dir.x);
			float vert = Mathf.Abs(dir.y);
			
			
			// The larger drag axis wins, and a tie goes to horizontal. Horizontal spins around z and
			// takes its sign from dir.x; vertical spins around x and takes its sign from dir.y.
			float max = horz > vert ? horz : vert;
			float sign = Mathf.Sign(dir.x);
			
			
			
			print("DIRECION " + dir.x);
			
			if( max == horz)
			{
				
				
				transform.Rotate(new Vector3(0, 0, hSpeed * Time.deltaTime * sign * horz));
				
				
			}
			else
			{
				transform.Rotate(new Vector3(-hSpeed * Time.deltaTime * Mathf.Sign(dir.y) * vert, 0, 0));
				
				
				
			}

		}
	
	}
}
