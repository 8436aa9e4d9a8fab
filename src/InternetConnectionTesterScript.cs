/*
 * Exposes a single public thereIsConnection flag for other components to set or read.
 */
using UnityEngine;

public class InternetConnectionTesterScript : MonoBehaviour {

	public bool thereIsConnection;

	
}
