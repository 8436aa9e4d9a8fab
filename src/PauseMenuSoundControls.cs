using UnityEngine;

public class PauseMenuSoundControls : MonoBehaviour {
	/// This mostly concerns the toggling of game sound effects and music controls
	/// between two textures that display the current state (on or off). 
	private bool musicMuted;
	public GUITexture soundEffectsControl;
	public GUITexture gameMusicControl;
	public Texture muteMusicTexture;
	public Texture unMuteMusicTexture;
	public Texture muteSoundEffectsTexture;
	public Texture unMuteSoundEffectsTexture;
	public bool soundEffectsEnabled;
	private GameObject gameManagerObject;
	private GameObject explosionObject;
	private GameObject itemCollected;
	private GameObject shotExplosive;
	/// This script's play on/off and sound effects controls will only be
	/// active when the Pause Menu is open, so we must keep the controls
	/// THEMSELVES turned off at the start. 
	void Start () {
		gameManagerObject = GameObject.Find ("GameManagerObject");
		soundEffectsControl.enabled = false;
		gameMusicControl.enabled = false;
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so on first run music starts. In this
		// script 0 means music on and 1 means off.
		if(PlayerPrefs.GetInt("MusicEnabled") == 0){
			startMusic ();
		}else if(PlayerPrefs.GetInt("MusicEnabled") == 1){
			stopMusic ();
		}
		// As with music, 1 stores sound effects as off and 0 as on, so a missing key enables them.
		if(PlayerPrefs.GetInt("SoundEffectsEnabled") == 1){
			disableSoundEffects();
		}else if(PlayerPrefs.GetInt("SoundEffectsEnabled") == 0){
			enableSoundEffects();
		}
		explosionObject = GameObject.FindGameObjectWithTag ("ShotExplosion");
	}

	void Update () {
		clickSoundControls();
		clickSoundEffectsControls();
	}
	public void clickSoundControls(){
		// Clicks only count while the game is paused, because the controls are only shown in the
		// pause menu.
		if(Input.GetMouseButtonUp(0) && gameManagerObject.GetComponent<GameManager>().gamePaused){
			if(gameMusicControl.HitTest(Input.mousePosition) && !musicMuted){
				stopMusic ();
			}else if(gameMusicControl.HitTest(Input.mousePosition) && musicMuted && gameManagerObject.GetComponent<GameManager>().gamePaused){
				startMusic ();
				// Music turned back on while paused must stay silent until the game resumes, so
				// playback is paused at once.
				audio.Pause();
			}
		}
	}
	public void clickSoundEffectsControls(){
		// The non-short-circuit & evaluates both sides. The comparison with true is the same as
		// testing gamePaused alone.
		if(Input.GetMouseButtonUp(0) & gameManagerObject.GetComponent<GameManager>().gamePaused == true){
			if(soundEffectsControl.HitTest(Input.mousePosition) && soundEffectsEnabled
			&& gameManagerObject.GetComponent<GameManager>().gamePaused){
				disableSoundEffects();
			}else if(soundEffectsControl.HitTest(Input.mousePosition) && !soundEffectsEnabled &&
			gameManagerObject.GetComponent<GameManager>().gamePaused){
				enableSoundEffects();
			}
		}
	}
	/// Stop playing music and store music enabled = 1 key in PlayerPrefs to access when music next starts. 
	///  The GUITexture is switched to the off state, and the AudioSource is actually turned off as well.
	/// musicMuted value is a local flag that tells us whether or not the music is currently playing or paused. 
	public void stopMusic(){
		gameMusicControl.texture = unMuteMusicTexture;
		audio.Stop ();
		PlayerPrefs.SetInt("MusicEnabled", 1);
		audio.enabled = false;
		musicMuted = true;
	}
	/// Complementary function to the above stopMusic. 
	public void startMusic(){
		gameMusicControl.texture = muteMusicTexture;
		audio.enabled = true;
		audio.Play();
		PlayerPrefs.SetInt("MusicEnabled", 0);
		musicMuted = false;
	}
	/// As both music controls and sound effects controls only become active 
	/// when the game is paused, we need a way to control the state of the
	/// music. Pausing the game pauses the music, resuming the game resumes the music. 
	public void pauseMusic(){
		// Only pauses when gamePaused is false and music isn't muted.
		if(!gameManagerObject.GetComponent<GameManager>().gamePaused && !musicMuted){
			audio.Pause();
		}
	}
	public void resumeMusic(){
		// Muted music stays stopped. Otherwise playback follows gamePaused, playing while it is
		// true and pausing while it is false.
		if(!musicMuted){
			if(gameManagerObject.GetComponent<GameManager>().gamePaused){
				audio.Play();
			}else{
				audio.Pause();
			}
		}
	}

	/// Store in PlayerPrefs the fact that the user has sound effects enabled or disabled.
	public void disableSoundEffects(){
		soundEffectsEnabled = false;
		PlayerPrefs.SetInt("SoundEffectsEnabled", 1);
		soundEffectsControl.texture = unMuteSoundEffectsTexture;
	}
	public void enableSoundEffects(){
		soundEffectsEnabled = true;
		PlayerPrefs.SetInt("SoundEffectsEnabled", 0);
		soundEffectsControl.texture = muteSoundEffectsTexture;
	}
}
