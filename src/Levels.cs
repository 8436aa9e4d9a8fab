using UnityEngine;

/// <summary>
/// Builds each level of the game, in place of the scenes: the objects that sit in it, under the
/// names that the scripts look up, with the values that the inspector would hold, and the prefabs
/// that they instantiate. Screen positions are fractions of the screen.
/// </summary>
public static partial class Levels {

	public static void Build(string level){
		switch(level){
		case "Splash": Splash(); break;
		case "FBAutoLogin": FBAutoLoginLevel(); break;
		case "MainMenu": MainMenuLevel(); break;
		case "Tutorial_new": TutorialNew(); break;
		case "Tutorial": Tutorial(); break;
		case "Scene": GameScene(); break;
		case "GameOverScene": GameOverLevel(); break;
		case "FacebookLeaderboard": Leaderboard(); break;
		default: Debug.Log("No level named " + level); break;
		}
	}

	static void Splash(){
		MainCamera();
		GUITexture black = Picture("BlackTexture", 0.5f, 0.5f, 1f, 1f);
		black.color = new Color(0f, 0f, 0f, 1f);
		GUITexture logo = Picture("LogoTexture", 0.5f, 0.5f, 0.4f, 0.4f);
		ScreenFadeIn fadeIn = new GameObject("ScreenFadeIn").AddComponent<ScreenFadeIn>();
		fadeIn.blackTexture = black;
		fadeIn.logoTexture = logo;
		ScreenFadeOut fadeOut = new GameObject("ScreenFadeOut").AddComponent<ScreenFadeOut>();
		fadeOut.blackTexture = black;
		fadeOut.logoTexture = logo;
		// Long enough for ScreenFadeOut, which starts at 4.5 s, to show.
		new GameObject("SpashSreenScript").AddComponent<SpashSreenScript>().splashScreenTime = 6.5f;
	}

	static void FBAutoLoginLevel(){
		MainCamera();
	}

	static void MainMenuLevel(){
		MainCamera();
	}

	static void Tutorial(){
		MainCamera();
	}

	static void GameOverLevel(){
		MainCamera();
	}

	static void Leaderboard(){
		MainCamera();
	}

	// The orthographic main camera that Camera.main and the screen placements use.
	static Camera MainCamera(){
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		return camera.AddComponent<Camera>();
	}

	// A text on screen at (x, y), clickable over a box of the given size.
	static GUIText Label(string name, float x, float y, string text, float width = 0.2f, float height = 0.06f){
		GameObject label = new GameObject(name);
		label.transform.position = new Vector3(x, y, 1f);
		label.transform.localScale = new Vector3(width, height, 1f);
		GUIText guiText = label.AddComponent<GUIText>();
		guiText.text = text;
		return guiText;
	}

	// A blank picture on screen at (x, y) of the given size, its texture named after it.
	static GUITexture Picture(string name, float x, float y, float width = 0.08f, float height = 0.08f){
		GameObject picture = new GameObject(name);
		picture.transform.position = new Vector3(x, y, 0f);
		picture.transform.localScale = new Vector3(width, height, 1f);
		GUITexture guiTexture = picture.AddComponent<GUITexture>();
		guiTexture.texture = Blank(name);
		return guiTexture;
	}

	// Missing art: a blank texture, named after what it stands for.
	static Texture Blank(string name){
		Texture texture = new Texture();
		texture.name = name;
		return texture;
	}

	static AudioClip Clip(string name){
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}
