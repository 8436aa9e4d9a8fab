/*
 * Steps through four tutorial pages, one per mouse press. The first press hides the instructions
 * and shows page 0. Each press hides all pages and shows the next. After page 3 the flag is set,
 * so the following press leaves the scene, using StartGame to choose between the game and the main
 * menu.
 */
using UnityEngine;

public class ToggleTutorial : MonoBehaviour {
    
	public GUITexture gameControls;   
	public GUITexture gameHUD;   
	public GUITexture gamePickups;   
	public GUITexture holdingDeviceTexture;
	public GUIText instructions;
    
	private int tutorialsIndex = 0;
	private bool tutorialComplete = false;   

	private GUITexture[] tutorials = new GUITexture[4];

	// Use this for initialization
	void Start () {
		tutorials[0] = gameControls;
		tutorials [1] = gameHUD;
		tutorials [2] = gamePickups;
		tutorials [3] = holdingDeviceTexture;
	}
	
	// Update is called once per frame
	void Update (){
		if(Input.GetMouseButtonDown(0)){
			if(tutorialComplete == false){
				// hide the instructions and show the next tutorial page
				instructions.enabled = false;
				tutorials[0].enabled = false;
				tutorials[1].enabled = false;
				tutorials[2].enabled = false;
				tutorials[3].enabled = false;
				tutorials[tutorialsIndex].enabled = true;
				tutorialsIndex ++;
				// After the fourth press the index wraps to 0 and the tutorial counts as complete.
				if(tutorialsIndex > tutorials.Length-1){
					tutorialsIndex = 0;
					tutorialComplete = true;
				}
			}else{
				if(PlayerPrefs.GetInt("StartGame") == 1){	
					PlayerPrefs.SetInt("StartGame", 0);
					PlayerPrefs.SetInt("FirstGame", 1);
					Destroy (MainMenuSoundControl.Instance.gameObject);
					Application.LoadLevel ("Scene");
				}else{
					// returns to the main menu
					Application.LoadLevel("MainMenu");
				}
			}
		}
	}
    
}
