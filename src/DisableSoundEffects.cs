using UnityEngine;

/// <summary>
/// Turns the audio off when the saved SoundEffectsEnabled value is 1 and on otherwise; a missing
/// key reads as 0, which leaves sound on.
/// </summary>
public class DisableSoundEffects : MonoBehaviour {
	private GameObject soundControlGameObject;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("SoundEffectsEnabled") == 1){
			audio.enabled = false;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// The setting is read again every frame, so a change in the options applies right away.
		if(PlayerPrefs.GetInt("SoundEffectsEnabled") == 1){
			audio.enabled = false;
		}else{
			audio.enabled = true;
		}
	}
}
