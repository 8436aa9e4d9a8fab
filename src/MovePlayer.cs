/*
 * Runs the tutorial scene. Each tutorial is a method whose name is stored in tutorialContainer,
 * and tutorialLauncher starts the current one through Invoke. That method then queues timed Invoke
 * calls that show and hide GUI textures, move the player, spawn barrels and allow shots. Every
 * tutorial method here ends by calling endTutorial, which sets tutorialComplete and shows the
 * replay, next and exit texts. Update reacts to clicks on those texts only while tutorialComplete
 * is true. FixedUpdate applies the movement and jump flags that the timed steps set, and the Fire
 * coroutine spawns shots while allowShots is on.
 */
using UnityEngine;
using System.Collections;

public class MovePlayer : MonoBehaviour {
	
	/// <summary>
	/// Earliest Time.time at which Fire may spawn the next shot; it starts at 0, so the first
	/// allowed check fires at once.
	/// </summary>
	private float nextFire;
	/// <summary>
	/// Direction FixedUpdate uses while allowLeftRightMovement is true: true moves left, false
	/// moves right.
	/// </summary>
	private bool moveLeft = true;
	public float shotInterval;
	public Transform shotSpawnPoint;
	public Rigidbody shot;
	public float movementPerFrame;
	
	public float jumpForce;
	
	/// <summary>
	/// Each entry must exactly match the name of a tutorial method in this class, because
	/// tutorialLauncher passes it to Invoke; the array order is the order in which nextTutorial
	/// steps through them.
	/// </summary>
	public string[] tutorialContainer = new string[6];
	
	private Animator RobotAnimator;
	
	private GameObject inputControlsGameObject;
	private bool allowLeftRightMovement = false;
	public ScreenPosition screenPosition;

	public GUITexture leftArrow;
	public GUITexture rightArrow;
	public GUITexture jumpButton;

	public Texture leftIndicate;
	public Texture rightIndicate;
	public Texture leftNormal;
	public Texture rightNormal;
	public Texture jumpButtonIndicate;
	public Texture jumpButtonNormal;

	public GUIText tutorialTopic;
	
	public GUITexture topicExplanation;
	public GUITexture navigationTutorialArrow;
	public GUITexture jumpingExplanation;
	public GUITexture jumpingTutorialArrow;
	public GUITexture powerBombExplanation_1;
	public GUITexture powerBombExplanation_2;
	public GUITexture powerBombTutorialArrow;
	public GUITexture airSupportExplanation_0;
	public GUITexture airSupportExplanation_1;
	public GUITexture airSupportExplanation_2;
	public GUITexture airSupportTutorialArrow;
	public GUITexture noDamageCountDownExplanation;
	public GUITexture noDamageCountDownTutorialArrow;
	public GUITexture pickUpsTexture;
	public GUITexture holdingDeviceTutorialTexture;
	public GUITexture blackTexture;
	
	public Texture navigationTexture;

	/// <summary>
	/// One-shot jump request: FixedUpdate applies a single impulse and clears it, so setting it
	/// twice before the next physics step still gives one jump.
	/// </summary>
	public bool allowJump = false;

	public GameObject explosiveBarrel;
	public GameObject hazardSpawnPosition;
	public Vector3 hazardVelocity;

	/// <summary>
	/// Gate for the Fire coroutine; only the air support tutorial opens it, between 15 s and 18 s.
	/// </summary>
	private bool allowShots = false;

	public GUIText replayText;   
	public GUIText nextTutorialText;   
	public GUIText exitTutorialText;   
	
	private int tutorialIndex = 0;
	/// <summary>
	/// Guards the menu clicks in Update. tutorialLauncher clears it in Start, so clicks are ignored
	/// until the first tutorial calls endTutorial.
	/// </summary>
	private bool tutorialComplete = true;
	
