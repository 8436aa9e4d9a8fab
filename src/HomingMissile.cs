/*
 * Steers a rigidbody missile toward the nearest object tagged Explosive, chosen once when it
 * spawns. Each physics step it moves along its forward axis at missileVelocity and turns toward
 * the target by at most turn degrees. It destroys itself once the target or its rigidbody is gone.
 */
using UnityEngine;

public class HomingMissile : MonoBehaviour {

	public float missileVelocity = 0;
	public Rigidbody homingMissile;
	public float fuseDelay;
	private Transform target;
	public float turn = 20.0f;
	public GameObject missileMod;
	public ParticleSystem smokePrefab;
	public Transform missileClip;



	void Start () {
		homingMissile = this.transform.rigidbody;
		homingMissile.renderer.enabled = false;
		fire ();

	}
	void fire() {

		float distance = Mathf.Infinity;

		// Squared distances keep the same order as real distances, so the nearest object wins
		// without a square root. With no tagged objects, target stays null and the missile is
		// destroyed on its first physics step.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag ("Explosive")) {
						Vector3 diff = (go.transform.position - transform.position);
						float curDistance = diff.sqrMagnitude;
			if (curDistance < distance) {
				distance = curDistance;
				target = go.transform;
			}
		}




	}
	
	
	void FixedUpdate () {

		if (target == null || homingMissile == null) {
						Destroy (gameObject);
						return;
				}


		homingMissile.renderer.enabled = true;
		homingMissile.velocity = transform.forward * missileVelocity;

		Quaternion targetRotation = Quaternion.LookRotation (target.position - transform.position);
		
		
		homingMissile.MoveRotation (Quaternion.RotateTowards (transform.rotation, targetRotation, turn));

	}

	
	// Update is called once per frame
	void Update () {

	}


}
