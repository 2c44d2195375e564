using System.Collections.Generic;
using UnityEngine;

public class PlayerMove : MonoBehaviour {
	
	[Header("SPEED")]
	[Range(2f,20f)]
	public float hSpeed;
	[Range(-20f,-1f)]
	public float fallSpeed;			//dificultad con めんどくささ
	[Range(-800f,-100f)]
	public float maxFallSpeed;
	public List<float> hSpeedCatalog = new List<float>();
	public float inertia;
	[Range(0.1f,1.6f)]
	public List<float> intertiaPerStage = new List<float>();
	[Range(0f,4f)]
	public float deccelerationTurn;
	public float jumpFingerForce;

	public float fingerSense;
	public float isoOffset;

	[Header("DEAD VALUES OUTSIDE OF SCREEN")]
	
	public float timeOutside;
	public float breathTime;
	
	[Header("POSITIONS")]

	private int startPos;
	public Vector3 jumpVector;
	public static Vector3 playerPosition;	//static: es compartida por todos los jugadors 
	[Header("monitor")]
	public Vector3 gr;
	private float touchDuration;
	private Touch touch;
	public bool isGrowing;
	public bool isSurfing;
	public bool isJumping;
	public bool isSprinting;
	public float grow;
	public GameObject jumpDust;
	public int playerID=-1;

	public bool leftPressed;
	public bool rightPressed;
	public bool downPressed;

	public bool isClicking;

	public GameObject ButtonLeft;
	public GameObject ButtonRight;

	SlideSounds slideSounds;

	public void Start(){
		SetInertia ();
		startPos = (int)transform.position.z;
		slideSounds=GetComponent<SlideSounds>();
		// Mute mirrors sfxSwitch, so true silences the slide audio.
		GetComponent<AudioSource>().mute = globales.sfxSwitch;
	}

	bool IsGrowing {		
		get { 
			return isGrowing; 
		}
		set { 
			isGrowing = value; 
		}
	} 

	bool IsSurfing {		
		get { 
			return isSurfing; 
		}
		set { 
			isSurfing = value; 
		}
	} 

	bool IsJumping {		
		get { 
			return isJumping; 
		}
		set { 
			isJumping = value; 
		}
	} 

	bool IsSprinting {		
		get { 
			return isSprinting; 
		}
		set { 
			isSprinting = value; 
		}
	} 

	int PlayerID {		
		get { 
			return playerID; 
		}
		set { 
			playerID = value; 
		}
	} 

