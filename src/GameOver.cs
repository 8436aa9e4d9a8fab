/*
 * Shows the saved LastScore on this object's GUIText and loads the main menu scene six seconds
 * later.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

	// Use this for initialization
	void Start () {
		guiText.text = "Score: " + PlayerPrefs.GetInt("LastScore");
		
		StartCoroutine("returnToMainMenu");
	}

	public void gameOver()
	{
	}
	
	IEnumerator returnToMainMenu()
	{

		yield return new WaitForSeconds(6f); 
		Application.LoadLevel("MainMenu");
	}
	
}
