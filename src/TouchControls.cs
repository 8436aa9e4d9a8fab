/*
 * Turns touches on on-screen GUITexture buttons into movement and jump results that callers poll.
 * Touches are scanned in order, and the first qualifying hit decides the result. The GameManager
 * object found in Start is used by the pause helpers.
 */
using UnityEngine;

public class TouchControls : MonoBehaviour {

	protected const int noMove = 0;
	protected const int moveLeft = 1;
	protected const int moveRight = 2;
	
	private GameObject inputControlsGameObject;

	public GUITexture leftTouchButton;   
	public GUITexture rightTouchButton;   
	public GUITexture jumpTouchButton; 
	public GUITexture touchPause;
	private GameObject gameManagerObject;

	public GUIText quitText;   
	public GUIText retryText;   

	// Use this for initialization
	void Start () { 
		gameManagerObject = GameObject.Find ("GameManagerObject");
	}

	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// A touch counts only while Stationary or Moved. Left is tested before right, and a hit also
	/// tells InputControls which way the player is running. With no hit the result is noMove.
	/// </summary>
	public int touchMovements(){
		if(Input.touches.Length > 0){
			for(var t= 0; t < Input.touches.Length; t++){		
				if(Input.touches[t].phase == TouchPhase.Stationary || Input.touches[t].phase == TouchPhase.Moved || Input.touches[t].phase == TouchPhase.Ended ||Input.touches[t].phase == TouchPhase.Began) 
				{ 
					if(Input.touches[t].phase == TouchPhase.Stationary || Input.touches[t].phase == TouchPhase.Moved){ 						
						// The object is looked up again on each qualifying touch, before any
						// button is tested.
						inputControlsGameObject = GameObject.Find("InputControlsGameObject");

						if(leftTouchButton.HitTest(Input.touches[t].position)){
							inputControlsGameObject.GetComponent<InputControls>().setIfRunningLeft(true);
							return moveLeft;
						}else if(rightTouchButton.HitTest(Input.touches[t].position)){
							inputControlsGameObject.GetComponent<InputControls>().setIfRunningLeft(false);
							return moveRight;
						}
					} 
				}
			}
		}
		return noMove; 
	}
	/// <summary>
	/// Returns true for the first Stationary or Moved touch over the jump button, so holding the
	/// button keeps reporting a jump.
	/// </summary>
	public bool touchJump(){

		if(Input.touches.Length > 0){
			for(var t= 0; t < Input.touches.Length; t++){		
				if(Input.touches[t].phase == TouchPhase.Stationary || Input.touches[t].phase == TouchPhase.Moved || Input.touches[t].phase == TouchPhase.Ended ||Input.touches[t].phase == TouchPhase.Began) 
				{ 
					if(Input.touches[t].phase == TouchPhase.Stationary || Input.touches[t].phase == TouchPhase.Moved){ 						
						if(jumpTouchButton.HitTest(Input.touches[t].position)){
							return true;
						}
					} 
				}
			}
		}
		return false;
	}
	public void pauseGame(){
		if(Input.touches.Length > 0){
			for(var t= 0; t < Input.touches.Length; t++){
				if(Input.touches[t].phase == TouchPhase.Stationary || Input.touches[t].phase == TouchPhase.Moved || Input.touches[t].phase == TouchPhase.Ended ||Input.touches[t].phase == TouchPhase.Began) 
				{ 
					if(Input.touches[t].phase == TouchPhase.Began){
						if(touchPause.HitTest(Input.touches[t].position) && gameManagerObject.GetComponent<GameManager>().gamePaused == true){
						}
					} 
				}
			}
		}
	}
	private void pause(){
		gameManagerObject.GetComponent<GameManager>().slowMotionPause ();
	}
	private void unPause(){
		gameManagerObject.GetComponent<GameManager>().slowMotionUnPause ();
	}
	/// <summary>
	/// Only touches that have just Began are tested; a retry hit reloads the game scene.
	/// </summary>
	private void pauseMenu(){
		if(Input.touches.Length > 0){
			for(var t= 0; t < Input.touches.Length; t++){		
				if(Input.touches[t].phase == TouchPhase.Stationary || Input.touches[t].phase == TouchPhase.Moved || Input.touches[t].phase == TouchPhase.Ended ||Input.touches[t].phase == TouchPhase.Began){ 
					if(Input.touches[t].phase == TouchPhase.Began){ 						
						if(quitText.HitTest(Input.touches[t].position)){
						}
						if(retryText.HitTest(Input.touches[t].position)){
							Application.LoadLevel("Scene");
						}
					} 
				}
			}
		}
	}
}
