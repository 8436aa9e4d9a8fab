using UnityEngine;

public class UpdateScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void OnGUI () {
		// The text is always "Score: 100" and is set again on every GUI event.
		guiText.text = "Score: " + 100;
	}

}
