/*
 * Runs a three-missile air strike that charges up as barrels are shot and pays out a score when it
 * ends. The static airStrikeReadiness is raised by BarrelExplode. Once it reaches 100, the HUD
 * swaps to the ready texture and a ready sound object is spawned once. Pressing C or touching the
 * ready texture starts callAirStrike, which uses Invoke to chain the left, center and right
 * launches and then calculateAirSupportScore. Scoring reads and clears the static hit counters,
 * animates the score text and re-arms the strike. The player stays invincible from the first
 * launch until scoring.
 */
using UnityEngine;

public class AirSupportSystem : MonoBehaviour {
	public GameObject airSupportMissile;
	
	private bool callAirSupport = false;
	/// <summary>
	/// Holds the last payout so the score text animation can keep showing it while the text rises.
	/// </summary>
	public int airSupportScore = 0;

	
	/// <summary>
	/// Static so barrels can add to it directly; BarrelExplode raises it once per barrel caught by
	/// a strike explosion.
	/// </summary>
	public static int airStrikeHitBarrelCount = 0;
	public static int airStrikeSuperHazardCount = 0;
	

	/// <summary>
	/// Charge runs from 0 to 100. Each shot barrel adds 0.5 in BarrelExplode, which also caps it at
	/// 100, so a full charge takes 200 hits.
	/// </summary>
	public static float airStrikeReadiness;
	public GUIText airStrikeScoreText;
	public GUITexture airStrikeReadyTexture;
	public GUITexture airStrikeNotReadyTexture;
	public GUIText airStrikeReadinessText;
	
	public GUITexture powerBombTexture;
	public GUIText powerBombCountText;

	private GameObject gameManagerObject;
	private Vector3 airStrikeScoreTextPosition;
	private float y = 0.5f;

	public GameObject airSupportReadySoundObject;
	private bool soundObjectCreated = false;
	
	// Use this for initialization
	void Start () {
		airStrikeScoreTextPosition = airStrikeScoreText.transform.position;
		airStrikeScoreText.enabled = false;
		airStrikeReadyTexture.enabled = false;
		airStrikeNotReadyTexture.enabled = true;
		airStrikeReadinessText.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Shows the raw float, so half steps appear as values such as 37.5%.
		airStrikeReadinessText.text = airStrikeReadiness+"%";
		if(airStrikeReadiness >= 100.0f){
			airStrikeReadyTexture.enabled = true;
			airStrikeNotReadyTexture.enabled = false;
			airStrikeReadinessText.enabled = false;

			
			// Readiness stays at 100 across many frames, so this flag spawns the ready sound only
			// once per charge.
			if(!soundObjectCreated){
				Instantiate(airSupportReadySoundObject);
				soundObjectCreated = true;
			}

			
			
		}else{
			
			airStrikeReadyTexture.enabled = false;
			airStrikeNotReadyTexture.enabled = true;
			airStrikeReadinessText.enabled = true;
			
		}

		// The callAirSupport flag blocks a second strike until the strike is scored, since GetKey
		// fires on every held frame.
		if(!callAirSupport && Input.GetKey( KeyCode.C) && airStrikeReadiness >= 100.0f)
		{	
			callAirSupport = true;
			callAirStrike();
			powerBombTexture.enabled = false;
			powerBombCountText.enabled = false;
			
		}

		callAirSupportTouch();
		
		
		
	}

	void callAirStrike(){
		
		
		
		// Launches fall 0, 2.5 and 5 seconds after the call, and scoring follows 4 seconds after
		// the right launch, 9 seconds after the call.
		Invoke ("launchLeftMissile", 0.0f);
		Invoke ("launchCenterMissile", 2.5f);
		Invoke ("launchRightMissile", 5.0f);
		
	}		
	void deployMissile(){
		
		Instantiate (airSupportMissile, transform.position, transform.rotation);
	}
	
