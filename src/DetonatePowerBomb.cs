/*
 * Sets off a power bomb from the Space key or a touch on the bomb icon, then destroys and scores
 * every hazard tagged Explosive. A trigger uses one bomb through GameManager, makes the player
 * invincible, spawns a health package and the bomb effect, and queues a timed Invoke sequence.
 * Hazards are frozen and marked at 1.5 s. At 2 s they are detonated and scored, invincibility ends
 * and the bomb is ready again; the score text rises from 2 s to 3 s. freezeHazards fills the
 * shared target list that the later steps reuse.
 */
using UnityEngine;

public class DetonatePowerBomb : MonoBehaviour {
	
	public GameObject powerBomb;
	public GUIText powerBombScoreText;
	public GUITexture powerBombGUITexture;
	private GameObject gameManagerObject;
	private GameObject powerBombScoreTextObject;
	/// <summary>
	/// Cleared for 2 seconds after a trigger so a second bomb cannot start while the sequence is
	/// running.
	/// </summary>
	private bool powerBombReady = true;
	private float y = 0.5f;
	
	
	
	private Vector3 powerBombScoreTextPosition;
	
	/// <summary>
	/// Snapshot of the Explosive objects taken at freeze time, so hazards spawned afterward are not
	/// affected.
	/// </summary>
	private GameObject[] powerBombTargets;
	
	public GameObject lowShieldItem;
	public GameObject powerBombItem;

	public GameObject healthPackageItem;
	public GameObject powerBombItemSpawnGameObject;
	public GameObject satelliteItem; //Restored power item
	private Color textColor;
	private float r;
	private float g;
	private float b;
	// Use this for initialization
	void Start () {
		
		powerBombScoreTextPosition = powerBombScoreText.transform.position;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		detonatePowerBombKeyboard();
		detonatePowerBombTouch();
		
	}
	
	
	public void detonatePowerBombKeyboard(){
		
		gameManagerObject = GameObject.Find("GameManagerObject");
		
	    // Requires Space pressed this frame, the game not paused, no sequence running and at least
	    // one bomb left.
	    if(Input.GetKeyDown (KeyCode.Space) && !gameManagerObject.GetComponent<GameManager>().gamePaused && powerBombReady == true && gameManagerObject.GetComponent<GameManager>().powerBombCount > 0){
			gameManagerObject.GetComponent<GameManager>().usePowerBomb();
			gameManagerObject.GetComponent<GameManager>().enableInvincibility();
				
			
			
			spawnItem(healthPackageItem, powerBombItemSpawnGameObject.transform.position, powerBombItemSpawnGameObject.transform.rotation);

	       	   
				Instantiate (powerBomb, transform.position, transform.rotation);
			 
				Invoke ("freezeHazards", 1.5f);
				Invoke ("markHazards", 1.5f);
	     		Invoke ("detonateHazards", 2.0f);
			
			Invoke ("calculatePowerBombScore", 2.0f);
				InvokeRepeating("animatePowerBombScoreText", 2.0f, 0.05f);
			
			Invoke("disableInvincibility", 2.0f);
			
			Invoke ("stopPowerBombTextAnimation", 3.0f);
			
			powerBombReady = false;
			Invoke ("readyPowerBomb", 2.0f);
			audio.Play();
		}
		
	}
	
	
	
	
	
	/// <summary>
	/// Runs the same sequence as the keyboard path when a touch begins on powerBombGUITexture.
	/// </summary>
	public void detonatePowerBombTouch()
	{
		if(Input.touches.Length > 0)
		{
			
			for( int loop1 = 0; loop1< Input.touches.Length; loop1++){
				if( Input.touches[loop1].phase == TouchPhase.Began ){
					gameManagerObject = GameObject.Find("GameManagerObject");
					if(powerBombGUITexture.HitTest(Input.touches[loop1].position) && powerBombReady == true && gameManagerObject.GetComponent<GameManager>().powerBombCount > 0 && !gameManagerObject.GetComponent<GameManager>().gamePaused){
				
						gameManagerObject.GetComponent<GameManager>().usePowerBomb();
						gameManagerObject.GetComponent<GameManager>().enableInvincibility();
						
						spawnItem(healthPackageItem, powerBombItemSpawnGameObject.transform.position, powerBombItemSpawnGameObject.transform.rotation);
					
						
						   
						Instantiate (powerBomb, transform.position, transform.rotation);
						
						Invoke ("freezeHazards", 1.5f);
						Invoke ("markHazards", 1.5f);
			     		Invoke ("detonateHazards", 2.0f);
					
						Invoke ("calculatePowerBombScore", 2.0f);
						InvokeRepeating("animatePowerBombScoreText", 2.0f, 0.05f);
					
						Invoke("disableInvincibility", 2.0f);
					
						Invoke ("stopPowerBombTextAnimation", 3.0f);
					
						powerBombReady = false;
						Invoke ("readyPowerBomb", 2.0f);
						audio.Play();
					}
				}
				
			}
		}
	}
	
	
	void readyPowerBomb(){
		
		powerBombReady = true;
		
	}
	