	// method is called when the object is created....
	void Start () {
		ScreenPlacementExtension.ScreenPlacement (transform, screenPosition, new Vector2 (100, 0));
		RobotAnimator = GetComponent<Animator>();
		
		// Starts the tutorial at tutorialIndex 0 as soon as the scene begins.
		tutorialLauncher ();

		// Fire checks GameManager.shotsAllowed only in its loop condition, so if that is false at
		// this point the coroutine ends and no shots spawn.
		StartCoroutine ("Fire");
	
		replayText.enabled = false;
		nextTutorialText.enabled = false;
		exitTutorialText.enabled = false;
	}
	
	// method is called once every frame
	void Update () {	

		// Only a button release over a GUI text counts, and each text is hit-tested separately
		// against the mouse position.
		if ((Input.GetMouseButtonUp (0)) && (tutorialComplete == true)) {
			if(nextTutorialText.HitTest(Input.mousePosition)){
				nextTutorial ();
			}
			if (replayText.HitTest (Input.mousePosition)) {
				tutorialLauncher();
			}
			if (exitTutorialText.HitTest (Input.mousePosition)) {
				// A StartGame value of 1 is consumed (reset to 0), the main menu sound object is
				// destroyed and the game scene loads. Otherwise the player goes back to MainMenu.
				// Both paths set FirstGame to 1.
				if(PlayerPrefs.GetInt("StartGame") == 1){	
					PlayerPrefs.SetInt("StartGame", 0);
					PlayerPrefs.SetInt("FirstGame", 1);
					Destroy (MainMenuSoundControl.Instance.gameObject);
					Application.LoadLevel ("Scene");
				}else{
					PlayerPrefs.SetInt ("FirstGame", 1);
					Application.LoadLevel ("MainMenu");
				}
			}
		}
	}
	
	// method is called once every fixed framerate
	void FixedUpdate (){
		// Movement is applied per physics step, not per frame: at 50 fixed steps a second, a
		// movementPerFrame of 0.05 gives 2.5 units a second.
		if (allowLeftRightMovement == true) {
			if (moveLeft == true) {
				movePlayerLeft ();
			} else {
				movePlayerRight ();
			}
		}
		
		if (allowJump == true) {
			// The impulse is applied once, because the flag is cleared straight after.
			rigidbody.AddForce (0, jumpForce, 0, ForceMode.Impulse);
			allowJump = false;
		}
	}
	
	// the below function moves the player left
	private void movePlayerLeft (){
		// z is forced to 0 so the player stays on the 2D plane; the same applies to
		// movePlayerRight.
		transform.position = new Vector3 (transform.position.x - movementPerFrame, transform.position.y, 0);
		RobotAnimator.SetInteger ("MovementState", 1); 
	}
	
	// the below function moves the player right
	private void movePlayerRight (){
		transform.position = new Vector3 (transform.position.x + movementPerFrame, transform.position.y, 0);
		RobotAnimator.SetInteger ("MovementState", 2); 
	}
	
	// the below function stops the player from moving left
	private void stopLeftMovement(){
		// Only reverses direction; movement continues to the right because allowLeftRightMovement
		// stays true. The arrow textures swap to match.
		moveLeft = false;
		leftArrow.texture = leftNormal;
		rightArrow.texture = rightIndicate;
	}
	
	// the below function stops the player from moving
	private void stopMovement(){
		// MovementState 4 sets the idle animation after movement stops.
		allowLeftRightMovement = false;
		RobotAnimator.SetInteger ("MovementState", 4); 
		rightArrow.texture = rightNormal;
	}
	
	// the below function shows the tutorial topic
	private void showTutorialTopic(){
		tutorialTopic.enabled = true;
	}
	
	// the below function sets the text of the tutorial topic
	private void setTutorialTopic(string topic){
		tutorialTopic.text = topic;
	}
	
	// the below function hides the tutorial topic
	private void hideTutorialTopic(){
		tutorialTopic.enabled = false;
	}
	
