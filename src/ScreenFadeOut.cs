/*
 * After a 4.5 second delay, the black overlay's alpha rises by 0.01 from alphaValue every 0.05
 * seconds, while the logo's alpha drops by 0.01, so the logo fades out behind black.
 */
using UnityEngine;

public class ScreenFadeOut : MonoBehaviour {
	public float alphaValue = 1;
	public float logoAlphaValue;
	public GUITexture blackTexture;
	public GUITexture logoTexture;
	private Color logoColor;
	private Color guiTextureColor;

	void Start () {
		InvokeRepeating ("increaseTransparency", 4.5f, 0.05f);
		InvokeRepeating ("decreaseTransparency", 4.5f, 0.05f);
	}
	void Update () {
	}
	/// <summary>
	/// Raises the black overlay's alpha, while increaseTransparency below lowers the logo's.
	/// </summary>
	private void decreaseTransparency(){
		guiTextureColor = new Color(blackTexture.color.r, blackTexture.color.g, blackTexture.color.b, alphaValue);
		alphaValue += 0.01f;
		blackTexture.color = guiTextureColor;
	}
	private void increaseTransparency(){
		logoColor = new Color(logoTexture.color.r, logoTexture.color.g, logoTexture.color.b, logoAlphaValue);
		logoAlphaValue -= 0.01f;
		logoTexture.color = logoColor;
	}
}
