/*
 * Shows the last run's survival time as minutes and seconds, and raises the stored record when
 * that time beats it.
 */
using UnityEngine;

public class SurvivalTimeScript : MonoBehaviour {

	
	
	void Start () {	   
		Debug.Log ("Last Survival Time:"+PlayerPrefs.GetInt("LastSurvivalTime"));
		Debug.Log ("Survival Record Time:"+PlayerPrefs.GetInt("SurvivalTimeRecord"));
		if (PlayerPrefs.GetInt("LastSurvivalTime") > PlayerPrefs.GetInt("SurvivalTimeRecord")) {
			PlayerPrefs.SetInt("SurvivalTimeRecord", PlayerPrefs.GetInt("LastSurvivalTime"));
		}
		// The stored value is whole seconds: 125 gives 2 and 5, shown as 2:05. Minutes are not
		// padded, so 605 shows as 10:05.
		int minutes = PlayerPrefs.GetInt("LastSurvivalTime")/60; 
		int seconds = PlayerPrefs.GetInt("LastSurvivalTime")%60;
		if (seconds < 10){
			guiText.text = "Survival Time " + minutes + ":0" + seconds;

		}
		else{
			guiText.text = "Survival Time " + minutes + ":" + seconds;
			
		}
		
	}

	// Update is called once per frame
	void Update () {
	
	}


}