	// the below function indicates that the player can tap on the left and right direction arrows
	private void startNavigationTutorial(){
		allowLeftRightMovement = true;
		moveLeft = true;
		leftArrow.texture = leftIndicate;
	}

	//the below functions show/hide navigation explanation text....
	private void showNavigationTopicExplanationText(){
		topicExplanation.enabled = true;
		navigationTutorialArrow.enabled = true;
	}

	private void hideNavigationTopicExplanationText(){
		topicExplanation.enabled = false;
		navigationTutorialArrow.enabled = false;
	}
	
	// the below functions show/hide jumping explanation text....
	private void showJumpingTopicExplanationText(){
		jumpingExplanation.enabled = true;
		jumpingTutorialArrow.enabled = true;
	}
	
	private void hideJumpingTopicExplanationText(){
		jumpingExplanation.enabled = false;
		jumpingTutorialArrow.enabled = false;
	}
	
	/// <summary>
	/// Timeline in seconds: the topic shows from 0 to 1.5, the explanation from 3 to 5, the player
	/// runs left from 6.5, turns right at 9, and stops at 11.5, when the menu appears.
	/// </summary>
	private void runNavigationTutorial(){
		tutorialComplete = false;
		setTutorialTopic ("Navigation");
		Invoke ("showTutorialTopic", .0f);
		Invoke ("hideTutorialTopic", 1.5f);
		Invoke ("showNavigationTopicExplanationText", 3.0f);
		Invoke ("hideNavigationTopicExplanationText", 5.0f);
		Invoke ("startNavigationTutorial", 6.5f);
		// An int delay works because it is converted to float.
		Invoke ("stopLeftMovement", 9);
		Invoke ("stopMovement", 11.5f);
		Invoke ("endTutorial", 11.5f);
	}
	
	/// <summary>
	/// Timeline: the topic shows from 0 to 1.5 s, the explanation from 2 to 4 s, then at 4.5 s the
	/// player runs left while a barrel is launched; the jump comes at 5.5 s and the player stops at
	/// 6.5 s.
	/// </summary>
	private void runJumpTutorial(){
		tutorialComplete = false;
		setTutorialTopic ("Jumping");
		Invoke ("showTutorialTopic", .0f);
		Invoke ("hideTutorialTopic", 1.5f);
		Invoke ("showJumpingTopicExplanationText", 2.0f);
		Invoke ("hideJumpingTopicExplanationText", 4.0f);
		Invoke ("startLeftMovement", 4.5f);
		
		Invoke ("spawnHazard",  4.5f);
		Invoke ("startJumpingTutorial", 5.5f);
		Invoke ("stopMovement", 6.5f);
		Invoke ("endTutorial", 6.5f);
	}
	
	private void startJumpingTutorial(){
		// Sets the jump request itself, so the robot jumps on the next FixedUpdate with no player
		// input. The jump button is highlighted for 1.5 s.
		allowJump = true;
		jumpButton.texture = jumpButtonIndicate;
		Invoke ("resetJumpButton", 1.5f);
	}

	private void resetJumpButton(){
		jumpButton.texture = jumpButtonNormal;
	}
	
	private void disallowJump(){
		allowJump = false;
	}
	
	private void startLeftMovement(){
		allowLeftRightMovement = true;
		moveLeft = true;
	}
	
	/// <summary>
	/// Spawns a barrel at hazardSpawnPosition using the prefab's own rotation, then gives it
	/// hazardVelocity so it travels toward the player.
	/// </summary>
	private void spawnHazard(){
		GameObject barrelClone;
		barrelClone = Instantiate(explosiveBarrel, hazardSpawnPosition.transform.position, explosiveBarrel.transform.rotation) as GameObject;			
		barrelClone.rigidbody.velocity = hazardVelocity;			
	}
	
	private void showPowerBombExplanationText_1(){
		powerBombExplanation_1.enabled = true;
	}
	
	private void hidePowerBombExplanationText_1(){
		powerBombExplanation_1.enabled = false;
	}
	
