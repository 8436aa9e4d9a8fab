/*
 * On Start, finds every object tagged Explosive at that moment and calls explode on its
 * BarrelExplode component.
 */
using UnityEngine;

public class PowerBomb : MonoBehaviour {
	private GameObject[] explosives;
	
	void Start () {
		explosives = GameObject.FindGameObjectsWithTag ("Explosive");
		
		foreach(GameObject explosive in explosives){
			explosive.GetComponent<BarrelExplode>().explode();
		}
	}
	private void usePowerBomb(){
	}
	void Update () {
	}
}
