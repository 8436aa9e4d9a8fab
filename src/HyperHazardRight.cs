/*
 * Moves a hazard along -x at 50 units per second while the game is not paused, and detonates it on
 * contact. Hitting the Player stops its smoke trail, spawns the detonation effect, takes
 * detonationDamage from the player's life force and destroys the hazard. Hitting another
 * HyperHazard does the same without the damage.
 */
using UnityEngine;

public class HyperHazardRight : MonoBehaviour {

	public GameObject hyperHazardDetonation;
	public int detonationDamage = 50;
	public GameObject smokeTrail;
	public GameObject hyperHazardImage;
	private bool objectFound;
	private GameObject gameManagerObject;
	
	void Start () {
		
	}
	
	void FixedUpdate () {
		// The manager is looked up on the first physics step only, then the cached reference is
		// reused.
		if (!objectFound) {
			gameManagerObject = GameObject.Find ("GameManagerObject");
			objectFound = true;
		}
		
		if (!gameManagerObject.GetComponent<GameManager>().gamePaused){
			rigidbody.velocity = new Vector3(-50,0,0);
		}
	}
	
	
	void OnCollisionEnter(Collision other) {
		
		if (other.transform.tag == "Player") {
			smokeTrail.particleEmitter.emit = false;
			Instantiate(hyperHazardDetonation, transform.position, transform.rotation);
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			gameManagerObject.GetComponent<GameManager>().depletePlayerLifeForce(detonationDamage);
			Destroy (gameObject);
		}
		
		if (other.transform.tag == "HyperHazard") {
			smokeTrail.particleEmitter.emit = false;
			Instantiate(hyperHazardDetonation, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}
