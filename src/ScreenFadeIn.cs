/*
 * Fades in from black: every 0.05 seconds the black overlay's alpha drops by 0.01 from 1, while
 * the logo's alpha rises by 0.01 from logoAlphaValue.
 */
using UnityEngine;

public class ScreenFadeIn : MonoBehaviour {
	public float alphaValue = 1;
	public float logoAlphaValue;
	public GUITexture blackTexture;
	public GUITexture logoTexture;
	private Color logoColor;
	private Color guiTextureColor;

	void Start () {
		InvokeRepeating ("increaseTransparency", 0.0f, 0.05f);
		InvokeRepeating ("decreaseTransparency", 0.0f, 0.05f);
		Debug.Log ("script running");
	}

	void Update () {
	}
	private void increaseTransparency(){
		// The color is built before alpha is decremented, so the first tick applies alpha 1 and
		// the overlay reaches 0 after 100 ticks, or 5 seconds.
		guiTextureColor = new Color(blackTexture.color.r, blackTexture.color.g, blackTexture.color.b, alphaValue);
		alphaValue -= 0.01f;
		blackTexture.color = guiTextureColor;
	}
	private void decreaseTransparency(){
		logoColor = new Color(logoTexture.color.r, logoTexture.color.g, logoTexture.color.b, logoAlphaValue);
		logoAlphaValue += 0.01f;
		logoTexture.color = logoColor;
	}
}
