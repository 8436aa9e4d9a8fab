/*
 * While a score multiplier is active, pulses seven HUD GUITexts through one shared color. Triple
 * score cycles white to green and back, and double score cycles white to yellow and back. Update
 * finds the GameManager object on its first frame and then starts one cycle when a multiplier
 * turns on. Each half of a cycle cancels itself at its end color and schedules the other half.
 * When neither multiplier is active, every cycle is cancelled and the texts return to white.
 */
using UnityEngine;

public class TextFlashControlYellow : MonoBehaviour {
	public GUIText scoreText;
	public GUIText survivalTimeText;
	public GUIText healthDisplay;
	public GUIText noDamageTime;
	public GUIText scoreMultiplierCountDown;
	public GUIText shieldDisplay;
	public GUIText airStrikeReadinessText;
	private Color textColor;
	private float greenComponent = 1f;
	private bool called;
	private GameObject gameManagerObject;
	private bool gObjectFound;
	
	void Start () {
		greenComponent = 1f;
		textColor.a = 1;
		textColor.b = 1;
		textColor.r = 1;
		textColor.g = 1;
	}

	void Update () {
		if(!gObjectFound){
			gameManagerObject = GameObject.Find ("GameManagerObject");
			gObjectFound = true;
		}else{
		
			// Triple is tested first and sets called, so if both multipliers are active only the
			// green cycle starts.
			if(gameManagerObject.GetComponent<GameManager>().isTripleScoreActivated() && !called){
				InvokeRepeating ("fadeWhiteToGreen", 0.0f, 0.001f);
				called = true;
			}if(gameManagerObject.GetComponent<GameManager>().isDoubleScoreActivated() && !called){
				InvokeRepeating ("fadeWhiteToYellow", 0.0f, 0.001f);
				called = true;
			}	
		
		
		}
		// Clearing called lets the next multiplier start a new cycle. The texts are set to white
		// directly because textColor keeps whatever value the fade stopped at.
		if(called && !gameManagerObject.GetComponent<GameManager>().isDoubleScoreActivated() && !gameManagerObject.GetComponent<GameManager>().isTripleScoreActivated()){
			stopTextFade ();
			called = false;
			survivalTimeText.color = Color.white;
			scoreText.color = Color.white;
			healthDisplay.color = Color.white;
			shieldDisplay.color = Color.white;
			noDamageTime.color = Color.white;
			scoreMultiplierCountDown.color = Color.white;
			airStrikeReadinessText.color = Color.white;
		}
	}
	private void fadeGreenToWhite(){
		textColor.g = 1f;
		textColor.b += 0.002f;
		textColor.r += 0.002f;
		survivalTimeText.color = textColor;
		scoreText.color = textColor;
		healthDisplay.color = textColor;
		shieldDisplay.color = textColor;
		noDamageTime.color = textColor;
		scoreMultiplierCountDown.color = textColor;
		airStrikeReadinessText.color = textColor;
		if(textColor.r >= 1f){
			CancelInvoke ("fadeGreenToWhite");
			textColor.b = 1;
			textColor.r = 1;
			InvokeRepeating ("fadeWhiteToGreen", 0.0f, 0.001f);
		}
	}
	
	private void fadeWhiteToGreen(){
		textColor.g = 1f;
		textColor.b -= 0.002f;
		textColor.r -= 0.002f;
		survivalTimeText.color = textColor;
		scoreText.color = textColor;
		healthDisplay.color = textColor;
		shieldDisplay.color = textColor;
		noDamageTime.color = textColor;
		scoreMultiplierCountDown.color = textColor;
		airStrikeReadinessText.color = textColor;
		// With r and b falling 0.002 per call from 1, full green is reached after about 500 calls.
		if(textColor.r <= 0f){
			CancelInvoke ("fadeWhiteToGreen");
			textColor.b = 0;
			textColor.r = 0;
			InvokeRepeating ("fadeGreenToWhite", 0.0f, 0.001f);
		}
	}
	private void fadeWhiteToYellow(){
			textColor.r = 1f;
			textColor.g -= 0.0003f;
			// g falls 0.0003 per call and b falls 0.0025, each clamped at its floor. From white, g
			// reaches 0.92 after about 267 calls and b reaches 0.016 after about 394, so the half
			// ends once both are clamped.
			if(textColor.g <= 0.92f){
				textColor.g = 0.92f;
			}
			textColor.b -= 0.0025f;
		if(textColor.b <= 0.016f){
			textColor.b = 0.016f;
		}
		survivalTimeText.color = textColor;
		scoreText.color = textColor;
		healthDisplay.color = textColor;
		shieldDisplay.color = textColor;
		noDamageTime.color = textColor;
		scoreMultiplierCountDown.color = textColor;
		airStrikeReadinessText.color = textColor;
			if(textColor.b <= 0.016f && textColor.g <= 0.92f){
				CancelInvoke ("fadeWhiteToYellow");
				textColor.g = 0.92f;
				textColor.b = 0.016f;
				InvokeRepeating ("fadeYellowToWhite", 0.0f, 0.001f);
			}	
	}
	private void fadeYellowToWhite(){
			textColor.r = 1f;
			textColor.g += 0.00015f;
			textColor.b += 0.002f;
			survivalTimeText.color = textColor;
			scoreText.color = textColor;
			healthDisplay.color = textColor;
			shieldDisplay.color = textColor;
			noDamageTime.color = textColor;
			scoreMultiplierCountDown.color = textColor;
			airStrikeReadinessText.color = textColor;
			// g rises 0.00015 per call, so from 0.92 it needs about 534 calls, while b needs about
			// 492 from 0.016; the half ends only once both reach 1.
			if(textColor.g >= 1f && textColor.b >= 1f){
				CancelInvoke ("fadeYellowToWhite");
				textColor.g = 1f;
				textColor.b = 1f;
				InvokeRepeating ("fadeWhiteToYellow", 0.0f, 0.001f);
		}
		
	}
	private void stopTextFade(){
		CancelInvoke ("fadeWhiteToGreen");
		CancelInvoke ("fadeGreenToWhite");
		CancelInvoke ("fadeYellowToWhite");
		CancelInvoke ("fadeWhiteToYellow");
	}
}
