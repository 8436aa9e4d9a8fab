/*
 * When a particle collision reports an object tagged Explosive, freezes this object through its
 * PowerBombHazardFreeze component.
 */
using UnityEngine;

public class PowerBombHazardImpact : MonoBehaviour {
	void Start () {
	}

	void Update () {
	}
	private void OnParticleCollision(GameObject other){
		Debug.Log ("PowerBomb hit!");
		if(other.gameObject.tag == "Explosive"){
			gameObject.GetComponent<PowerBombHazardFreeze>().freezeHazard();
		}
	}
}
