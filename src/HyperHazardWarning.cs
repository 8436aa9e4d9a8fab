using UnityEngine;

public class HyperHazardWarning : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Starts an endless 0.3 s on/0.3 s off blink loop, since each method schedules the other.
		flashGUITextureOff();
		// The tone plays once, half a second after the warning appears.
		Invoke ("playWarningTone", 0.5f);


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void flashGUITextureOn() {
		guiTexture.enabled = true;
		Invoke ("flashGUITextureOff", 0.3f);
	}

	void flashGUITextureOff() {
		guiTexture.enabled = false;
		Invoke ("flashGUITextureOn", 0.3f);
	}

	void playWarningTone() {
		audio.Play ();
	}

}
