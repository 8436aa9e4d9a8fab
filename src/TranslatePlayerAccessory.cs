/*
 * Each frame this reads InputControls.runningLeft. translationComplete records which side the
 * accessory is on: turning left shifts its local x by -1, and turning back shifts it by +1. Since
 * the flag starts false, the first frame that is not running left moves it +1.
 */
using UnityEngine;

public class TranslatePlayerAccessory : MonoBehaviour {

	public float xOffset;
	public float yOffset;

	private bool translationComplete;

	private GameObject inputControlsGameObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		inputControlsGameObject = GameObject.Find("InputControlsGameObject");
		if(inputControlsGameObject.GetComponent<InputControls>().runningLeft() == true && translationComplete == true){
			translationComplete = false;
			transform.localPosition = new Vector3(transform.localPosition.x - 1, transform.localPosition.y, transform.localPosition.z);
		}else if(inputControlsGameObject.GetComponent<InputControls>().runningLeft() == false && translationComplete == false){
			transform.localPosition = new Vector3(transform.localPosition.x + 1, transform.localPosition.y, transform.localPosition.z);
			translationComplete = true;
		}
	}
}
