/*
 * createSatellite spawns the satellite prefab at this object's position and rotation and parents
 * it here, but only while GameManager.satelliteEnabled is set.
 */
using UnityEngine;

public class SatelliteActivation : MonoBehaviour {
	public GameObject satellite;
	
	void Start () {
	}

	void Update () {
	}
	public void createSatellite(){
		if(GameManager.satelliteEnabled){
		
			GameObject satelliteInstance;
			satelliteInstance = Instantiate(satellite, transform.position, transform.rotation) as GameObject;
			satelliteInstance.transform.parent = transform;
		}
	}
}