	void stopPowerBombTextAnimation(){
		
		y = 0.5f;
		CancelInvoke("animatePowerBombScoreText");
	
		
		
	}
	
	public void disableInvincibility(){
		
		gameManagerObject.GetComponent<GameManager>().disableInvincibility();
		
		
	}
	
	public void freezeHazards(){
		// Expects every object tagged Explosive to have a PowerBombHazardFreeze component.
		powerBombTargets = GameObject.FindGameObjectsWithTag("Explosive");
		foreach(GameObject t in powerBombTargets){
			
			t.GetComponent<PowerBombHazardFreeze>().freezeHazard();
		}
		
		
	}
	
	public void markHazards(){
		// Uses the array filled by freezeHazards and expects a PowerBombHazardMarker in each
		// target's children.
		foreach(GameObject t in powerBombTargets){
			
			t.GetComponentInChildren<PowerBombHazardMarker>().markHazard();

			
		}	
		
	}
	
	public void detonateHazards(){
		
		
		if(powerBombTargets != null){
			foreach(GameObject t in powerBombTargets){
				t.GetComponent<BarrelExplode>().explode();
				t.GetComponent<BarrelExplode>().destroy();
				
			}
		}
	}
	
	public void calculatePowerBombScore(){
		
		
		// The score is the target count to the power 2.5, truncated: 8 targets give 181 and 10
		// give 316. Double or triple score then multiplies it.
		int scoreValue = (int)Mathf.Pow(powerBombTargets.Length, 2.5f);
		
		if(gameManagerObject.GetComponent<GameManager>().isDoubleScoreActivated()){
			scoreValue = scoreValue * 2;
		}else if(gameManagerObject.GetComponent<GameManager>().isTripleScoreActivated()){
			scoreValue = scoreValue * 3;
		}
		
		powerBombScoreText.enabled = true;
		powerBombScoreText.text = "+"+scoreValue;
		
		
		gameManagerObject.GetComponent<GameManager>().updateScore(scoreValue);
		
		// From 150 up to 264 the score spawns a low shield item, and above 265 a power bomb item.
		// Above 300, with missiles not allowed, a satellite item is added as well.
		if(scoreValue >= 150 && scoreValue < 265){
			spawnItem(lowShieldItem, powerBombItemSpawnGameObject.transform.position, powerBombItemSpawnGameObject.transform.rotation);
		}else if(scoreValue > 265){
			spawnItem(powerBombItem, powerBombItemSpawnGameObject.transform.position, powerBombItemSpawnGameObject.transform.rotation);
		}
		
		
		if(scoreValue > 300 && gameManagerObject.GetComponent<GameManager>().missileAllowed == false){
			spawnItem(satelliteItem, powerBombItemSpawnGameObject.transform.position, powerBombItemSpawnGameObject.transform.rotation);
		}
		
		
		
		// Hides the text 1.25 s after scoring, which is 3.25 s into the sequence and after the
		// rise stops at 3 s.
		Invoke ("disablePowerBombScoreText",1.25f);
		
		
		
	}
	
	/// <summary>
	/// Raises the text 0.005 each 0.05 s tick; over one second it climbs about 0.1 from 0.5.
	/// </summary>
	void animatePowerBombScoreText(){
		y = y + 0.005f;
		powerBombScoreText.color = Color.yellow;  
		powerBombScoreText.transform.position = new Vector3(powerBombScoreText.transform.position.x , y, powerBombScoreText.transform.position.z);
		
	}
	
	void disablePowerBombScoreText(){
		
		powerBombScoreText.enabled = false;
		
	}
	void spawnItem(GameObject item, Vector3 itemPosition, Quaternion itemRotation){
		
		
		// Null item slots are skipped, so an unassigned prefab spawns nothing.
		if(item != null){
			GameObject itemClone = Instantiate(item) as GameObject;
			
			itemClone.transform.position = itemPosition;
			
			
		}
		
		
	}
	
	
}
