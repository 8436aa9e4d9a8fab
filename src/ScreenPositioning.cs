/*
 * At Start, places this transform through ScreenPlacementExtension using the chosen screenPosition
 * and the x and y offsets.
 */
using UnityEngine;

public class ScreenPositioning : MonoBehaviour {

	public ScreenPosition screenPosition;
	public float yOffset;
	public float xOffset;

	
	void Start () {
		ScreenPlacementExtension.ScreenPlacement(transform, screenPosition, new Vector2(xOffset, yOffset));
	}

	void Update () {
	
	}
}
