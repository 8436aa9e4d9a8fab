using UnityEngine;

public class SoundControl : MonoBehaviour {

	/// This mostly concerns the toggling of game sound effects and music controls
	/// between two textures that display the current state (on or off). 
	private bool musicMuted;
	public GUITexture soundEffectsControl;
	public GUITexture gameMusicControl;
	public Texture muteMusicTexture;
	public Texture unMuteMusicTexture;
	public Texture muteSoundEffectsTexture;
	public Texture unMuteSoundEffectsTexture;
	private GameObject gameManagerObject;

	
	/// Here we will store the previous preferences of the user - in particular
	/// whether they preferred to have background music in the game or not. 
	/// The menu and sound controls located in the top corners of the screen are
	/// supposed to have disabled GUITextures with them when the game is in progress. 
	/// This is because once again, their purpose is for the menu screens, not while
	/// the game is running. We toggle both the GUITexture and the renderer components
	/// here because this will be the only chance we have to actually enable the 
	/// components of the objects. Once the game has begun running, we no longer
	/// want to control the state of the GUITextures in this game, simply their
	/// appearance so that the user knows whether or not they still have sound
	/// effects and game music turned on in the game. 
	void Start () {
		// Only the main menu shows these controls. In every other scene both the GUITexture and
		// its renderer are hidden.
		if(Application.loadedLevelName == "MainMenu"){
			soundEffectsControl.enabled = true;
			gameMusicControl.enabled = true;
			soundEffectsControl.renderer.enabled = true;
			gameMusicControl.renderer.enabled = true;
		}else{
			soundEffectsControl.enabled = false;
			gameMusicControl.enabled = false;
			soundEffectsControl.renderer.enabled = false;
			gameMusicControl.renderer.enabled = false;
		}
		gameManagerObject = GameObject.Find ("GameManagerObject");

		// In this script 0 means music off and 1 means on, the reverse of PauseMenuSoundControls.
		// A missing key reads 0, so music starts muted.
		if(PlayerPrefs.GetInt("MusicEnabled") == 0){
			stopMusic ();
			// Re-hides the controls in the game-over scene after the start or stop call.
			if(Application.loadedLevelName == "GameOverScene"){
				soundEffectsControl.enabled = false;
				gameMusicControl.enabled = false;
			}
			// stopMusic already set this flag.
			musicMuted = true; // Not necessary due to 
			// conditional checks in clickSoundControls().
			// Markers to remind ourselves of what the state of the music is. 
		}else if(PlayerPrefs.GetInt("MusicEnabled") == 1){
			startMusic ();
			if(Application.loadedLevelName == "GameOverScene"){
				soundEffectsControl.enabled = false;
				gameMusicControl.enabled = false;
			}
			// startMusic already set this flag.
			musicMuted = false; // Not necessary due to 
			// conditional checks in clickSoundControls().
			// Markers to remind ourselves of what the state of the music is. 
		}
		
		
	}

	void Update () {
		touchSoundControls();
		clickSoundControls();
	}
	/// Basic methods to control the music controls via touch and mouse input. 
	private void touchSoundControls(){
		// Touches in the main menu are skipped. Elsewhere only a touch that begins on the control
		// toggles music.
		if(Input.touches.Length > 0){
			for (var i = 0; i < Input.touches.Length; ++i) {
				if (Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Ended) {
					if(Application.loadedLevelName == "MainMenu"){
						continue;
					}
					if (Input.touches[i].phase == TouchPhase.Began) {
						// Unlike stopMusic, this path leaves audio.enabled on.
						if(gameMusicControl.HitTest(Input.touches[i].position) && !musicMuted){

							gameMusicControl.texture = unMuteMusicTexture;
							audio.Stop ();
							PlayerPrefs.SetInt("MusicEnabled", 0);
							musicMuted = true;
						}else if(gameMusicControl.HitTest(Input.touches[i].position) && musicMuted){
							gameMusicControl.texture = muteMusicTexture;
							audio.enabled = true;
							audio.Play();
							PlayerPrefs.SetInt("MusicEnabled", 1);
							musicMuted = false;
						}
					}
				}
			}
		}
	}
	public void clickSoundControls(){
		if(Input.GetMouseButtonUp(0)){
			// Mouse clicks are ignored in the game-over scene.
			if(Application.loadedLevelName == "GameOverScene"){
				return;
			}
			else if(Application.loadedLevelName == "MainMenu"){
				if(gameMusicControl.HitTest(Input.mousePosition) && !musicMuted){

					stopMusic ();
				}else if(gameMusicControl.HitTest(Input.mousePosition) && musicMuted){

					startMusic ();
				}
			}else{
				// During play, music can be switched off at any time, but only switched on while
				// paused.
				if(gameMusicControl.HitTest(Input.mousePosition) && !musicMuted){

					stopMusic ();
				}else if(gameMusicControl.HitTest(Input.mousePosition) && musicMuted && gameManagerObject.GetComponent<GameManager>().gamePaused){
					startMusic ();
					// Resuming during pause must stay silent, so playback stops at once after
					// startMusic.
					audio.Pause();
					audio.Stop ();
				}
			}
		}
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
	/// <summary>
	/// Muted music stays stopped. Otherwise playback follows gamePaused, playing while it is true
	/// and pausing while it is false.
	/// </summary>
	public void resumeMusic(){
		if(!musicMuted){
			if(gameManagerObject.GetComponent<GameManager>().gamePaused){
				audio.Play();
			}else{
				audio.Pause();
			}
		}
	}
	/// Stop playing music and store music enabled = 0 key in PlayerPrefs to access when music next starts. 
	///  The GUITexture is switched to the off state, and the AudioSource is actually turned off as well.
	/// musicMuted value is a local flag that tells us whether or not the music is currently playing or paused. 
	public void stopMusic(){
		gameMusicControl.texture = unMuteMusicTexture;
		audio.Stop ();
		PlayerPrefs.SetInt("MusicEnabled", 0);
		audio.enabled = false;
		musicMuted = true;
	}
	/// Complementary function to the above stopMusic. 
	public void startMusic(){
		gameMusicControl.texture = muteMusicTexture;
		audio.enabled = true;
		audio.Play();
		PlayerPrefs.SetInt("MusicEnabled", 1);
		musicMuted = false;
	}
}
