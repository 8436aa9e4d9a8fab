/*
 * Fades a black overlay out: every 0.05 seconds the alpha drops by 0.01, so from 1.0 it reaches
 * zero after about 100 steps (five seconds), and Update then cancels the repeat once alpha falls
 * below zero.
 */
using UnityEngine;

public class MainMenuFadeIn : MonoBehaviour {

    //Public
    public GUITexture blackTexture;

    //Private
    private Color guiTextureColor;
    public float alphaValue = 1.0f;

    // Use this for initialization
    void Start () {
        InvokeRepeating("increaseTransparency", 0, 0.05f);
	}

    // Update is called once per frame
    void Update()
    {
        if (alphaValue < 0.0f)
        {
            CancelInvoke("increaseTransparency");
        }
    }

    private void increaseTransparency()
    {
        guiTextureColor = new Color(blackTexture.color.r, blackTexture.color.g, blackTexture.color.b, alphaValue);
        alphaValue = alphaValue - 0.01f;
        blackTexture.color = guiTextureColor;
    }


}
