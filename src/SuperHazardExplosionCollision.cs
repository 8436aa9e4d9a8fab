/*
 * Each particle collision reported against an object tagged Player takes explosionDamage from the
 * player's life through the GameManager.
 */
using UnityEngine;

public class SuperHazardExplosionCollision : MonoBehaviour {
	public int explosionDamage;
	void Start () {
	}

	void Update () {
	}
	private void OnParticleCollision(GameObject other){
		if(other.gameObject.tag == "Player"){
			
		    GameObject gameManager = GameObject.Find ("GameManagerObject");
		
		    gameManager.GetComponent<GameManager>().depletePlayerLifeForce(explosionDamage);
		}

	}
}
