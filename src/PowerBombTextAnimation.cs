/*
 * Once animateTextColor is called, the attached GUIText's color channels rise and its pixel offset
 * shifts right every 0.1 seconds. stopTextColorAnimation resets the offset to zero and cancels the
 * repetition.
 */
using UnityEngine;

public class PowerBombTextAnimation : MonoBehaviour {
	private Color textColor = Color.white;
	private float r, g, b;
	void Start () {
	}

	void Update () {
	}
	public void animateTextColor(){
		InvokeRepeating ("changeTextColor", 0.0f, 0.1f);
	}
	private void changeTextColor(){
		// The channels keep accumulating across calls: after one call r, g and b are 1, 5 and 8.
		r += 1.0f;
		g += 5.0f;
		b += 8.0f;
		
		textColor.r = r;
		textColor.g = g;
		textColor.b = b;
		
		gameObject.guiText.color = textColor;

		gameObject.guiText.pixelOffset = new Vector2(guiText.pixelOffset.x + 0.05f, guiText.pixelOffset.y);
	}
	public void stopTextColorAnimation(){
		gameObject.guiText.pixelOffset = new Vector2 (0, 0);
		CancelInvoke ("changeTextColor");
	}
}
