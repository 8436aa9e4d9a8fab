/*
 * Reads player input from the keyboard and from touches on named on-screen button colliders.
 * Keyboard queries return key codes or booleans. getTouch returns one of the move constants, and
 * touchJump and touchFire return booleans, each found by raycasting from the main camera through
 * every touch and matching the hit collider's name. isRunningLeft records the facing last set by
 * the arrow keys or by an unflipped touch move.
 */
using UnityEngine;

public class InputControls : MonoBehaviour{
	/// <summary>
	/// These are the return values of getTouch; they are protected so that derived classes can
	/// compare against them.
	/// </summary>
	protected const int noMove = 0;
	protected const int moveLeft = 1;
	protected const int moveRight = 2;
	protected const int jump = 3;
	RaycastHit rHit;
	Ray ray;
	public bool isRunningLeft = false;
	
	
	void Start () {
		
	}
	
	/// <summary>
	/// Asterisk stands for no arrow key held. Left is checked first, so holding both keys reports
	/// LeftArrow.
	/// </summary>
	public KeyCode getPressedKey() {
		
		if (Input.GetKey ("left")) {
			
			isRunningLeft = true;						// these two are meant to be for touch screen only
			setIfRunningLeft (true);					// these two are meant to be for touch screen only
			return KeyCode.LeftArrow;
		} else if (Input.GetKey ("right")) {
			setIfRunningLeft (false); 					// these two are meant to be for touch screen only
			return KeyCode.RightArrow;
		} else {
			return KeyCode.Asterisk;
		}
	}
	
	public bool playerJump() {
		
		if (Input.GetKey (KeyCode.X)){
			return true;
		}
		return false;
	}
	
	public bool playerFire() {
		if (Input.GetKey (KeyCode.Z)){
			return true;
		}
		return false;
	}
	
	
	
	public int getTouch() {
		
		if(Input.touches.Length > 0){
			
			for(int i=0; i < Input.touches.Length; i++){
				
				if(Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Began){
					
					ray = Camera.main.ScreenPointToRay(new Vector3(Input.touches[i].position.x, Input.touches[i].position.y, transform.position.z));
					if(Physics.Raycast(ray, out rHit)){
						
						// Ended touches pass the outer phase test but are excluded here, so a
						// lifted finger never produces a move.
						if(Input.touches[i].phase == TouchPhase.Moved ||Input.touches[i].phase == TouchPhase.Stationary|| Input.touches[i].phase == TouchPhase.Began){
							if(rHit.collider.transform.name == "leftTouchButton" || rHit.collider.transform.name == "rightTouchButton"){ 
								
								// When the player is flipped the two buttons swap meaning, and
								// isRunningLeft is not updated.
								if(ControlRobot.playerFlipped == false) {
									if(rHit.collider.transform.name == "leftTouchButton"){ 
										isRunningLeft = true;							// these two are meant to be for touch screen only
										return moveLeft;										
									} else if(rHit.collider.transform.name == "rightTouchButton"){
										isRunningLeft = false;							// these two are meant to be for touch screen only
										return moveRight;										
									}									
								}
								else {
									if(rHit.collider.transform.name == "leftTouchButton") {
										return moveRight;
									}
									else if(rHit.collider.transform.name == "rightTouchButton") {
										return moveLeft;
									}
								}
							}
						}
					}
					
				}
				
			}
			
		}
		// Reached when no touch hits either movement button; otherwise the first matching touch in
		// Input.touches decides the result.
		return noMove;
	}
	
	public bool touchJump() {
		if(Input.touches.Length > 0){
			
			for(int i=0; i < Input.touches.Length; i++){
		
		// Only the Began phase counts, so a held finger gives true on a single frame per touch.
		if(Input.touches[i].phase == TouchPhase.Began){
			
			ray = Camera.main.ScreenPointToRay(new Vector3(Input.touches[i].position.x, Input.touches[i].position.y, transform.position.z));
			if(Physics.Raycast(ray, out rHit)){
				if(rHit.collider.transform.name == "jumpTouchButton"){
					return true;
				}
			}
		}
			}
		}
		return false;
	}
	
	
	public bool touchFire() {
		if(Input.touches.Length > 0){
			
			for(int i=0; i < Input.touches.Length; i++){
				// Fire needs a touch held still on either named button; moving or newly placed
				// touches do not count.
				if(Input.touches[i].phase == TouchPhase.Stationary){
					
					ray = Camera.main.ScreenPointToRay(new Vector3(Input.touches[i].position.x, Input.touches[i].position.y, transform.position.z));
					if(Physics.Raycast(ray, out rHit)){
						if(rHit.collider.transform.name == "LeftJumpButton" || rHit.collider.transform.name == "RightJumpButton"){
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	
	public void touchMovementControls() {
		
	}
	
	public bool runningLeft() {
		return isRunningLeft;
	} 
	
	public void setIfRunningLeft(bool left) {
		isRunningLeft = left;
	}
}