	void FixedUpdate () {
		
		// Stored in the static field every physics step so it can be read without a reference to
		// this player.
		playerPosition = transform.position;
		
		// fallSpeed is negative downhill, so it is flipped to show a positive speed.
		globales.speedHUD = fallSpeed * -1;
		TrailRenderer trailer = gameObject.GetComponent<TrailRenderer> ();
		// Trail width grows with speed; for example, fallSpeed -120 gives width 2.
		float speedWidth  = Mathf.Abs(fallSpeed / 60);
		trailer.endWidth = speedWidth;
		trailer.startWidth = speedWidth;

		// Both values are negative, so this holds while the speed is still under the cap. Each
		// step adds inertia squared, so inertia 0.5 lowers fallSpeed by 0.25.
		if (fallSpeed > maxFallSpeed) {
			fallSpeed = fallSpeed + (SetInertia () *SetInertia() * -1);
		}
		
		// velocity.z above fallSpeed means slower than the target, so push along z. Clamp(x,0,0)
		// always yields 0, so neither branch adds a sideways force.
		if (GetComponent<Rigidbody>().velocity.z > fallSpeed) {
			GetComponent<Rigidbody>().AddForce (new Vector3 (Mathf.Clamp (GetComponent<Rigidbody>().velocity.x, 0, 0), 0, fallSpeed));
		}else{
			GetComponent<Rigidbody>().AddForce (new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().velocity.x,0,0), 0, 0));			//Se frena de golpe cuando la velocidad sea igual o menor
			GetComponent<Rigidbody>().AddForce (new Vector3(0, 0, 0));			//Se frena de golpe cuando la velocidad sea igual o menor
		}
			
		if(Input.GetAxisRaw("Horizontal") == -1 || leftPressed){
			GetComponent<Rigidbody>().AddForce (new Vector3(-SetHspeed(), 0, -1), ForceMode.Impulse);	//El -1 es porque la tabla siempre sigue hacia alante, la tabla no frena, es el personaje el que se guía
			slideSounds.PlaySlideSound();
			GetComponent<ParticleSystem> ().Emit (10);
			if(fallSpeed < -38){
				fallSpeed -= deccelerationTurn;
			}
		}
		else if(!(Input.GetAxisRaw("Horizontal") == 1 || rightPressed)){
			slideSounds.Played = false;
		}

		if(Input.GetAxisRaw("Horizontal") == 1 || rightPressed){
			GetComponent<Rigidbody>().AddForce (new Vector3(SetHspeed(), 0, -1), ForceMode.Impulse);
			slideSounds.PlaySlideSound();
			GetComponent<ParticleSystem> ().Emit (10);	//El número tiene que ser puesto a pelo, no tiene un valor medible, el sistema de particles no está en seconds
			if(fallSpeed < -38){		//Desacelero cuando dobla
				fallSpeed -= deccelerationTurn;
			}

		}
		else if(!(Input.GetAxisRaw("Horizontal") == -1 || leftPressed)){
			slideSounds.Played = false;
		}

		// Above y 4 the scale follows height: y 6 gives 1.5 and y 8 gives 2. At y 4 and below the
		// scale stays 1, so there is no jump in size at the threshold.
		if(transform.position.y > 4){
			isJumping = true;
			float jumpUp = transform.position.y/4;
			transform.localScale = new Vector3(jumpUp, jumpUp, jumpUp);
		}
		else {transform.localScale = Vector3.one;}

		// Landing counts only below y 1, so the dust spawns once per jump that went above y 4.
		if(isJumping){
			if(transform.position.y < 1){
				isJumping = false;
				Instantiate (jumpDust, transform.position, Quaternion.identity);
			}
		}


		// Physics.gravity is global, so the last player to run this step sets it for the whole
		// scene.
		Physics.gravity = gr;

		// Outside the camera's view for longer than timeOutside, the player falls; breathTime
		// counts the time spent outside.
		if(Mathf.Abs(transform.position.x - Camera.main.transform.position.x) > globales.camWidth / 2){
			breathTime += Time.deltaTime;
			if(breathTime > timeOutside){
				globales.coordContinue = transform.position;
				globales.playerFelt = true;
				Destroy (gameObject);
			}
		}
		else {breathTime = 0;}

	}

	/// <summary>
	/// globales.level must be a valid index into intertiaPerStage. Calling this also overwrites the
	/// inertia field.
	/// </summary>
	float SetInertia(){
		inertia = intertiaPerStage [globales.level];
		return inertia;
	}

	/// <summary>
	/// globales.level must be a valid index into hSpeedCatalog. Calling this also overwrites
	/// hSpeed.
	/// </summary>
	float SetHspeed(){
		hSpeed = hSpeedCatalog [globales.level];
		return hSpeed;
	}

	/// <summary>
	/// These handlers set the flag on every object tagged Player, not only this one. Each such
	/// object needs a PlayerMove, or the access throws.
	/// </summary>
	public void setRight(){

		GameObject[] players;
		players = GameObject.FindGameObjectsWithTag("Player");

		foreach(GameObject player in players){
			player.GetComponent<PlayerMove>().rightPressed = true;
		}
	}

	public void unSetRight(){
	
		GameObject[] players;
		players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject player in players){
			player.GetComponent<PlayerMove>().rightPressed = false;
		}
	}
	public void setLeft(){

		
		GameObject[] players;
		players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject player in players){
			player.GetComponent<PlayerMove>().leftPressed = true;
		}
		
	}
	public void unSetLeft(){

		
		GameObject[] players;
		players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject player in players){
			player.GetComponent<PlayerMove>().leftPressed = false;
		}

	}
		
	public void setDown(){

		
		GameObject[] players;
		players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject player in players){
			player.GetComponent<PlayerMove>().downPressed = true;
		}

	}
		
	public void unSetDown(){

		
		GameObject[] players;
		players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject player in players){
			player.GetComponent<PlayerMove>().downPressed = false;
		}

	}
}
