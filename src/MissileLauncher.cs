/*
 * Spawns copies of the missile rigidbody at this launcher's position and rotation on a repeating
 * timer whose period is GameManager.missilePeriod, and only while the GameManager allows missiles.
 */
using UnityEngine;

public class MissileLauncher : MonoBehaviour 
{

    public Rigidbody missile;
    public float missileInterval;
    float nextFire;
    GameObject gameManagerObject;
    
    
    
	// Use this for initialization
	void Start () 
    {
        gameManagerObject = GameObject.Find("GameManagerObject");
        configureMissileFire();
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        
		
	}

    /// <summary>
    /// InvokeRepeating keeps the period it started with, so a new period needs a cancel and
    /// restart.
    /// </summary>
    public void updateMissilePeriod()
    {
        CancelInvoke("fireMissile");
        configureMissileFire();
    }

    public void configureMissileFire()
    {
        if (gameManagerObject.GetComponent<GameManager>().missileAllowed)
        {
            InvokeRepeating("fireMissile", 0.001f, GameManager.missilePeriod);
        }
    }

    



    void fireMissile()
    {
        if (gameManagerObject.GetComponent<GameManager>().missileAllowed)
        {
            Rigidbody missileClone;
            missileClone = Instantiate(missile, transform.position, transform.rotation) as Rigidbody;
        }
    }
    
}
