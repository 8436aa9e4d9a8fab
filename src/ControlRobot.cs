/*
 * Moves, animates, jumps and auto-fires the player robot. Each physics step reads keyboard state
 * through the inherited InputControls helpers and touch input from the TouchControls component on
 * TouchControlManager. It shifts the robot sideways by movementPerFrame and sets the Animator's
 * MovementState. Jumps are allowed only while the robot touches the floor. A coroutine started in
 * Start fires volleys on a timer while GameManager.shotsAllowed is true, and GameManager's shot
 * modes decide which shots spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControlRobot : InputControls {
	public static bool playerFlipped = false;
	/// <summary>
	/// Horizontal distance moved per physics step, since movement runs in FixedUpdate.
	/// </summary>
	public float movementPerFrame;
	
	private float X;

	private Animator RobotAnimator;
	private bool wasRunningLeft = false;


	public float jumpForce;
	
	private GameObject inputControlsGameObject;
	
	public ScreenPosition screenPosition;

	public Transform shotSpawnPoint;
	public Transform doubleShotSpawnPoint;
	public Rigidbody shot;
	public Rigidbody shot_2;
	public Rigidbody shot_3;
	
	public float shotInterval;
	
	/// <summary>
	/// Game time after which the next volley may fire. It starts at shotInterval, so the first
	/// volley waits that long.
	/// </summary>
	private float nextFire;
	
	
	
	
	private GameObject barrel;

	
	// Use this for initialization
	void Start () {
		transform.ScreenPlacement(screenPosition, new Vector2(0,0));
		
		
		X = transform.localScale.x;
		
		
		RobotAnimator = GetComponent<Animator>();
	
		nextFire = shotInterval;
		// Shared InputControls instance that is told which way the robot last ran; only the
		// keyboard path updates it.
		inputControlsGameObject = GameObject.Find("InputControlsGameObject");
		
		StartCoroutine (Fire ());
	}

	void FixedUpdate()
	{
		
		
		usePowerBomb();
		// MovementState 1 marks running left and 2 running right. When idle, 4 follows a leftward
		// run and 3 is used otherwise.
		if(getPressedKey() == KeyCode.LeftArrow){
			
			//left arrow key
			transform.position = new Vector3(transform.position.x - movementPerFrame,transform.position.y, 0);
			
			RobotAnimator.SetInteger("MovementState", 1);
			inputControlsGameObject.GetComponent<InputControls>().setIfRunningLeft(true);

			wasRunningLeft = true;

		}
		if(getPressedKey() == KeyCode.RightArrow){
			
			//right arrow key
			transform.position = new Vector3(transform.position.x + movementPerFrame,transform.position.y, 0);
			
			RobotAnimator.SetInteger("MovementState", 2);
			inputControlsGameObject.GetComponent<InputControls>().setIfRunningLeft(false);
			
			wasRunningLeft = false;
		}
		
		
		// The idle state is chosen only when no arrow key is held and the inherited touch state is
		// noMove.
		if(getPressedKey() != KeyCode.LeftArrow && getPressedKey() != KeyCode.RightArrow &&
			    getTouch() == noMove){
				if(wasRunningLeft){
					
					RobotAnimator.SetInteger("MovementState", 4);
				}else{
					RobotAnimator.SetInteger("MovementState", 3);
				}
		}
		
		
		int touchMovement = 0;
		
		
		GameObject touchControlManager =  GameObject.Find("TouchControlManager");
	    touchMovement = touchControlManager.GetComponent<TouchControls>().touchMovements();
		
		// Keyboard and touch moves are applied separately, so both can shift the robot in the same
		// step.
		switch(touchMovement){
			
		case moveLeft:
			
			//move left
			transform.position = new Vector3(transform.position.x - movementPerFrame,transform.position.y, 0);
			
			RobotAnimator.SetInteger("MovementState", 1);
			wasRunningLeft = true;
			break;
			
			
		case moveRight: 
			//move right
			transform.position = new Vector3(transform.position.x + movementPerFrame,transform.position.y, 0);
			
			RobotAnimator.SetInteger("MovementState", 2);
			wasRunningLeft = false;
			break;
			
		default:
			if(getPressedKey() != KeyCode.LeftArrow && getPressedKey() != KeyCode.RightArrow &&
			    getTouch() == noMove){
				if(wasRunningLeft){
					
					RobotAnimator.SetInteger("MovementState", 4);
				}else{
					RobotAnimator.SetInteger("MovementState", 3);
				}
			}
			
			break;
			
			
			
		}
		
		
	}
	
	void usePowerBomb(){
		
	
	}
	
	
	void OnCollisionStay(Collision other){
		
		if(other.transform.tag == "Floor"){
			// Checking in OnCollisionStay against the Floor limits jumps to when the robot is
			// grounded. Keyboard and touch each add their own impulse.
			if(playerJump()){
				rigidbody.AddForce(0,jumpForce,0, ForceMode.Impulse);
			}
			
			
			GameObject touchControlManager =  GameObject.Find("TouchControlManager");
			bool isJumping = touchControlManager.GetComponent<TouchControls>().touchJump();
			if(isJumping){
				rigidbody.AddForce(0,jumpForce,0, ForceMode.Impulse);
			}
			
		}
		
		
	}
	
	IEnumerator Fire () 
	{
		// The loop ends once shotsAllowed is false, and only Start starts it.
		while (GameManager.shotsAllowed) 
		{
			// Polls every GameManager.shotPeriod seconds but fires only once shotInterval has
			// passed since the last volley.
			if (Time.time > nextFire) 
			{
				
				GameObject gameManagerObject = GameObject.Find("GameManagerObject");
				
				// Each mode is checked separately, so if several are enabled all their shots spawn
				// in one volley. Every shot spawns at shotSpawnPoint.
				if(gameManagerObject.GetComponent<GameManager>().isSingleShotEnabled()){
				
					nextFire = Time.time + shotInterval;
					
					Rigidbody shotClone = Instantiate (shot, shotSpawnPoint.position, shotSpawnPoint.rotation) as Rigidbody;
				}
				
				if(gameManagerObject.GetComponent<GameManager>().doubleShotEnabled){
					
					nextFire = Time.time + shotInterval;
					
					Rigidbody shotClone = Instantiate (shot, shotSpawnPoint.position, shotSpawnPoint.rotation) as Rigidbody;
					Rigidbody shot_2_Clone = Instantiate (shot_2, shotSpawnPoint.position, shotSpawnPoint.rotation) as Rigidbody;
					
				}
				
				if(gameManagerObject.GetComponent<GameManager>().isTripleShotEnabled()){
				
					
						nextFire = Time.time + shotInterval;
	
						Rigidbody shotClone = Instantiate (shot, shotSpawnPoint.position, shotSpawnPoint.rotation) as Rigidbody;
						Rigidbody shot_2_Clone = Instantiate (shot_2, shotSpawnPoint.position, shotSpawnPoint.rotation) as Rigidbody;
						Rigidbody shot_3_Clone = Instantiate (shot_3, shotSpawnPoint.position, shotSpawnPoint.rotation) as Rigidbody;
					
					}
				
				
			}
			yield return new WaitForSeconds (GameManager.shotPeriod);
		}
		
		
	}


}
