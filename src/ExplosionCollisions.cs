/*
 * Takes explosionDamage from the player's life force through GameManager whenever this object's
 * particles hit something tagged Player.
 */
using UnityEngine;

public class ExplosionCollisions : MonoBehaviour {
	public GameObject explosion;
	public int explosionDamage;
	private GameObject explosionGameObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnParticleCollision(GameObject other) {
			if( other.gameObject.tag == "Player" ) {
			
				GameObject gameManagerObject = GameObject.Find("GameManagerObject");
						
				
				// Damage is applied on each collision callback, not once per explosion.
				gameManagerObject.GetComponent<GameManager>().depletePlayerLifeForce(explosionDamage);
			
			
			
			
		}
	}
	
}
