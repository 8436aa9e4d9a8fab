using UnityEngine;

public class BarrelExplode_Tutorial : MonoBehaviour {

	public GameObject explosion;
	public GameObject detonation;
	public GameObject shotImpactExplosion;
	public GameObject airStrikeHitExplosion;
	
	public int detonationDamage;
	public Material airStrikeHitMarkerMaterial;

	private float floorHitCount = 0;
	private bool barrelHit = false;

	public static int shotBarrelCount_tutorial = 0;

	// method is called when the object is created....
	void Start () {
	}
	
	// method is called once every frame
	void Update () {	
	}

	// method is called when a new collider component is entered
	void OnTriggerEnter(Collider other){
		// Each shot raises tutorial air support readiness by 0.5, capped at 100; the barrel and
		// the shot are both destroyed.
		if(other.transform.tag=="Shot"){
			TutorialManager.airSupportReadiness_Tutorial = TutorialManager.airSupportReadiness_Tutorial + 0.5f;
			// From the 98.5 that TutorialManager sets at start, three hits reach 100.
			if(TutorialManager.airSupportReadiness_Tutorial >= 100.0f){
				TutorialManager.airSupportReadiness_Tutorial = 100.0f;
				Debug.Log ("Tutorial AirStrike Ready");
			}
			Instantiate(shotImpactExplosion, transform.position, transform.rotation);	
			Destroy (gameObject);
			Destroy (other.gameObject);
		}
	}
}
