/*
 * When MusicEnabled is 0, plays the game-over clip, or the new-high-score clip if either the last
 * score or the last survival time is above its stored record; when it is 1, stops the audio.
 */
using UnityEngine;

public class GameOverSoundScript : MonoBehaviour {
	
	public AudioClip gameOver;
	public AudioClip newHighScore;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("MusicEnabled") == 0)
		{

			Debug.Log("LastScore: " + PlayerPrefs.GetInt("LastScore"));
			Debug.Log("HighScore: " + PlayerPrefs.GetInt("HighScore"));

			if(PlayerPrefs.GetInt("LastScore") <= PlayerPrefs.GetInt("HighScore") 
			   && PlayerPrefs.GetInt("LastSurvivalTime") <= PlayerPrefs.GetInt("SurvivalTimeRecord"))
			{
				audio.clip = gameOver;
			}else
			{
				audio.clip = newHighScore;
			}

			audio.Play();
		}
		else if(PlayerPrefs.GetInt("MusicEnabled") == 1)
		{
			audio.Stop();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
