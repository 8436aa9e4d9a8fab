/*
 * Slides the object right along x in two phases. decelerateToLeft moves it by a shrinking step
 * every 0.005 seconds until x reaches 0.75. After a 0.5 second delay, accelerateToRight takes over
 * with a step that grows on each physics tick.
 */
using UnityEngine;

public class ScoreMultiplierTextControl : MonoBehaviour {
	private Vector3 textPosition;
	private float decelarationFactor = 0.01f;
	private float accelerationFactor;
	private bool allowDecelerate, allowAccelerate;
	
	void Start () {
		textPosition = transform.position;
		InvokeRepeating("decelerateToLeft", 0, 0.005f);
	}

	void Update () {
	}
	
	void FixedUpdate(){
		if(allowDecelerate){
			// Starting at 0.01 and losing 0.00015 per physics tick, the step reaches zero after
			// about 67 ticks.
			if(decelarationFactor > 0){
				decelarationFactor -= 0.00015f;
			}else{
				decelarationFactor = 0.001f;
			}
		}
		if(allowAccelerate){
			accelerationFactor += 0.00015f;
		}
	}

	private void decelerateToLeft(){
		
		allowDecelerate = true;
		textPosition.x += decelarationFactor;
		transform.position = textPosition;
		
		if(textPosition.x >= 0.75f){
			InvokeRepeating("accelerateToRight", 0.5f, 0.005f);
			
			CancelInvoke("decelerateToLeft");
		}	
	}
	private void accelerateToRight(){
		allowAccelerate = true;
		textPosition.x += accelerationFactor;
		transform.position = textPosition;
	}

}
