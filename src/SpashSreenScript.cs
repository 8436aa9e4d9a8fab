/*
 * Loads the MainMenu scene once splashScreenTime seconds, 2.5 by default, have passed after Start.
 */
using UnityEngine;

public class SpashSreenScript : MonoBehaviour {
	public float splashScreenTime = 2.5f;

	void Start () {
		Invoke ("loadMainMenu", splashScreenTime);
	}

	void Update () {
	}
	private void loadMainMenu(){
		Debug.Log ("Load Main Menu");
		Application.LoadLevel ("MainMenu");
	}
}
