/*
 * Spawns pickups on a clock. An invoked counter adds one to elapsedTime each second, starting
 * after 2 s; every 60 counts it flags a power bomb, which Update spawns once. Update also checks
 * exact counts of 60, 180 and 240, and picks an upgrade from the shot and missile state that
 * GameManager reports.
 */
using UnityEngine;

public class TimedItemSpawn : MonoBehaviour {

	public GameObject doubleShotUpgrade;
	public GameObject tripleShotUpgrade;
	public GameObject satelliteUpgrade;

	public GameObject powerBombItem;
	public GameObject timedUpgradeSpawner;
	public GameObject timedPowerBombSpawner;

	/// <summary>
	/// Because elapsedTime holds each value for about a second, many frames see it; these flags
	/// keep each upgrade to a single spawn.
	/// </summary>
	private bool firstSpawn = false;
	private bool secondSpawn = false;
	private bool thirdSpawn = false;
	private bool spawnPowerBomb = false;

	private GameObject gameManagerObject;
	private bool objectFound = false;
	private int elapsedTime = 0;

	void Start(){
		// The first tick comes at 2 s and gives 1, so a count of 60 is reached about 61 s after
		// Start.
		InvokeRepeating ("timeCount", 2 , 1);
	}
	void Update () {

		if (!objectFound) {
			gameManagerObject = GameObject.Find("GameManagerObject");
		}

		// The flag is cleared once the bomb is spawned, so each 60-count mark gives one bomb.
		if(spawnPowerBomb){
			Instantiate(powerBombItem, timedPowerBombSpawner.transform.position, timedPowerBombSpawner.transform.rotation);
			spawnPowerBomb =false;
		}
		//if 1 miniute has gone by and DoubleShot hasnt been activated spawn it....
		if(elapsedTime == 60){
			if(gameManagerObject.GetComponent<GameManager>().isSingleShotEnabled() && !firstSpawn){
				Debug.Log ("Spawn a doubleShot");
				Instantiate(doubleShotUpgrade, timedUpgradeSpawner.transform.position, timedUpgradeSpawner.transform.rotation);
				firstSpawn = true;
			}
		}else if(elapsedTime == 180){
			// At 180, a player with double shot gets triple shot. A player with neither double nor
			// triple shot gets double shot. A player who already has triple shot gets nothing.
			if(gameManagerObject.GetComponent<GameManager>().isDoubleShotEnabled()){
				Debug.Log ("Spawn a tripleShot");
				if(!secondSpawn){
					Instantiate(tripleShotUpgrade, timedUpgradeSpawner.transform.position, timedUpgradeSpawner.transform.rotation);
					secondSpawn = true;
				}
			}else if(!gameManagerObject.GetComponent<GameManager>().isTripleShotEnabled()){
				//if double shot hasn't been activated
				if(!secondSpawn){
					Instantiate(doubleShotUpgrade, timedUpgradeSpawner.transform.position, timedUpgradeSpawner.transform.rotation);
					secondSpawn = true;
				}
			}
		}else if(elapsedTime == 240){ 
			// At 240, a satellite is spawned only while GameManager does not allow missiles.
			if(!gameManagerObject.GetComponent<GameManager>().missileAllowed && !thirdSpawn){
				Debug.Log("Spawn a satellite");
				Instantiate(satelliteUpgrade, timedUpgradeSpawner.transform.position, timedUpgradeSpawner.transform.rotation);
				thirdSpawn = true;
			}
		}
	}
	void timeCount(){
		elapsedTime = elapsedTime + 1;
		// This is true at 60, 120, 180 and so on.
		if (elapsedTime % 60 == 0) {
			spawnPowerBomb = true;
		}
	}
}
