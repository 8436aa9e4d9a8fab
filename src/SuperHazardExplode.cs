/*
 * A hazard that ends in an explosion in one of four ways. It explodes on a 3 second timer after
 * Start, or on touching the Player, which also costs detonationDamage life. It also explodes when
 * a Shot enters its trigger, which awards score, air-strike readiness and an item spawn. An
 * air-support particle hit freezes it and explodes it one second later.
 */
using UnityEngine;

public class SuperHazardExplode : MonoBehaviour {
	public GameObject explosion;
	public int detonationDamage;
	private float floorHitCount;
	public float detonationTime;
	private bool superHazardHit;
	
	void Start () {
		Invoke ("detonate", 3.0f);
	}
	private void detonate(){
		Instantiate (explosion, transform.position, transform.rotation);
		Destroy (gameObject);
	}
	private void OnCollisionEnter(Collision other){
		if(other.transform.tag == "Player"){
			Instantiate (explosion, transform.position, transform.rotation);
			GameObject gameManager = GameObject.Find ("GameManagerObject");
			gameManager.GetComponent<GameManager>().depletePlayerLifeForce(detonationDamage);
			Destroy (gameObject);
		}
	}
	private void OnTriggerEnter(Collider other){
		if(other.transform.tag == "Shot"){
		
			// Readiness grows by 1.5 for each shot hazard and is clamped at 100, so 99.5 becomes
			// 100.
			AirSupportSystem.airStrikeReadiness += 1.5f;
			if(AirSupportSystem.airStrikeReadiness > 100f){
				AirSupportSystem.airStrikeReadiness = 100f;
			}
			
		
		
			GameObject gameManager = GameObject.Find ("GameManagerObject");
		
			gameObject.GetComponent<ItemSpawn>().spawnItem(other.transform.position, Quaternion.identity);
		
			// Double score is checked first, so if both multipliers report active the hazard pays
			// 10, not 15; with neither active it pays 5.
			if(gameManager.GetComponent<GameManager>().isDoubleScoreActivated()){
				gameManager.GetComponent<GameManager>().addScore (10);
			}else if(gameManager.GetComponent<GameManager>().isTripleScoreActivated()){
				gameManager.GetComponent<GameManager>().addScore (15);
			}else{
				gameManager.GetComponent<GameManager>().addScore (5);
			}
			Instantiate(explosion, transform.position, transform.rotation);
		
			Destroy (gameObject);
			Destroy (other.gameObject);
		}
	}
	private void OnParticleCollision(GameObject other){
		if(other.gameObject.tag == "AirSupportExplosion"){
			// superHazardHit makes repeated particle hits count this hazard toward
			// airStrikeSuperHazardCount only once.
			if(!superHazardHit){
				AirSupportSystem.airStrikeSuperHazardCount++;
				superHazardHit = true;
			}
			freezeHazard ();
			Invoke ("airStrikeHitExplode", 1f);
		}
	}
	private void freezeHazard(){
		rigidbody.velocity = new Vector3 (0.0f, 0.0f, 0.0f);
		rigidbody.useGravity = false;
		rigidbody.angularVelocity = new Vector3 (0.0f, 0.0f, 0.0f);
		rigidbody.mass = 1000000.0f;
		transform.collider.enabled = false;
	}
	private void airStrikeHitExplode(){
		Destroy (gameObject);
		Instantiate (explosion, transform.position, transform.rotation);
	}
	void Update () {
		
	}
}
