using UnityEngine;

/// <summary>
/// Spawns a new air support system on every frame that C is held, so holding the key makes several.
/// </summary>
public class CallAirSupport : MonoBehaviour {
	public GameObject airSupportSystem;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.C)) {	
			Instantiate (airSupportSystem);
		}
		
	}
}
