/*
 * Offers retry, quit and quit-to-menu while the GameManager reports the game paused. Retry
 * unpauses. Quit resets AirSupportSystem.airStrikeReadiness and exits the application.
 * Quit-to-menu unpauses, resets the readiness and loads the MainMenu scene.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    //Public
    public GUIText retryText;
    public GUIText quitText, quitToMainMenuText;

    //Private
    private GameObject adsObject;
    private bool adsObjectFound;
    /// <summary>
    /// Found by name in Start and asked each frame whether the game is paused.
    /// </summary>
    private GameObject gameManagerObject;
	
	
	// Use this for initialization
	void Start () 
    {
        gameManagerObject = GameObject.Find("GameManagerObject");
			
    }
	
	// Update is called once per frame
	void Update () 
    {

        clickPauseMenu();
		
		
	}


    /// <summary>
    /// Touch variant that acts on touches which have just begun while the game is paused.
    /// </summary>
    void touchPauseMenu()
    {
        if (Input.touches.Length > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Moved)
                {
                    if (Input.touches[i].phase == TouchPhase.Began && gameManagerObject.GetComponent<GameManager>().gamePaused)
                    {

                       
                        
                        if (quitText.HitTest(Input.touches[i].position))
                        {
                            Application.Quit();
                        }

                        if (retryText.HitTest(Input.touches[i].position))
                        {

                        }

                        if (quitToMainMenuText.HitTest(Input.touches[i].position))
                        {
                            AirSupportSystem.airStrikeReadiness = 0;
                            Application.Quit();
                        }
                    }

                }
            }
        }
    }

    public void clickPauseMenu()
    {
        // GetMouseButton is true on every frame the button is held, so a held press over a text
        // acts again each frame until the scene changes or the pause ends.
        if (Input.GetMouseButton(0) && gameManagerObject.GetComponent<GameManager>().gamePaused)
        {

            if (retryText.HitTest(Input.mousePosition))
            {
                gameManagerObject.GetComponent<GameManager>().unPause();
            }

            if (quitText.HitTest(Input.mousePosition))
            {
                // airStrikeReadiness is static, so it survives scene loads unless zeroed before
                // leaving.
                AirSupportSystem.airStrikeReadiness = 0;
                Application.Quit();
            }

            if (quitToMainMenuText.HitTest(Input.mousePosition))
            {
                gameManagerObject.GetComponent<GameManager>().unPause();
                AirSupportSystem.airStrikeReadiness = 0;
                Application.LoadLevel("MainMenu");
            }
        }


    }


}
