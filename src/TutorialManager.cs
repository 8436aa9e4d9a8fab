using UnityEngine;

public class TutorialManager : MonoBehaviour {
    
	public static float airSupportReadiness_Tutorial;
	public GUIText airSupportReadinessText;           // Shows the air support readiness percentage
	public GUITexture airSupportReadyTexture;  // Shown when air support is ready
	public GUITexture airSupportNotReadyTexture;  // Shown while air support is not ready

	private bool audioPlayed = false;
	private bool airSupportReady = false;

	// method is called when the object is created....
	void Start(){
		airSupportReadyTexture.enabled = false;
		airSupportNotReadyTexture.enabled = false;

		// Starts just below full, so a few barrel hits in the lesson fill it to 100.
		airSupportReadiness_Tutorial = 98.5f;
	}

	// method is called once every frame....
	void Update (){
		// Values past 100 are clamped back to 100 here as well as in the barrel script.
		if (airSupportReadiness_Tutorial >= 100.0f) {
			airSupportReadiness_Tutorial = 100.0f;
			airSupportReady = true;
			airSupportReadyTexture.enabled = true;
			airSupportNotReadyTexture.enabled = false;
			airSupportReadinessText.enabled = false;
			// audioPlayed plays the ready sound once each time readiness reaches full; it resets
			// when readiness drops.
			if(audioPlayed == false){
				audio.Play();
				audioPlayed = true;
			}
		}else{  
			audioPlayed = false;
			airSupportReady = false;
			airSupportReadyTexture.enabled = false;
			airSupportNotReadyTexture.enabled = true;
			airSupportReadinessText.enabled = true;
		}
		updateAirSupportReadinessText ();
	}

	private void updateAirSupportReadinessText(){
		// Shown as a raw float, so 99.5 reads "99.5%".
		airSupportReadinessText.text = "" + airSupportReadiness_Tutorial + "%";	
	}
}