	void launchLeftMissile(){
		
		// The field is cached here because calculateAirSupportScore reads it later to score and to
		// end invincibility.
		gameManagerObject = GameObject.Find("GameManagerObject");
		gameManagerObject.GetComponent<GameManager>().enableInvincibility();
		audio.Play();
		// This same transform is moved to each launch point before deployMissile spawns a missile
		// at its position.
		transform.ScreenPlacement(ScreenPosition.UpperLeft, new Vector2(50,0));
		deployMissile();
		
	}

	void launchCenterMissile(){
		
		
		transform.ScreenPlacement(ScreenPosition.UpperMiddle, new Vector2(50,0));
		deployMissile();
	}
	
	void launchRightMissile(){
		
		
		transform.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(50,0));
		deployMissile();
		Invoke ("calculateAirSupportScore", 4.0f);
	}
	
	
	void calculateAirSupportScore(){
		
		// Example: 3 barrels and 1 super hazard give 3^2.5 + 1^4 = 15.59 + 1 = 16.59, which
		// truncates to 16; double score makes it 32.
		airSupportScore = (int)(Mathf.Pow(airStrikeHitBarrelCount, 2.5f) +
		    				    Mathf.Pow(airStrikeSuperHazardCount, 4.0f));
		

		
		// Double score takes precedence, and triple applies only when double is off.
		if(gameManagerObject.GetComponent<GameManager>().isDoubleScoreActivated()){
			airSupportScore = airSupportScore * 2;
		}else if(gameManagerObject.GetComponent<GameManager>().isTripleScoreActivated()){
			airSupportScore = airSupportScore * 3;
		}
		
		
		
		gameManagerObject.GetComponent<GameManager>().updateScore(airSupportScore);
		
		
		// Clears the counters so the next strike starts from zero hits.
		airStrikeHitBarrelCount = 0;
		airStrikeSuperHazardCount = 0;
		
		airStrikeScoreText.enabled = true;
		
		// The text rises 0.005 every 0.05 s for 1 second, about 20 steps, climbing from 0.5 to
		// roughly 0.6 of screen height.
		InvokeRepeating("animateAirStrikeScoreText", 0.0f, 0.05f);
		
		Invoke("stopAirStrikeTextAnimation", 1.0f);
		
		
		gameManagerObject.GetComponent<GameManager>().disableInvincibility();
		
		// Resets the charge and re-arms the ready sound and the strike for the next charge.
		airStrikeReadiness = 0.0f;
		soundObjectCreated = false;
		callAirSupport = false;

		powerBombTexture.enabled = true;
		powerBombCountText.enabled = true;
	}
	
	void animateAirStrikeScoreText(){
		y = y + 0.005f;
		airStrikeScoreText.color = Color.green;
		airStrikeScoreText.text = "+" + airSupportScore;
		airStrikeScoreText.transform.position = new Vector3(airStrikeScoreText.transform.position.x, y, airStrikeScoreText.transform.position.z);
	}
	
	void stopAirStrikeTextAnimation(){
		y = 0.5f;
		airStrikeScoreText.enabled = false;
		CancelInvoke("animateAirStrikeScoreText");
		
		
		
	}
	/// <summary>
	/// This is the touch counterpart of the C key. A touch that begins on the ready texture
	/// triggers the strike under the same flag and readiness checks.
	/// </summary>
	public void callAirSupportTouch(){
						if(Input.touches.Length > 0)
						{
							
								for( int loop1 = 0; loop1< Input.touches.Length; loop1++){
									if( Input.touches[loop1].phase == TouchPhase.Began ){
										gameManagerObject = GameObject.Find("GameManagerObject");
										if(!callAirSupport && airStrikeReadyTexture.HitTest(Input.touches[loop1].position) && airStrikeReadiness >= 100.0f){
											callAirSupport = true;
											callAirStrike();
											powerBombTexture.enabled = false;
											powerBombCountText.enabled = false;
		   								
										}
									}
									
								}
							}
		
		
	}
	

}
