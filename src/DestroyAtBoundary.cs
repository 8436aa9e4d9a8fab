/*
 * Destroys any object tagged Shot once it leaves this trigger.
 */
using UnityEngine;

public class DestroyAtBoundary : MonoBehaviour {

	void Start () {
		
	}
		
	
	void OnTriggerExit(Collider collider) {
			
		if(collider.transform.tag == "Shot"){
			Destroy(collider.gameObject);
		}
		
		
	}
}