	private void showPowerBombExplanationText_2(){
		powerBombExplanation_2.enabled = true;
		powerBombTutorialArrow.enabled = true;
	}
	
	private void hidePowerBombExplanationText_2(){
		powerBombExplanation_2.enabled = false;
		powerBombTutorialArrow.enabled = false;
	}
	
	private void showAirSupportExplanationText_1(){
		airSupportExplanation_1.enabled = true;
		airSupportTutorialArrow.enabled = true;
	}
	
	private void hideAirSupportExplanationText_1(){
		airSupportExplanation_1.enabled = false;
		airSupportTutorialArrow.enabled = false;
	}
	
	private void showAirSupportExplanationText_0(){
		airSupportExplanation_0.enabled = true;
	}
	
	private void hideAirSupportExplanationText_0(){
		airSupportExplanation_0.enabled = false;
	}
	
	private void showAirSupportExplanationText_2(){
		airSupportExplanation_2.enabled = true;
		airSupportTutorialArrow.enabled = true;
	}
	
	private void hideAirSupportExplanationText_2(){
		airSupportExplanation_2.enabled = false;
		airSupportTutorialArrow.enabled = false;
	}

	private void showNoDamageExplanationText(){
		noDamageCountDownExplanation.enabled = true;
		noDamageCountDownTutorialArrow.enabled = true;
	}
	
	private void hideNoDamageExplanationText(){
		noDamageCountDownExplanation.enabled = false;
		noDamageCountDownTutorialArrow.enabled = false;
	}

	/// <summary>
	/// Shows two explanation pages, from 2 to 6 s and from 6.1 to 12 s, then ends at 12 s.
	/// </summary>
	private void powerBombTutorial(){
		tutorialComplete = false;
		setTutorialTopic ("Power Bomb");
		Invoke ("showTutorialTopic", .0f);
		Invoke ("hideTutorialTopic", 1.5f);
		Invoke ("showPowerBombExplanationText_1", 2.0f);
		Invoke ("hidePowerBombExplanationText_1", 6.0f);
		Invoke ("showPowerBombExplanationText_2", 6.1f);
		Invoke ("hidePowerBombExplanationText_2", 12.0f);
		Invoke ("endTutorial", 12.0f);
	}

	/// <summary>
	/// The explanation shows from 2 to 9 s; the menu is launched at 9.1 s directly and again
	/// through endTutorial.
	/// </summary>
	private void noDamageCountdownTutorial(){
		tutorialComplete = false;
		setTutorialTopic ("Score Multiplier");
		Invoke ("showTutorialTopic", .0f);
		Invoke ("hideTutorialTopic", 1.5f);
		Invoke ("showNoDamageExplanationText", 2.0f);
		Invoke ("hideNoDamageExplanationText", 9.0f);
		Invoke ("launchInTutorialMenu", 9.1f);
		Invoke ("endTutorial", 9.1f);
	}

	private void airSupportTutorial(){
		// Repeats the placement call from Start, so this tutorial begins from the same screen
		// position.
		ScreenPlacementExtension.ScreenPlacement (transform, screenPosition, new Vector2 (100, 0));
		tutorialComplete = false;
		setTutorialTopic ("Air Support");
		Invoke ("showTutorialTopic", .0f);
		Invoke ("hideTutorialTopic", 1.5f);
		Invoke ("showAirSupportExplanationText_0", 2.0f);
		Invoke ("hideAirSupportExplanationText_0", 10.0f);
		Invoke ("showAirSupportExplanationText_1", 10.1f);
		Invoke ("hideAirSupportExplanationText_1", 13.0f);
		// Three barrels are launched at 13.1, 14.0 and 14.5 s. Invoke runs them by delay, not by
		// call order.
		Invoke ("spawnHazard", 13.1f);
		Invoke ("spawnHazard", 14.5f);
		Invoke ("spawnHazard", 14.0f);
		// Shots are allowed from 15 to 18 s, so the barrels can be shot and each hit raises the
		// tutorial air support readiness.
		Invoke ("enableShots", 15.0f);
		Invoke ("disableShots", 18.0f);
		Invoke ("showAirSupportExplanationText_2", 18.0f);
		Invoke ("hideAirSupportExplanationText_2", 20.0f);
		Invoke ("endTutorial", 20.0f);
	}
	
