/*
 * Handles each way a barrel hazard ends: hit by a player shot, bouncing on the floor, touching the
 * player, or caught by an air-strike explosion. Shot hits feed the static AirSupportSystem charge,
 * spawn an item, report to GameManager, and every twelfth shot barrel raises the game difficulty.
 */
using UnityEngine;

public class BarrelExplode : MonoBehaviour {
	/// <summary>
	/// Shared by all barrels, this counts shot barrels toward the next difficulty step.
	/// </summary>
	public static int shotBarrelCount = 0;
	public GameObject explosion;
	public GameObject detonation; //3D explosion visualation for the player
	public GameObject shotImpactExplosion; //3D explosion visualation for shot impact
	public GameObject airStrikeHitExplosion;
	public int detonationDamage;
	public Material airStrikeHitMarkerMaterial;
	private float floorHitCount = 0.0f;
	private bool barrelHit = false;

	// Use this for initialization
	void Start () {
	
	}

	
	public void explode()
	{
	
		Instantiate (explosion, transform.position, transform.rotation);
			Destroy (gameObject);
	
	}

	public void destroy()
	{
		
		Destroy (gameObject);
		
	}

	void OnCollisionEnter(Collision other) {
		
		
		if(other.transform.tag == "Explosive" || other.transform.tag == "Floor"){
			
				if(other.transform.tag == "Floor"){
					// The fifth floor collision destroys the barrel and spawns its detonation.
					floorHitCount++;
					if(floorHitCount >= 5.0f){
						Destroy (gameObject);	
					    Instantiate (detonation, transform.position, transform.rotation); 
					}
					
				}
				
		}
		
		// Touching the player detonates the barrel and takes detonationDamage from the player's
		// life force.
		if(other.transform.tag == "Player"){
			Destroy (gameObject);
			Instantiate(detonation, transform.position, transform.rotation); 
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			gameManagerObject.GetComponent<GameManager>().depletePlayerLifeForce(detonationDamage);

		}

		
		
	}
	
	
	void OnTriggerEnter(Collider other){
		
		if(other.transform.tag == "Shot"){
			
			// Adds 0.5 to the air strike charge and clamps it at 100.
			AirSupportSystem.airStrikeReadiness = AirSupportSystem.airStrikeReadiness + 0.5f;
			if(AirSupportSystem.airStrikeReadiness > 100.0f){
			
				AirSupportSystem.airStrikeReadiness = 100.0f;
				Debug.Log("AirStrike Ready");
			}
			
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
		
			gameObject.GetComponent<ItemSpawn>().spawnItem(other.transform.position, Quaternion.identity);
			gameManagerObject.GetComponent<GameManager>().countBarrelsDestroyed();
			Instantiate (shotImpactExplosion, transform.position, transform.rotation);
			Destroy (gameObject);
			Destroy(other.gameObject);
			
			// The counter climbs from 0 to 11 over eleven hits. The twelfth hit sees 11 > 10,
			// resets it to 0 and calls manageGameDifficulty.
			if(shotBarrelCount > 10){
				shotBarrelCount = 0;
				gameManagerObject.GetComponent<GameManager>().manageGameDifficulty();
			}else{
				shotBarrelCount = shotBarrelCount + 1;
			}
		}
	}

	void OnParticleCollision(GameObject other) {

		
			if( other.gameObject.tag == "AirSupportExplosion" ) {
			
						// Particles can strike many times, so barrelHit makes each barrel count
						// only once toward the strike score.
						if(!barrelHit){
							AirSupportSystem.airStrikeHitBarrelCount++;
							barrelHit = true;
				
						}
			
						freezeHazard();


			
						Invoke("airStrikeHitExplode", 1.0f);
			
						
			}
	}
	
	/// <summary>
	/// Stops all motion, turns off gravity, sets a huge mass and disables the collider, so the
	/// barrel hangs in place until its delayed explosion.
	/// </summary>
	void freezeHazard(){
		rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
		rigidbody.useGravity = false;
		rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, 0.0f);
		rigidbody.mass = 1000000.0f;
		transform.collider.enabled = false;
	}
	void airStrikeHitExplode(){
		
		Destroy (gameObject);
		Instantiate (airStrikeHitExplosion, transform.position, transform.rotation);
		
	}
	// Update is called once per frame
	void Update () {
	
	}
	
}
