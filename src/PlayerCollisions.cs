/*
 * An empty component: its Start and Update methods do nothing.
 */
using UnityEngine;

public class PlayerCollisions : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
