using UnityEngine;
using System;

/// <summary>
/// Computes the round's total score from the stored kill score plus a survival bonus, then records
/// a new high score if it was beaten.
/// </summary>
public class NewHighScore : MonoBehaviour {

	public GameObject robotExplosion;
	public GameObject fireWorks;
	public GUIText totalScoreText;
	public GUIText survivalScoreText;
	private int totalScore;
	private int lastSurvivalTime;
	private double survivalTimePoints;
	public float minuteOneScore, minuteTwoScore, minuteThreeScore, minuteFourScore, minuteFivePlusScore;
	public double survivalTimePower;   //all hail survival formula



	void Start () {

		lastSurvivalTime = PlayerPrefs.GetInt ("LastSurvivalTime");
		Debug.Log ("Last Surv Time: "+lastSurvivalTime);
		// Example: LastScore 1000, survival 100 s, power 1.5 gives 1000 + 1000 = 2000 total.
		totalScore = PlayerPrefs.GetInt("LastScore") + (int)(calculateSurvivalTimePoints());
		Debug.Log ("Survival Points: " + (int)calculateSurvivalTimePoints());
		Debug.Log ("Total Score: " + totalScore);
		// Stored so later scenes can read the total, and the upload flag is reset so each new
		// total starts out as not uploaded.
		PlayerPrefs.SetInt ("LastTotalScore", totalScore);
		PlayerPrefs.SetInt ("FacebookScoreUploaded", 0);
		survivalScoreText.text = "Survival Score: " + (int)calculateSurvivalTimePoints();
		totalScoreText.text = "Total Score: " + totalScore;
		// A total equal to the old high score counts as no new record.
		if(totalScore <= PlayerPrefs.GetInt("HighScore")) {
			// Do something when player doesnt get a high score.
			Instantiate(robotExplosion, new Vector3(0f,0f,0f), Quaternion.identity);
		}
		else {
			// Do something when player gets a high score.
			Instantiate(fireWorks, new Vector3(0f,0f,0f), Quaternion.identity);
		}
		
		if(totalScore > PlayerPrefs.GetInt("HighScore")) {
			totalScoreText.color = Color.yellow;
		}
		
		// The high score is read again before it is overwritten, so this must stay after the two
		// checks above.
		if(PlayerPrefs.GetInt("HighScore") < totalScore) {
			PlayerPrefs.SetInt("HighScore", totalScore);
			PlayerPrefs.SetInt("NewHighScoreObtained", 1);
		}
		else {
			PlayerPrefs.SetInt("NewHighScoreObtained", 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Returns lastSurvivalTime raised to survivalTimePower; a time of 0 gives 0 points for any
	/// positive power.
	/// </summary>
	double calculateSurvivalTimePoints (){

		// The cast at the call sites truncates, so 31.9 points shows as 31.
		survivalTimePoints = Math.Pow(lastSurvivalTime, survivalTimePower);
		Debug.Log ("Survival Points: " + survivalTimePoints);

		return survivalTimePoints;

	}

}
