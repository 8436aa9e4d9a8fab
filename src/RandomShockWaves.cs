/*
 * Every 1.2 seconds from the start, passes ScreenPosition.Middle and a random offset (x within
 * ±500, y within ±300) to ScreenPlacement on this transform, then spawns an unrotated shockWave at
 * the resulting position.
 */
using UnityEngine;

public class RandomShockWaves : MonoBehaviour {

    public GameObject shockWave;
    private int x;
    ScreenPosition shockwaveScreenPosition;
	// Use this for initialization
	void Start () {
        InvokeRepeating("createRandomShockWave", 0f, 1.2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void createRandomShockWave()
    {
        shockwaveScreenPosition = ScreenPosition.Middle;
        transform.ScreenPlacement(shockwaveScreenPosition, new Vector3(Random.Range(-500f, 500f), Random.Range(-300f, 300f)));

        Instantiate(shockWave, transform.position, Quaternion.identity);
    }

}
