/*
 * Bobs the object around its starting local position: every 0.05 seconds after a 0.1 second delay,
 * animateSatellite advances an x cycle and a shorter y cycle, and each axis snaps back to the
 * cached start when its counter wraps.
 */
using UnityEngine;

public class SatelliteMovement : MonoBehaviour {
	private int xMoveCount, yMoveCount;
	private Vector3 transformLocalPos;
	
	void Start () {
		InvokeRepeating ("animateSatellite", 0.1f, 0.05f);
		// This runs right after InvokeRepeating, but the first call comes 0.1 seconds later, so
		// the position cached here is still unmoved.
		transformLocalPos = transform.localPosition;
	}

	void Update () {
	}
	
	private void animateSatellite(){
		// Steps 0–29 move +0.04 each (+1.2 total), and steps 30–59 move −0.04 each (−1.2 total).
		// Step 60 still re-snaps x, which removes float drift.
		if(xMoveCount < 30){
			transform.localPosition = new Vector3(transform.localPosition.x + 0.04f, transform.localPosition.y, transform.localPosition.z);
		}else if(xMoveCount >= 30 && xMoveCount < 60){
			transform.localPosition = new Vector3(transform.localPosition.x - 0.04f, transform.localPosition.y, transform.localPosition.z);
		}else if(xMoveCount >= 60){
			xMoveCount = 0;
			transform.localPosition = new Vector3(transformLocalPos.x, transform.localPosition.y, transform.localPosition.z);
		}
		// Y rises 0.02 for 15 steps (+0.3), then falls 0.02 for 15 steps (−0.3); at count 30 the
		// counter resets and y snaps to the cached value.
		if(yMoveCount < 15){
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.02f, transform.localPosition.z);
		}else if(yMoveCount >= 15 && yMoveCount < 30){
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 0.02f, transform.localPosition.z);
		}else if(yMoveCount >= 30){
			yMoveCount = 0;
			transform.localPosition = new Vector3(transform.localPosition.x, transformLocalPos.y, transform.localPosition.z);
		}
		yMoveCount++;
		xMoveCount++;
	}
}
