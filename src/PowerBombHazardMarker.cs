/*
 * markHazard replaces this renderer's material with the assigned hazardMarkedMaterial.
 */
using UnityEngine;

public class PowerBombHazardMarker : MonoBehaviour {
	public Material hazardMarkedMaterial;

	void Start () {
	}
	void Update () {
	}
	public void markHazard(){
		renderer.material = hazardMarkedMaterial;
	}
}