	/// <summary>
	/// The only tutorial that leaves the scene: at 10 s the menu appears, but the device-holding
	/// screen also shows, and 3 s later returnToMainMenu loads another scene.
	/// </summary>
	private void pickUpsTutorial(){
		tutorialComplete = false;
		Invoke ("showPickups", 0);
		Invoke ("hidePickups", 10);
		Invoke ("endTutorial", 10);
		Invoke ("showDeviceHoldingTutorial", 10);
	}
	
	private void showPickups(){
		pickUpsTexture.enabled = true;
	}
	
	private void hidePickups(){
		pickUpsTexture.enabled = false;
	}
	
	private void showDeviceHoldingTutorial(){
		holdingDeviceTutorialTexture.enabled = true;
		blackTexture.enabled = true;
		Invoke ("returnToMainMenu", 3);
	}
	
	private void returnToMainMenu(){
		holdingDeviceTutorialTexture.enabled = false;
		
		// Same scene choice as the exit text in Update: StartGame 1 leads into the game scene, and
		// anything else leads to MainMenu.
		if(PlayerPrefs.GetInt("StartGame") == 1){	
			PlayerPrefs.SetInt("StartGame", 0);
			PlayerPrefs.SetInt("FirstGame", 1);
			Destroy (MainMenuSoundControl.Instance.gameObject);
			Application.LoadLevel ("Scene");
		}else{
			PlayerPrefs.SetInt ("FirstGame", 1);
			Application.LoadLevel ("MainMenu");
		}
	}
	
	private void endTutorial(){
		tutorialComplete = true;
		Invoke ("launchInTutorialMenu", 0);
	}
	
	private void launchInTutorialMenu(){
		replayText.enabled = true;
		// The next text appears only before the last entry; with six entries, indices 0 to 4 show
		// it and index 5 hides it.
		if (tutorialIndex < tutorialContainer.Length -1) {
			nextTutorialText.enabled = true;
		} else {
			nextTutorialText.enabled = false;
		}
		exitTutorialText.enabled = true;
	}

	private void enableShots(){
		allowShots = true;
	}
	
	private void disableShots(){
		allowShots = false;
	}
	
	/// <summary>
	/// Hides the menu texts and clears tutorialComplete before starting, so clicks during a running
	/// tutorial do nothing. Replay reuses the same index.
	/// </summary>
	private void tutorialLauncher(){
		
		replayText.enabled = false;
		exitTutorialText.enabled = false;
		nextTutorialText.enabled = false;
		tutorialComplete = false;
		
		Invoke (tutorialContainer [tutorialIndex], 0);
	}
	
	private void nextTutorial(){
		// The index stops at the last entry, so choosing next there replays the final tutorial.
		if (tutorialIndex < tutorialContainer.Length-1) {
			tutorialIndex += 1; 
		}
		tutorialLauncher ();
	}
	
	//fires shots at the shot interval while shots are allowed
	IEnumerator Fire () {
		// Polls every GameManager.shotPeriod seconds and fires only when shotInterval has passed.
		// For example, with a period of 0.1 and an interval of 0.5, one shot is spawned about
		// every 0.5 s.
		while(GameManager.shotsAllowed == true){
			if (Time.time > nextFire && allowShots == true) {			
				nextFire = Time.time + shotInterval;
				Rigidbody shotClone = Instantiate (shot, shotSpawnPoint.position, shotSpawnPoint.rotation) as Rigidbody;
			}
			yield return new WaitForSeconds (GameManager.shotPeriod);
		}
	}
}
