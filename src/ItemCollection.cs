/*
 * Handles pickups by the tag of whatever this object collides with. Each recognised tag plays its
 * clip on this object's AudioSource, applies an effect through the GameManager on
 * GameManagerObject and destroys the pickup. Collisions with unknown tags do nothing. Because the
 * tags are tested in an else-if chain, one collision applies at most one effect.
 */
using UnityEngine;

public class ItemCollection : MonoBehaviour {

	/// <summary>
	/// Assigning a clip and calling Play restarts the same source, so a new pickup cuts off the
	/// previous pickup's sound.
	/// </summary>
	public AudioClip healthPickupAudioClip;			//<<CALLED IN INSPECTOR
	public AudioClip upgradePickupAudioClip;		//<<CALLED IN INSPECTOR
	public AudioClip shieldPickUpAudioClip;			//<<CALLED IN INSPECTOR
	public AudioClip satelliteUpgradePickUpAudioClip;//<<CALLED IN INSPECTOR
	public AudioClip rateIncreasePickupAudioClip;	//<<CALLED IN INSPECTOR


	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
	void OnCollisionEnter(Collision other) {
		if(other.transform.tag== "MidShield"){
			Debug.Log ("MidShield Activated");
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			audio.clip = shieldPickUpAudioClip;
			audio.Play();

			// With no shield active, the pickup starts a MidShield. With a shield already up, it
			// adds 33 to the static shieldHealth instead and leaves the current shield type as it
			// is. Low and High pickups follow the same rule with 20 and 45.
			if (!GameManager.shieldEnabled){
				gameManagerObject.GetComponent<GameManager>().activateShield(GameManager.ShieldType.MidShield);
				}
			else {
			// For example, a shield at 50 becomes 83 after this pickup.
			GameManager.shieldHealth += 33;
			}
			
			Destroy (other.gameObject);
		}	

		else if(other.transform.tag == "LowShield"){
			Debug.Log ("LowShield Activated");
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			audio.clip = shieldPickUpAudioClip;
			audio.Play();



					if (!GameManager.shieldEnabled){
						gameManagerObject.GetComponent<GameManager>().activateShield(GameManager.ShieldType.LowShield);
					}
					else {
						GameManager.shieldHealth += 20;
					}

					Destroy (other.gameObject);
				}	




		
		else if(other.transform.tag== "HighShield"){
			Debug.Log ("HighShield Activated");
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			audio.clip = shieldPickUpAudioClip;
			audio.Play();
			if (!GameManager.shieldEnabled){
				gameManagerObject.GetComponent<GameManager>().activateShield(GameManager.ShieldType.HighShield);
			}
			else {
				GameManager.shieldHealth += 45;
			}
			
			Destroy (other.gameObject);
		}		
		
		else if(other.transform.tag== "DoubleShotUpgrade"){
			Debug.Log ("DoubleShot Activated");
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			audio.clip = upgradePickupAudioClip;
			audio.Play();
			// The double and triple shot pickups share upgradePickupAudioClip and differ only in
			// the ShotUpgrade value they pass.
			gameManagerObject.GetComponent<GameManager>().upgradeShot(GameManager.ShotUpgrade.DoubleShot);
			
			Destroy (other.gameObject);
		}	
		
		
		else if(other.transform.tag== "FireRateBoost"){
			Debug.Log ("FireRate Increased!");
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			audio.clip = rateIncreasePickupAudioClip;
			audio.Play();
			// The fire rate and missile rate boosts share rateIncreasePickupAudioClip but call
			// separate GameManager methods.
			gameManagerObject.GetComponent<GameManager>().increaseShotFireRate();
			Destroy (other.gameObject);	
		}	
		else if(other.transform.tag== "HealthPackage"){
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			audio.clip = healthPickupAudioClip;
			audio.Play();
			gameManagerObject.GetComponent<GameManager>().replenishHealth();
			Destroy (other.gameObject);	
		}

		else if(other.transform.tag== "MissileRateBoost"){
			Debug.Log ("Missile Rate Increased!");
			audio.clip = rateIncreasePickupAudioClip;
			audio.Play();
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			gameManagerObject.GetComponent<GameManager>().increaseMissileFireRate();
			Destroy (other.gameObject);	
		}

		else if(other.transform.tag== "SatelliteUpgrade"){
			Debug.Log ("Satellite Activated!");
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			audio.clip = satelliteUpgradePickUpAudioClip;
			audio.Play();
			gameManagerObject.GetComponent<GameManager>().activateSatellite();
			Destroy (other.gameObject);	
		}
		else if(other.transform.tag== "TripleShotUpgrade"){
			Debug.Log ("Triple Shot Activated!");
			audio.clip = upgradePickupAudioClip;
			audio.Play();
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			gameManagerObject.GetComponent<GameManager>().upgradeShot(GameManager.ShotUpgrade.TripleShot);
			Destroy (other.gameObject);}
		else if(other.transform.tag== "PowerBombItem"){
			// The power bomb pickup reuses the rate-increase clip and logs nothing.
			audio.clip = rateIncreasePickupAudioClip;
			audio.Play();
			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			gameManagerObject.GetComponent<GameManager>().pickUpPowerBomb();
			Destroy (other.gameObject);			
		}
	}		
}
