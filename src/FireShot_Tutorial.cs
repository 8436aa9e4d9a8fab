/*
 * Launches a shot along world x at shotVelocity, with its sign flipped from the shot's right-axis
 * x.
 */
using UnityEngine;

public class FireShot_Tutorial : MonoBehaviour {

	public float shotVelocity;
	public float X;

	void Start () {
		X = transform.localScale.x;

		GameObject gameManagerObject = GameObject.Find ("GameManagerObject");

		rigidbody.velocity = new Vector3(-1*transform.right.x*shotVelocity,0,0);	
	}
}
