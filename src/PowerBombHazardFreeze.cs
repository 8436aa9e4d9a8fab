/*
 * freezeHazard stops the attached rigidbody's linear and angular motion, turns off its gravity,
 * gives it a huge mass and disables its collider.
 */
using UnityEngine;

public class PowerBombHazardFreeze : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
	public void freezeHazard ()
	{
		rigidbody.velocity = new Vector3 (0.0f, 0.0f, 0.0f);
		rigidbody.useGravity = false;
		rigidbody.angularVelocity = new Vector3 (0.0f, 0.0f, 0.0f);
		rigidbody.mass = 1000000.0f;
		transform.collider.enabled = false;
	}
}
