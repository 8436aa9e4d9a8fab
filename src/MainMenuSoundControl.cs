/*
 * Keeps one object for music and sound settings alive across scene loads and lets the player
 * toggle both from the main menu. Awake makes the first instance the singleton, and later copies
 * destroy themselves. The settings live in PlayerPrefs with inverted values: MusicEnabled 0 plays
 * music and 1 mutes it, and SoundEffectsEnabled 0 enables effects and 1 disables them, so missing
 * keys leave both on. The toggle textures are shown and clickable only in the MainMenu scene.
 */
using UnityEngine;

public class MainMenuSoundControl : MonoBehaviour {

    private static MainMenuSoundControl instance = null;
    public static MainMenuSoundControl Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // Reloading the menu creates a second copy, which destroys itself and returns before
        // DontDestroyOnLoad, so the first copy's music keeps playing.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }






    //Objects
    public GUITexture soundEffectsControl, gameMusicControl;

    //And textures
    public Texture muteMusicTexture, unMuteMusicTexture, muteSoundEffectsTexture, unMuteSoundEffectsTexture;

    /// <summary>
    /// Kept in step with the SoundEffectsEnabled pref by enableSoundEffects and
    /// disableSoundEffects.
    /// </summary>
    public bool soundEffectsEnabled;

    private bool musicMuted;

    // Use this for initialization
    void Start () {

        soundEffectsControl.enabled = true;
        gameMusicControl.enabled = true;

        // Values other than 0 or 1 call neither method, leaving the AudioSource as the scene set
        // it up.
        if (PlayerPrefs.GetInt("MusicEnabled") == 0)
        {
            startMusic();
        }

        else if(PlayerPrefs.GetInt("MusicEnabled") == 1)
        {
            stopMusic();
        }

        if (PlayerPrefs.GetInt("SoundEffectsEnabled") == 1)
        {
            disableSoundEffects();
        }
         
		else if(PlayerPrefs.GetInt("SoundEffectsEnabled") == 0)
        {
            enableSoundEffects();
        }
	
	}
	
	// Update is called once per frame
	void Update () {

        // Clicks are handled only in the menu scene; elsewhere the textures are hidden each frame
        // while the object persists.
        if(Application.loadedLevelName == "MainMenu")
        {
            clickSoundControls();
            clickSoundEffectsControls();
        }

        if(Application.loadedLevelName != "MainMenu")
        {
            soundEffectsControl.enabled = false;
            gameMusicControl.enabled = false;
        }

        else
        {
            soundEffectsControl.enabled = true;
            gameMusicControl.enabled = true;
        }



    }

    public void clickSoundControls()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // musicMuted picks the direction, so one click flips the state exactly once.
            if (gameMusicControl.HitTest(Input.mousePosition) && !musicMuted)
            {
                stopMusic();
            }

            else if (gameMusicControl.HitTest(Input.mousePosition) && musicMuted)
            {
                startMusic();
            }
        }
    }

    public void clickSoundEffectsControls()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (soundEffectsControl.HitTest(Input.mousePosition) && soundEffectsEnabled)
            {
                disableSoundEffects();
            }


            else if (soundEffectsControl.HitTest(Input.mousePosition) && !soundEffectsEnabled)
            {
                enableSoundEffects();
            }
        }
    }

    /// <summary>
    /// Touch version of the music toggle; Update never calls it.
    /// </summary>
    private void touchSoundControls()
    {
        if (Input.touches.Length > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    if (gameMusicControl.HitTest(Input.touches[i].position) && !musicMuted)
                    {
                        stopMusic();
                    }

                    else if(gameMusicControl.HitTest(Input.touches[i].position) && musicMuted)
                    {
                        startMusic();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Switches to the unmute icon and stops and disables the AudioSource; the pref write makes the
    /// next Start restore the muted state.
    /// </summary>
    public void stopMusic()
    {
        gameMusicControl.texture = unMuteMusicTexture;
        audio.Stop();
        PlayerPrefs.SetInt("MusicEnabled", 1);
        audio.enabled = false;
        musicMuted = true;
    }

    public void startMusic()
    {
        gameMusicControl.texture = muteMusicTexture;
        audio.enabled = true;
        audio.Play();
        PlayerPrefs.SetInt("MusicEnabled", 0);
        musicMuted = false;
    }

    /// <summary>
    /// Sound effects only change the flag, the pref and the icon here; no audio is touched.
    /// </summary>
    public void disableSoundEffects()
    {
        soundEffectsEnabled = false;
        PlayerPrefs.SetInt("SoundEffectsEnabled", 1);
        soundEffectsControl.texture = unMuteSoundEffectsTexture;
    }

    public void enableSoundEffects()
    {
        soundEffectsEnabled = true;
        PlayerPrefs.SetInt("SoundEffectsEnabled", 0);
        soundEffectsControl.texture = muteSoundEffectsTexture;
    }
    



}
