/*
 * Destroys its own GameObject timeToLive seconds after Start runs.
 */
using UnityEngine;

public class TimedDestroy : MonoBehaviour {
	public float timeToLive;
	
	void Start () {
		Destroy (gameObject, timeToLive);
	}

	void Update () {
	}
}
