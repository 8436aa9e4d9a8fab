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
		FBAutoLogin autoLogin = new GameObject("FBAutoLogin").AddComponent<FBAutoLogin>();
		autoLogin.connectingToFacebookText = Label("ConnectingToFacebookText", 0.5f, 0.5f, "Connecting to Facebook...", 0.4f);
	}

	static void MainMenuLevel(){
		MainCamera();
		// The black cover, faded away by MainMenuFadeIn, hidden at once by MainMenu after a reset.
		GUITexture black = Picture("BlackTexture", 0.5f, 0.5f, 1f, 1f);
		black.color = new Color(0f, 0f, 0f, 1f);
		new GameObject("MainMenuFadeIn").AddComponent<MainMenuFadeIn>().blackTexture = black;

		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		menu.blackTexture = black;
		menu.highScore_Barrel = Label("HighScore_Barrel", 0.5f, 0.72f, "HighScore: 0", 0.3f);
		menu.start = Label("Start", 0.5f, 0.6f, "Start");
		menu.launchTutorial = Label("LaunchTutorial", 0.5f, 0.5f, "Tutorial");
		menu.leaderBoardText = Label("LeaderBoardText", 0.5f, 0.4f, "Leaderboard");
		menu.exit = Label("Exit", 0.5f, 0.3f, "Exit");
		menu.exit_and_LogOff = Label("Exit_and_LogOff", 0.5f, 0.2f, "Exit & Log Off", 0.3f);
		menu.noInternetConnectionText = Label("NoInternetConnectionText", 0.5f, 0.1f, "No internet connection", 0.4f);
		menu.noInternetConnectionText.enabled = false;
		menu.facebookLogin = Picture("FacebookLogin", 0.85f, 0.6f, 0.16f, 0.08f);
		menu.bragTexture = Picture("BragTexture", 0.85f, 0.45f, 0.16f, 0.08f);
		menu.facebookFollowButton = Picture("FacebookFollowButton", 0.1f, 0.15f);
		menu.twitterFollowButton = Picture("TwitterFollowButton", 0.2f, 0.15f);
		MenuSoundControl();

		new GameObject("AdsObject").AddComponent<BannerADScript>();

		// A shockwave effect that clears itself before the next one.
		GameObject shockWave = Engine.Prefab("ShockWave");
		shockWave.AddComponent<TimedDestroy>().timeToLive = 1.2f;
		new GameObject("RandomShockWaves").AddComponent<RandomShockWaves>().shockWave = shockWave;

		Picture("Logo", 0.5f, 0.88f).gameObject.AddComponent<GUIAspectRatioScale>();
	}

	static void Tutorial(){
		MainCamera();
		MenuSoundControl();
		ToggleTutorial tutorial = new GameObject("ToggleTutorial").AddComponent<ToggleTutorial>();
		// Each page is shown by a tap, one at a time.
		tutorial.gameControls = Picture("GameControls", 0.25f, 0.7f, 0.3f, 0.3f);
		tutorial.gameHUD = Picture("GameHUD", 0.75f, 0.7f, 0.3f, 0.3f);
		tutorial.gamePickups = Picture("GamePickups", 0.25f, 0.3f, 0.3f, 0.3f);
		tutorial.holdingDeviceTexture = Picture("HoldingDeviceTexture", 0.75f, 0.3f, 0.3f, 0.3f);
		tutorial.gameControls.enabled = false;
		tutorial.gameHUD.enabled = false;
		tutorial.gamePickups.enabled = false;
		tutorial.holdingDeviceTexture.enabled = false;
		tutorial.instructions = Label("Instructions", 0.5f, 0.5f, "Tap to continue");
	}

	static void GameOverLevel(){
		MainCamera();
		// First, so that it reads the records before NewHighScore and SurvivalTimeScript raise them.
		GameObject sound = new GameObject("GameOverSoundScript");
		sound.AddComponent<AudioSource>();
		GameOverSoundScript soundScript = sound.AddComponent<GameOverSoundScript>();
		soundScript.gameOver = Clip("GameOver");
		soundScript.newHighScore = Clip("NewHighScore");
		Label("GameOver", 0.5f, 0.7f, "Score: 0").gameObject.AddComponent<GameOver>();
		Label("SurvivalTimeScript", 0.5f, 0.4f, "Survival Time 0:00", 0.3f).gameObject.AddComponent<SurvivalTimeScript>();
		NewHighScore newHighScore = new GameObject("NewHighScore").AddComponent<NewHighScore>();
		newHighScore.survivalScoreText = Label("SurvivalScoreText", 0.5f, 0.6f, "Survival Score: 0", 0.3f);
		newHighScore.totalScoreText = Label("TotalScoreText", 0.5f, 0.5f, "Total Score: 0", 0.3f);
		newHighScore.survivalTimePower = 1.5;
		newHighScore.robotExplosion = Engine.Prefab("RobotExplosion");
		newHighScore.fireWorks = Engine.Prefab("FireWorks");
	}

	static void Leaderboard(){
		MainCamera();
		FacebookLeaderBoard3_0 leaderboard = new GameObject("FacebookLeaderBoard3_0").AddComponent<FacebookLeaderBoard3_0>();
		leaderboard.loadingText = Label("LoadingText", 0.5f, 0.5f, "Loading...");
		leaderboard.backToMainMenu = Label("BackToMainMenu", 0.9f, 0.93f, "Back");
		leaderboard.leaderboardTitleFont = new Font();
		leaderboard.leaderboardTitleFont.name = "LeaderboardTitleFont";
		leaderboard.leaderboardPlayerNameFont = new Font();
		leaderboard.leaderboardPlayerNameFont.name = "LeaderboardPlayerNameFont";
	}

	// The menu music and its toggles, kept across levels as a single instance: the toggles are its
	// children, so they stay with it. A level that leaves for the game destroys it.
	static void MenuSoundControl(){
		GameObject sound = new GameObject("MainMenuSoundControl");
		sound.AddComponent<AudioSource>().clip = Clip("MenuMusic");
		MainMenuSoundControl soundControl = sound.AddComponent<MainMenuSoundControl>();
		soundControl.gameMusicControl = Picture("GameMusicControl", 0.9f, 0.1f);
		soundControl.soundEffectsControl = Picture("SoundEffectsControl", 0.8f, 0.1f);
		soundControl.gameMusicControl.transform.parent = sound.transform;
		soundControl.soundEffectsControl.transform.parent = sound.transform;
		soundControl.muteMusicTexture = Blank("MuteMusicTexture");
		soundControl.unMuteMusicTexture = Blank("UnMuteMusicTexture");
		soundControl.muteSoundEffectsTexture = Blank("MuteSoundEffectsTexture");
		soundControl.unMuteSoundEffectsTexture = Blank("UnMuteSoundEffectsTexture");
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
