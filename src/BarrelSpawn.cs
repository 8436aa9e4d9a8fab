using UnityEngine;

/// <summary>
/// Has no behaviour yet; it keeps a component slot on its object.
/// </summary>
public class BarrelSpawn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
				
		
	}
}
