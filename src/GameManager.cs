/*
 * Runs one play session. Start copies the inspector fire periods into the static shotPeriod and
 * missilePeriod, then schedules repeating timers for hazard spawning, survival seconds and the
 * no-damage counters. Each frame Update shows or hides the banner, refreshes the HUD texts and
 * handles pause input. It also turns the player's no-damage seconds into a double or triple score
 * multiplier, with thresholds that grow with survival time. manageGameDifficulty shortens
 * hazardRate and reschedules the spawner, and each spawn tick also rolls for rarer super and hyper
 * hazards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour {

	/*
	 * ################## ADSGameObject ################## 
	 */
	private GameObject adsObject;
	/// <summary>
	/// Stays false until the first Update finds the object named AdsObject and requests its banner,
	/// so that lookup runs once per session.
	/// </summary>
	private bool adsObjectFound;

	/*
	 * ################## Quit to Menu Game Object ################## 
	 */
	public GUIText quitToMainMenu;

	/*
	 * ################## Shot Variables ################## 
	 */

	public static float shotPeriod = 1.0f; // spawn-requests for shots to be made
	/// <summary>
	/// Static, so other scripts read the live value; Start and shotConfigure overwrite both periods
	/// from sPeriod and mPeriod, and the boost methods lower them.
	/// </summary>
	public static float missilePeriod = 1.0f; // spawn-requests for missiles to be made
	public float sPeriod;
	public float mPeriod;

	/*
	 * Flags selecting the shot type that shotConfigure applies.
	 */
	public bool sShot;
	public bool dShot;
	public bool tShot;
	/*
	 * Flags that allow shots and missiles to be fired.
	 */
	public bool sAllowed;
	public bool mAllowed;

	public static bool shotsAllowed = true;

	/*
	 * Player shot type flags
	 */
	public bool singleShotEnabled = true;
	/// <summary>
	/// upgradeShot and shotConfigure each leave exactly one of these three true; in shotConfigure
	/// the checks run single, double, triple, so if several selector flags are set, tShot wins.
	/// </summary>
	public bool doubleShotEnabled = false;
	public bool tripleShotEnabled = false;

	/*
	 * Air strike and missile flags
	 */

	public bool missileAllowed = false;
	/// <summary>
	/// Set by activateSatellite; static, so it keeps its value across scene loads.
	/// </summary>
	public static bool satelliteEnabled = false;


	/*
	 * Fire rate boiundaries for weapon selection
	 */
	public float shotPeriodLimit;
	/// <summary>
	/// A boost is applied only while the period is still above its limit, so the result can land
	/// below it by up to one boost: limit 0.2, period 0.25 and boost 0.1 give 0.15.
	/// </summary>
	public float missilePeriodLimit;


	/*
	 * ################## Shield Configurations ################## 
	 */

	public enum ShieldType {LowShield, MidShield, HighShield};
	public enum ShotUpgrade {SingleShot, DoubleShot, TripleShot};
	/// <summary>
	/// Static so the static depleteShieldHealth can change them; as statics they keep their values
	/// across scene loads.
	/// </summary>
	public static bool shieldEnabled = false;
	public static int shieldHealth;

	/* These vars below are set with the preprocessor.
	 * Their values are not changed during game play
	 */
	public int lowShieldCapacity;
	public int midShieldCapacity;
	/// <summary>
	/// Read by activateShield and setShieldHealth to fill shieldHealth for the chosen ShieldType.
	/// </summary>
	public int highshieldCapacity;

	/*
	 * ################## Hazard Configurations ################## 
	 */
	private bool spawnLeft;
	/// <summary>
	/// Seconds between hazardSpawner calls. manageGameDifficulty lowers it and updateGameDifficulty
	/// reschedules the spawner, since InvokeRepeating keeps the interval it was started with. Super
	/// hazards only roll once it drops below 1.
	/// </summary>
	public float hazardRate = 2.0f;
	public float superHazardRate = 2.0f;

	/// <summary>
	/// Starting health, copied into playerHealth in Start.
	/// </summary>
	public int pHealth = 100;

	/*
	 * PLAYER HEALTH RELATED VARS
	 */
	public int playerHealth;
	public int maxPlayerHealth;
	/// <summary>
	/// Added by replenishHealth, with the result capped at maxPlayerHealth.
	/// </summary>
	public int healthPackageReplenishValaue;



	/*
	 * PLAYER SCORE RELATED VARS
	 */
	public int survivalTime;
	/// <summary>
	/// survivalTime counts total seconds and picks the score and hazard bands; survivalTimeSecs
	/// wraps at 60 and only feeds the mm:ss clock.
	/// </summary>
	public int survivalTimeSecs;

	/// <summary>
	/// Holds the score; playerDeath saves it as LastScore.
	/// </summary>
	public int barrelsDestroyed;

	/*
	 * OPTIONS SHOWN DURING A PAUSE MENU 
	 */
	public GUITexture musicControl;
	public GUITexture soundEffectsControl;


	/*
	 * #### these should be set with the pre-processor #### 
	 */
	public Vector3 hazardSpawnPosition;
	public GameObject explosiveBarrel;
	public GameObject superExplosive;
	public Vector3 hazardAngularVelocity;
	public Vector3 hazardVelocity;
	public float hazardXSpawnLocation_Left;
	public float hazardXSpawnLocation_Right;
	public float hazardYSpawnLocation_LowerVal;
	public float hazardYSpawnLocation_UpperVal;
	public float hazardMaxXVelocity;
	public float hazardMinXVelocity;
	public float hazardMaxYVelocity;
	public float hazardMinYVelocity;
	/// <summary>
	/// Pause after each burst in the spawnHazards coroutine.
	/// </summary>
	public float hazardFrequency;
	/* END OF ############ these should be set with the pre-processor ############ */


	public GameObject hyperHazardLeft;
	public GameObject hyperHazardRight;
	/// <summary>
	/// Instantiated 2.5 s before a hyper hazard so the player gets a warning.
	/// </summary>
	public GameObject hyperHazardWarning;

	/*
	 * #### these should be set with the pre-processor #### 
	 */
	public Vector3 superHazardSpawnPosition;
	public Vector3 superHazardAngularVelocity;
	public Vector3 superHazardVelocity;
	public float superHazardXSpawnLocation_Left;
	public float superHazardXSpawnLocation_Right;
	public float superHazardYSpawnLocation_LowerVal;
	public float superHazardYSpawnLocation_UpperVal;
	public float superHazardMaxXVelocity;
	public float superHazardMinXVelocity;
	public float superHazardMaxYVelocity;
	public float superHazardMinYVelocity;
	public float superHazardFrequency;
	/* END OF ############ these should be set with the pre-processor ############ */

	/*
	 * ATTRIBUTES RELATED TO POWER BOMB. 
	 */
	public int powerBombCount = 3;
	public GUIText powerBombCountText;



	/*
	 * ################## ItemDrop Configurations ################## 
	 */
	public float boostFireRatePackageValue;
	public float boostMissileRatePackageValue;

	/*
	 * ################## Other Vars ##################
	 */
	private float initialShotPeriod;

	/*
	 * PLAYER NO DAMAGE TIMING RELATED VARS
	 * - DOUBLE SCORE OR TRIPLE SCORE
	 */	 		
	private GameObject missileLauncherGameObject;

	/// <summary>
	/// While true, depletePlayerLifeForce ignores hits entirely, so the no-damage streak keeps
	/// running.
	/// </summary>
	public bool invincibilityEnabled;
	private GameObject soundControlGameObject;

	public bool doubleScoreActivated;
	public bool tripleScoreActivated; 	

	/// <summary>
	/// Re-chosen every frame from the band pairs below, according to survivalTime.
	/// </summary>
	private int doubleScoreTime;
	private int tripleScoreTime;

	// VARS FOR NO DAMAGE TIME CONDITIONS
	public int doubleScoreTime_60;
	/// <summary>
	/// No-damage thresholds in seconds for each survival band: the _60 pair applies up to 60 s
	/// survived, _180 from 61 to 180, _300 from 181 to 300, and _until beyond.
	/// </summary>
	public int tripleScoreTime_60;

	public int doubleScoreTime_180;
	public int tripleScoreTime_180;

	public int doubleScoreTime_300;
	public int tripleScoreTime_300;

	public int doubleScoreTime_until;
	public int tripleScoreTime_until;

	/// <summary>
	/// Reset to 30 on each activation and lowered once a second by scoreMultiplyCountDown; the HUD
	/// shows it in place of the no-damage countdown.
	/// </summary>
	public int scoreMultiplyCountDownTimer = 30;

	public GUIText scoreMultiplyCountDownTimerText; // Displays how long till score multiplier disables
	public GameObject doubleScoreActivatedText; // Double score indicator text to be instantiated in game
	public GameObject tripleScoreActivatedText; // Triple score indicator text to be instantiated in game

	public GUIText scoreDisplay; // Player overall score
	public GUIText healthDisplay; // Player health
	public GUIText shieldDisplay; // Player shield health
	public GUIText survivalTimeDisplay; // Player Survival game
	public GUIText quitText; // Touchable Quit button
	public GUIText retryText; // Touchable Retry button
	public GUIText resumeText; // Touchable Resume button
	public GUIText quitToMainMenuText; // GUI text display
	public GUITexture touchPauseTexture; // Touchable pause button

	/// <summary>
	/// Flipped only when a slow-motion transition finishes, not when it starts, so input during a
	/// transition can start another ramp.
	/// </summary>
	public bool gamePaused = false;

	/// <summary>
	/// Set by depletePlayerLifeForce; while it is true the no-damage counters do not advance.
	/// Update clears it at the end of the frame and resets the streak.
	/// </summary>
	public bool playerHit = false; // Player hit toggle variable
	public GUIText noDamageTimeDisplay; //GUIText displaying the noDamageTime as an countdown
	/// <summary>
	/// Counts hundredths from 0 to 99 and then wraps.
	/// </summary>
	private int noDamageTimeMilliSeconds;
	private int noDamageTimeSeconds;
	/// <summary>
	/// Counts down from tripleScoreTime for the HUD; it keeps decrementing, so it can go below
	/// zero.
	/// </summary>
	private int noDamageCountDown;

	private bool pausePressed = false;

	/// <summary>
	/// Makes the first Update seed noDamageCountDown from the current tripleScoreTime; later
	/// reseeds come from hits and multiplier activation.
	/// </summary>
	private bool countDownUpdated;
	private bool passedDoubleScoreTime;
	private bool passedTripleScoreTime;
	/// <summary>
	/// Clock parts for the survival display, kept by survivalTimeMinsSecs.
	/// </summary>
	private int mins, secs;

	// Use this for initialization
	void Start () {

		// playerHealth starts from pHealth, not from maxPlayerHealth.
		playerHealth = pHealth;

		// First spawn comes after 2 s, then one every hazardRate seconds, using the value at this
		// moment.
		InvokeRepeating("hazardSpawner", 2, hazardRate);
		initialShotPeriod = shotPeriod;

		// Overwriting the statics here discards any fire-rate boosts from a previous session.
		missilePeriod = mPeriod;
		shotPeriod = sPeriod;
		InvokeRepeating("countSurvivalTime", 2, 1.0f); // COUNTS EVERY SECONDS FOR SURVIVAL TIME
		// A 0.01 s interval makes this counter tick in hundredths of a second.
		InvokeRepeating("countNoDamageTimeMilliSecs", 2, 0.01f); // Starts the No damage timer
		InvokeRepeating("countNoDamageTimeSecs", 2, 1.0f); // Starts the No damage timer
		soundControlGameObject = GameObject.Find("SoundControl");
		// Hidden until a score multiplier activates.
		scoreMultiplyCountDownTimerText.enabled = false;
	}

	/// <summary>
	/// When the app is sent to the background mid-game, this starts the same gradual pause as
	/// Escape. Nothing runs on return, so the game stays paused until the player resumes from the
	/// menu.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		if(paused)
		{
			if(!gamePaused)
			{
				InvokeRepeating("slowMotionPause",  0f, 0.01f);
			}
		}


	}

	/// <summary>
	/// Losing focus while unpaused starts the same slow-motion pause.
	/// </summary>
	private void OnApplicationFocus(bool focused)
	{
		if(!focused)
		{
			if(!gamePaused)
			{
				InvokeRepeating("slowMotionPause",  0f, 0.01f);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Looked up on the first frame rather than in Start; this expects an object named
		// AdsObject in the scene.
		if(!adsObjectFound)
		{
			adsObject = GameObject.Find("AdsObject");
			adsObject.GetComponent<BannerADScript>().RequestBanner();
			adsObjectFound = true;
		}

		// Fires every frame the button is held over the quit-to-menu text.
		if(Input.GetMouseButton(0))
		{
			if(quitToMainMenu.HitTest(Input.mousePosition))
			{
				adsObject.GetComponent<BannerADScript>().destroyBanner();
			}
		}

		// Banner is visible only while paused.
		if(gamePaused == true)
		{
			adsObject.GetComponent<BannerADScript>().unHideBanner();
		}else
		{
			adsObject.GetComponent<BannerADScript>().hideBanner();
		}

		updateScore();
		updateNoDamageTimeDisplay();
		updateScoreMultiplyCountDownTimer();
		updateHealth();
		updateShieldHealth();
		updatePowerBombCount();
		pauseGame ();

		if(FB.IsLoggedIn)
			Debug.Log("Still Logged In!!!!");

		// Bands: up to 60 s survived, 61 to 180, 181 to 300, and over 300.
		if(survivalTime <= 60)
		{
			doubleScoreTime = doubleScoreTime_60;
			tripleScoreTime = tripleScoreTime_60;
		}else if(survivalTime > 60 && survivalTime <= 180)
		{
			doubleScoreTime = doubleScoreTime_180;
			tripleScoreTime = tripleScoreTime_180;
		}else if(survivalTime > 180 && survivalTime <= 300)
		{
			doubleScoreTime = doubleScoreTime_300;
			tripleScoreTime = tripleScoreTime_300;
		}else if(survivalTime > 300)
		{
			doubleScoreTime = doubleScoreTime_until;
			tripleScoreTime = tripleScoreTime_until;
		}



		if(countDownUpdated == false)
		{
			noDamageCountDown = tripleScoreTime;
			countDownUpdated = true;
		} 

		// Both checks run in order, so the triple check overrides the double one. With thresholds
		// 20 and 40, 25 s sets passedDoubleScoreTime and 45 s sets passedTripleScoreTime.
		if(noDamageTimeSeconds >= doubleScoreTime)
		{
			passedDoubleScoreTime = true;
			passedTripleScoreTime = false;

		}
		if(noDamageTimeSeconds >= tripleScoreTime)
		{
			passedDoubleScoreTime = false;
			passedTripleScoreTime = true;
		}

		// Between the two thresholds, double score is granted only on a frame where a hit is
		// pending. The hit reset below runs after this, so activation still sees the count from
		// before the hit.
		if(noDamageTimeSeconds >= doubleScoreTime && noDamageTimeSeconds < tripleScoreTime)
		{
			noDamageTimeDisplay.color = Color.yellow;
			if(playerHit == true && passedDoubleScoreTime == true)
			{
				activateDoubleScore();
				Invoke("disableScoreMultiply", 30);
				Debug.Log("DoubleScore Activated");
			}

		}else if(noDamageTimeSeconds >= tripleScoreTime)
		{
			// Triple score activates as soon as the threshold is reached; activateTripleScore
			// zeroes noDamageTimeSeconds, so this branch runs once per streak.
			noDamageTimeDisplay.color = Color.green;
			activateTripleScore();
			// This 30 s delay clears the multiplier flags on its own; scoreMultiplyCountDown only
			// restores the display and the no-damage timers.
			Invoke("disableScoreMultiply", 30);

		}else
		{
			noDamageTimeDisplay.color = Color.white;

		}

		// Runs last, after the multiplier checks above have seen the hit.
		if(playerHit == true)
		{
			noDamageTimeMilliSeconds = 0;
			noDamageTimeSeconds = 0;
			noDamageCountDown = tripleScoreTime;
			playerHit = false;
		}

	}

	/// <summary>
	/// Each burst spawns barrels half a second apart while count &lt;= hazardRate; with hazardRate
	/// 2.0 that is 3 barrels, followed by a wait of hazardFrequency.
	/// </summary>
	IEnumerator spawnHazards() {
		while(true) {
			int count = 0;
			while(count <= hazardRate) {
				if(Random.value > .5) {
					hazardSpawnPosition.x = hazardXSpawnLocation_Left;
					spawnLeft = true;
				}
				else {
					hazardSpawnPosition.x = hazardXSpawnLocation_Right;
					spawnLeft = false;
				}
				hazardSpawnPosition.y = Random.Range(hazardYSpawnLocation_LowerVal, hazardYSpawnLocation_UpperVal);
				hazardSpawnPosition.z = 0f;
				hazardVelocity = new Vector3(Random.Range(hazardMinXVelocity, hazardMaxXVelocity), Random.Range(hazardMinYVelocity, hazardMaxYVelocity), 0f);
				GameObject hazard = Instantiate(explosiveBarrel, hazardSpawnPosition, explosiveBarrel.transform.rotation) as GameObject;

				if(spawnLeft == true) {
					hazard.rigidbody.angularVelocity = hazardAngularVelocity;
					hazard.rigidbody.velocity = hazardVelocity;
				} else {
					// Right-side barrels get a mirrored x velocity and no angular velocity.
					hazard.rigidbody.velocity = new Vector3(-hazardVelocity.x, hazardVelocity.y ,  hazardVelocity.z);
				}
				yield return new WaitForSeconds(0.5f);
				count++;
			}

			yield return new WaitForSeconds(hazardFrequency);
		}
		
}

	/// <summary>
	/// Spawns one barrel at the left or right edge with a random height and velocity, then rolls
	/// for rarer hazards. It shares hazardSpawnPosition and spawnLeft with the other spawners,
	/// which overwrite them on every call.
	/// </summary>
	private void hazardSpawner() {
		if(Random.value > .5) {
			hazardSpawnPosition.x = hazardXSpawnLocation_Left;
			spawnLeft = true;
		}
		else {
			hazardSpawnPosition.x = hazardXSpawnLocation_Right;
			spawnLeft = false;
		}
		hazardSpawnPosition.y = Random.Range(hazardYSpawnLocation_LowerVal, hazardYSpawnLocation_UpperVal);
		hazardSpawnPosition.z = 0f;
		hazardVelocity = new Vector3(Random.Range(hazardMinXVelocity, hazardMaxXVelocity), Random.Range(hazardMinYVelocity, hazardMaxYVelocity), 0f);
		GameObject hazard = Instantiate(explosiveBarrel, hazardSpawnPosition, explosiveBarrel.transform.rotation) as GameObject;
	
		if(spawnLeft == true) {
			hazard.rigidbody.angularVelocity = hazardAngularVelocity;
			hazard.rigidbody.velocity = hazardVelocity;
		} else {
			hazard.rigidbody.velocity = new Vector3(-hazardVelocity.x, hazardVelocity.y ,  hazardVelocity.z);
		}

		/* ADDING SOME MORE DIFFICULTY */
		if(hazardRate < 1)
		{
			// Random.Range with ints excludes the upper bound, so each spawn has a 1 in 25 chance
			// before 480 s and 1 in 19 from 480 s on.
			if(survivalTime >= 0 && survivalTime < 480)
			{
				int heavyProbability = Random.Range(0, 25);
				if(heavyProbability == 1)
				{
					superHazardSpawner();
				}
			}else if(survivalTime >= 480)
			{
				int heavyProbability = Random.Range(0, 19);

				if(heavyProbability == 1)
				{
					superHazardSpawner();

				}
			}
	
		}


		/* A VERY SPECIAL HAZARD THAT SPAWNS FREQUENTLY AFTER A CERTAIN SURVIVAL TIME */
		if(survivalTime >= 300 && survivalTime < 600)
		{
			// Independent of hazardRate: a 1 in 35 chance per spawn from 300 to 599 s, and 1 in 28
			// from 600 s.
			int hyperHazardProbabity = Random.Range(0, 35);
			if(hyperHazardProbabity == 1)
			{
				hyperHazardSpawner();
			}
		}else if(survivalTime >= 600)
		{
			int hyperHazardProbabity = Random.Range(0, 28);

			if(hyperHazardProbabity == 1)
			{
				hyperHazardSpawner();
			}
		}


	}

	/// <summary>
	/// Same as the barrel spawn, but uses the super-hazard prefab, position and velocity ranges.
	/// </summary>
	private void superHazardSpawner() {
		if(Random.value > .5) {
			superHazardSpawnPosition.x = superHazardXSpawnLocation_Left;
			spawnLeft = true;
		}
		else {
			superHazardSpawnPosition.x = superHazardXSpawnLocation_Right;
			spawnLeft = false;
		}
		superHazardSpawnPosition.y = Random.Range(superHazardYSpawnLocation_LowerVal, superHazardYSpawnLocation_UpperVal);
		superHazardSpawnPosition.z = 0f;
		superHazardVelocity = new Vector3(Random.Range(superHazardMinXVelocity, superHazardMaxXVelocity), Random.Range(superHazardMinYVelocity, superHazardMaxYVelocity), 0f);
		GameObject hazard = Instantiate(superExplosive, superHazardSpawnPosition, superExplosive.transform.rotation) as GameObject;

		if(spawnLeft == true) {
			hazard.rigidbody.angularVelocity = superHazardAngularVelocity;
			hazard.rigidbody.velocity = superHazardVelocity;
		} else {
			hazard.rigidbody.velocity = new Vector3(-superHazardVelocity.x, superHazardVelocity.y ,  superHazardVelocity.z);
		}

	}

	/// <summary>
	/// Shows the warning first; the hazard appears 2.5 s later on a side chosen at random.
	/// </summary>
	private void hyperHazardSpawner() {
		Instantiate(hyperHazardWarning);
		if(Random.value > .5) 
			Invoke("spawnLeftHyperHazard", 2.5f);
		else 
			Invoke("spawnRightHyperHazard", 2.5f);
	}

	private void spawnLeftHyperHazard() {
		Instantiate(hyperHazardLeft);
	}

	private void spawnRightHyperHazard() {
		Instantiate(hyperHazardRight);
	}

	/// <summary>
	/// Reapplies the inspector weapon settings to the live flags and static periods. shotsAllowed
	/// is only ever set true here; a false sAllowed leaves it unchanged.
	/// </summary>
	private void shotConfigure() { // Allow player to change shooting rate
		shotPeriod = sPeriod;
		if (sAllowed == true) {
			shotsAllowed = true; //THIS ALLOWS THE SHOT TO BE SHOT
		}

		if (sShot == true) {
			singleShotEnabled = true;
			doubleShotEnabled = false; //Go back to a single shot at start.
			tripleShotEnabled = false;
		}

		if (dShot == true) {
			singleShotEnabled = false; // Assume the shot is enhanced and disable other shots
			doubleShotEnabled = true;
			tripleShotEnabled = false;
		}

		if (tShot == true) {
			singleShotEnabled = false; // Assume the shot is enhanced and disable other shots
			doubleShotEnabled = false;
			tripleShotEnabled = true;
		}

		// Both missile settings come straight from the inspector, undoing any missile boosts.
		missileAllowed = mAllowed;
		missilePeriod = mPeriod;


	} 

	/// <summary>
	/// SingleShot matches no branch, so it leaves the current flags unchanged.
	/// </summary>
	public void upgradeShot(ShotUpgrade shotUpgrade) { // Player upgrades weapon

		if(shotUpgrade == ShotUpgrade.DoubleShot) {
			singleShotEnabled = false;
			doubleShotEnabled = true;
			tripleShotEnabled = false;
		} else if(shotUpgrade == ShotUpgrade.TripleShot) {
			singleShotEnabled = false;
			doubleShotEnabled = false;
			tripleShotEnabled = true;
		}
	}

	/// <summary>
	/// Each call takes a smaller step as the rate falls: 2.0 goes to 1.8, 1.2 to 1.1, 0.8 to 0.75,
	/// and below 0.5 the step is 0.0001 or less. Below 0.01 no step applies, but the spawner is
	/// still rescheduled.
	/// </summary>
	public void manageGameDifficulty() {
		/*
		 * MANAGE DIFFICULTY BY CONTROLLING FIRE RATE AND HEALTH
		 */

		if(hazardRate > 0) {
			if(hazardRate >= 1.5) {
				hazardRate = hazardRate - 0.2f;
			}else if(hazardRate < 1.5 && hazardRate >= 1) {
				hazardRate = hazardRate - 0.1f;
			} else if(hazardRate < 1 && hazardRate >= 0.5) {
				hazardRate = hazardRate - 0.05f; 
			} else if(hazardRate < 0.50 && hazardRate >= 0.1) {
				hazardRate = hazardRate - 0.0001f; 
			} else if(hazardRate < 0.1f && hazardRate >= 0.05f) {
				hazardRate = hazardRate - 0.00005f;
			} else if(hazardRate < 0.05f && hazardRate >= 0.01f) {
				hazardRate = hazardRate - 0.00001f;
			}

			updateGameDifficulty();
		}
	}

	/// <summary>
	/// Restarting with a delay of 0 means each call also spawns right away instead of waiting a
	/// full interval.
	/// </summary>
	public void updateGameDifficulty() {

		CancelInvoke("hazardSpawner");
		InvokeRepeating("hazardSpawner", 0, hazardRate);
	}

	public void setShotPeriod(float newShotPeriod) {
		shotPeriod = newShotPeriod;
	}

	public Boolean isShotAllowed() {
		return shotsAllowed;
	}

	/// <summary>
	/// Needs an object named PlayerShield in the scene; its animation is given the same type.
	/// </summary>
	public void activateShield(ShieldType shieldType) {
		shieldEnabled = true;
		if(shieldType == ShieldType.LowShield) {
			shieldHealth = lowShieldCapacity;
		}else if(shieldType == ShieldType.MidShield) {
			shieldHealth = midShieldCapacity;
		}else if(shieldType == ShieldType.HighShield) {
			shieldHealth = highshieldCapacity;
		}	
		GameObject shieldGameObject = GameObject.Find("PlayerShield");
		shieldGameObject.GetComponent<ShieldAnimation>().setShieldType(shieldType);
	}

	/// <summary>
	/// Only clears the flag; shieldHealth keeps its value.
	/// </summary>
	public void deactivateShield() {
		shieldEnabled = false;
	}

	/// <summary>
	/// Any accepted hit, shielded or not, sets playerHit and ends the no-damage streak. While the
	/// shield is up it takes all the damage, and any excess is dropped: shield 10 and damage 25
	/// leave playerHealth unchanged.
	/// </summary>
	public void depletePlayerLifeForce(int damage) { // player is either hit by a hazard or shot by a hostile missle
		if(invincibilityEnabled == false) {
			playerHit = true;
			if(shieldEnabled == true) {
				depleteShieldHealth(damage);
			} else {
				playerHealth = playerHealth - damage;
				if(playerHealth <= 0) { 
					playerHealth = 0; // player is dead - game over!
					playerDeath();
				}
			}
		}
	}

	/// <summary>
	/// shieldHealth may go negative; the shield turns off at zero or below.
	/// </summary>
	public static void depleteShieldHealth(int shieldDamage) {
		shieldHealth = shieldHealth - shieldDamage;
		if(shieldHealth <= 0) {
			shieldEnabled = false;
		}
	}

	/// <summary>
	/// Saves LastScore and LastSurvivalTime for the game-over scene and resets the static
	/// airStrikeReadiness before loading it.
	/// </summary>
	public void playerDeath() {
		PlayerPrefs.SetInt("LastScore", barrelsDestroyed);
		PlayerPrefs.SetInt("LastSurvivalTime", survivalTime);
		adsObject.GetComponent<BannerADScript>().destroyBanner();
		AirSupportSystem.airStrikeReadiness = 0f;
		Application.LoadLevel("GameOverScene");
		
	}

	/// <summary>
	/// Clamped, so a pickup at full health has no effect.
	/// </summary>
	public void replenishHealth() {
		playerHealth = playerHealth + healthPackageReplenishValaue;
		if(playerHealth > maxPlayerHealth) {
			playerHealth = maxPlayerHealth;
		}
	}

	/// <summary>
	/// Same capacity choice as activateShield, but it does not turn the shield on or touch the
	/// animation.
	/// </summary>
	public void setShieldHealth(ShieldType shieldType) {
		if(shieldType == ShieldType.LowShield) {
			shieldHealth = lowShieldCapacity;
		}else if(shieldType == ShieldType.MidShield) {
			shieldHealth = midShieldCapacity;
		}else if(shieldType == ShieldType.HighShield) {
			shieldHealth = highshieldCapacity;
		}
	}

	/// <summary>
	/// Lowers the static shotPeriod, so the change reaches any reader of that static.
	/// </summary>
	public void increaseShotFireRate() {
		if(shotPeriod > shotPeriodLimit) {
			shotPeriod -= boostFireRatePackageValue;
		}
	}

	/// <summary>
	/// Each call looks the launcher up again, since it may not exist yet.
	/// </summary>
	public void increaseMissileFireRate() {
		if(missilePeriod > missilePeriodLimit) {
			missilePeriod -= boostMissileRatePackageValue;
			missileLauncherGameObject = GameObject.Find("MissileLauncher");
			Debug.Log("" + missilePeriod);
			// The launcher has to be told to re-read missilePeriod after it changes. Before the
			// satellite there is none, and its launcher reads the period when it starts.
			if(missileLauncherGameObject != null)
				missileLauncherGameObject.GetComponent<MissileLauncher>().updateMissilePeriod();
		}
	}

	/// <summary>
	/// Needs an object named SatelliteGameObject in the scene.
	/// </summary>
	public void activateSatellite() {
		satelliteEnabled = true;
		missileAllowed = true;
		GameObject satellite = GameObject.Find("SatelliteGameObject");
		satellite.GetComponent<SatelliteActivation>().createSatellite();
	}

	public int getNumOfBarrelsDestroyed() {
		return barrelsDestroyed;
	}

	/// <summary>
	/// The multipliers never both hold after activation; a kill adds 1, 2 or 3.
	/// </summary>
	public void countBarrelsDestroyed() {
		if(doubleScoreActivated == false && tripleScoreActivated == false)
		{
			barrelsDestroyed++;

		}else if(doubleScoreActivated == true)
			barrelsDestroyed += 2;
		else if(tripleScoreActivated == true)
			barrelsDestroyed += 3;
	}
	public void updateScore(int score) {
		barrelsDestroyed += score;
	}

	public void addScore(int score) {
		barrelsDestroyed += score;
	}
	
	/// <summary>
	/// Display only; this overload writes barrelsDestroyed into the HUD.
	/// </summary>
	public void updateScore() {
		scoreDisplay.text = "Score: " + barrelsDestroyed;
	}

	public void updateHealth() {
		healthDisplay.text = "" + playerHealth;
	}

	/// <summary>
	/// Both the text component and its renderer are toggled to hide the value fully.
	/// </summary>
	public void updateShieldHealth() {
		if(shieldEnabled == false) {
			shieldDisplay.enabled = false;
			shieldDisplay.renderer.enabled = false;
		}else {
			shieldDisplay.enabled = true;
			shieldDisplay.renderer.enabled = true;
			shieldDisplay.text = "" + shieldHealth;
		}

	}

	/// <summary>
	/// Called every second starting 2 s after Start; seconds are zero-padded, so 65 s shows as
	/// 1:05.
	/// </summary>
	public void countSurvivalTime() {
		survivalTime++;
		survivalTimeSecs++;

		survivalTimeMinsSecs();

		if(secs < 10)
		{
			survivalTimeDisplay.text = mins + ":" + "0" + secs;
		}else
		{
			survivalTimeDisplay.text = mins + ":" + secs;
		}
	}

	/// <summary>
	/// survivalTimeSecs rises by one per call, so checking for exactly 60 is enough to roll a
	/// minute.
	/// </summary>
	public void survivalTimeMinsSecs()
	{
		if(survivalTimeSecs == 60)
		{
			survivalTimeSecs = 0; //RESET
			mins++;
		}
		secs = survivalTimeSecs;
	}

	public Boolean isDoubleShotEnabled() {
		return doubleShotEnabled;
	}

	public Boolean isTripleShotEnabled() {
		return tripleShotEnabled;
	}

	public Boolean isSingleShotEnabled() {
		return singleShotEnabled;
	}


	/// <summary>
	/// Escape and the pause texture toggle between the pause and unpause ramps, and the resume text
	/// can only unpause. gamePaused changes only when a ramp completes.
	/// </summary>
	public void pauseGame() {
		if(Input.GetKeyUp(KeyCode.Escape) && gamePaused == false) 
		{
			soundControlGameObject.GetComponent<PauseMenuSoundControls>().pauseMusic();
			InvokeRepeating("slowMotionPause",  0f, 0.01f);


		}else if(Input.GetKeyUp(KeyCode.Escape) && gamePaused == true)
		{
			soundControlGameObject.GetComponent<PauseMenuSoundControls>().resumeMusic();
			InvokeRepeating("slowMotionUnPause",  0f, 0.01f);

		}
		

		if(Input.GetMouseButtonUp(0))
		{
			if(resumeText.HitTest(Input.mousePosition) && gamePaused == true)
			{
				soundControlGameObject.GetComponent<PauseMenuSoundControls>().resumeMusic();
				InvokeRepeating("slowMotionUnPause",  0f, 0.01f);
			}

			if(touchPauseTexture.HitTest(Input.mousePosition))
			{	
				if(gamePaused == false) 
				{  
					soundControlGameObject.GetComponent<PauseMenuSoundControls>().pauseMusic();
					InvokeRepeating("slowMotionPause",  0f, 0.01f);


				}else if(gamePaused == true)
				{
					soundControlGameObject.GetComponent<PauseMenuSoundControls>().resumeMusic();
					InvokeRepeating("slowMotionUnPause",  0f, 0.01f);

				}	
			}

			// Reload clears airStrikeReadiness and the banner just as playerDeath does.
			if(retryText.HitTest(Input.mousePosition))
			{	
				adsObject.GetComponent<BannerADScript>().destroyBanner();
				AirSupportSystem.airStrikeReadiness = 0f;
				Application.LoadLevel("Scene");

			}	

		}

	} // end of pauseGame

	/// <summary>
	/// Each call lowers timeScale by 0.01. Once it is at or below 0.02 it snaps to 0, shows the
	/// pause menu and cancels itself, which takes about 98 calls from 1.0.
	/// </summary>
	public void slowMotionPause()
	{

		if(Mathf.Abs(Time.timeScale) > 0.01f)
			Time.timeScale -= 0.01f;

		if(Mathf.Abs(Time.timeScale) <= 0.02f)
		{
			Time.timeScale = 0f;
			gamePaused = true;
			quitText.enabled = true;
			retryText.enabled = true;
			resumeText.enabled = true;
			quitToMainMenuText.enabled = true;
			musicControl.enabled = true;
			soundEffectsControl.enabled = true;

			CancelInvoke("slowMotionPause");
		}

	}//end of slow motion transition

	/// <summary>
	/// The mirror of slowMotionPause: it raises timeScale by 0.01 per call, snaps to 1, hides the
	/// menu and cancels itself.
	/// </summary>
	public void slowMotionUnPause()
	{
	
		if(Mathf.Abs(Time.timeScale) < 1.0f)
		{
			Time.timeScale += 0.01f;
		}
		
		if(Mathf.Abs(Time.timeScale) >= 1f)
		{
			Time.timeScale = 1f;
			gamePaused = false;
			quitText.enabled = false;			
			retryText.enabled = false;
			resumeText.enabled = false;
			quitToMainMenuText.enabled = false;
			musicControl.enabled = false;
			soundEffectsControl.enabled = false;
			
			CancelInvoke("slowMotionUnPause");
		}
		
	}//end of slow motion transition

	public void unPause() {
		Time.timeScale = 1;
	}

	public void pause() {
		Time.timeScale = 0;
	}

	public void enableInvincibility() {
		invincibilityEnabled = true;
	}

	public void disableInvincibility() {
		invincibilityEnabled = false;
	}

	public void updatePowerBombCount() {
		powerBombCountText.text = "x" + powerBombCount;
	}

	/// <summary>
	/// Never goes below zero; a call with no bombs left does nothing.
	/// </summary>
	public void usePowerBomb() {
		if(powerBombCount > 0) {
			powerBombCount = powerBombCount - 1;
		}
	}

	public void pickUpPowerBomb() {
		powerBombCount = powerBombCount + 1;
	}

	public Boolean isDoubleScoreActivated() {
		return doubleScoreActivated;
	}

	public Boolean isTripleScoreActivated() {
		return tripleScoreActivated;
	}

	/// <summary>
	/// Frozen while a hit is pending, and stopped entirely while a multiplier is active.
	/// </summary>
	public void countNoDamageTimeMilliSecs()
	{
		if(playerHit == false)
		{
			noDamageTimeMilliSeconds++;

			if(noDamageTimeMilliSeconds >= 100)
				noDamageTimeMilliSeconds = 0;


		}

	
	}

	/// <summary>
	/// Advances the streak and the HUD countdown together, one step per second.
	/// </summary>
	public void countNoDamageTimeSecs()
	{
		if(playerHit == false)
		{
			
			noDamageTimeSeconds++;
			noDamageCountDown--;
			
		}
	}

	public void updateNoDamageTimeDisplay()
	{
		noDamageTimeDisplay.text = "" + noDamageCountDown;

	}

	/// <summary>
	/// Resets the streak and stops both no-damage timers, then shows a 30-step countdown.
	/// scoreMultiplyCountDown restarts the timers when that countdown ends.
	/// </summary>
	public void activateDoubleScore()
	{

		Instantiate(doubleScoreActivatedText);
		doubleScoreActivated = true;
		tripleScoreActivated = false;

		noDamageTimeMilliSeconds = 0;
		noDamageTimeSeconds = 0;
		noDamageCountDown = tripleScoreTime;

		CancelInvoke("countNoDamageTimeMilliSecs");
		CancelInvoke("countNoDamageTimeSecs");

		scoreMultiplyCountDownTimer = 30;
		noDamageTimeDisplay.enabled = false;
		scoreMultiplyCountDownTimerText.enabled = true;
		InvokeRepeating("scoreMultiplyCountDown", 0.0f, 1f);


	}

	/// <summary>
	/// Same steps as activateDoubleScore, but sets the triple flag.
	/// </summary>
	public void activateTripleScore()
	{
		Instantiate(tripleScoreActivatedText);
		doubleScoreActivated = false;
		tripleScoreActivated = true;

		noDamageTimeMilliSeconds = 0;
		noDamageTimeSeconds = 0;
		noDamageCountDown = tripleScoreTime;

		CancelInvoke("countNoDamageTimeMilliSecs");
		CancelInvoke("countNoDamageTimeSecs");

		scoreMultiplyCountDownTimer = 30;
		noDamageTimeDisplay.enabled = false;
		scoreMultiplyCountDownTimerText.enabled = true;
		InvokeRepeating("scoreMultiplyCountDown", 0.0f, 1f);

	}

	/// <summary>
	/// Called 30 s after activation through Invoke.
	/// </summary>
	public void disableScoreMultiply()
	{
		doubleScoreActivated = false;
		tripleScoreActivated = false;

	}

	private void updateScoreMultiplyCountDownTimer()
	{
		scoreMultiplyCountDownTimerText.text = "" + scoreMultiplyCountDownTimer; 
	}

	/// <summary>
	/// The first tick runs immediately, so the timer shows 29 at once. The restore happens when it
	/// drops below 0, 31 ticks in all.
	/// </summary>
	public void scoreMultiplyCountDown()
	{
		scoreMultiplyCountDownTimer--;

		if(scoreMultiplyCountDownTimer < 0)
		{

			noDamageTimeDisplay.enabled = true;
			scoreMultiplyCountDownTimerText.enabled = false;
			InvokeRepeating("countNoDamageTimeMilliSecs", 0f, 0.01f);
			InvokeRepeating("countNoDamageTimeSecs", 0f, 1.0f);
			CancelInvoke("scoreMultiplyCountDown");
		}

	}
	

}
