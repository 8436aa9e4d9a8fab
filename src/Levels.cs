/*
 * `Build` turns a level name into that level's objects. It makes live objects with `new
 * GameObject` and prefabs with `Engine.Prefab`, then assigns them to the fields of the scripts
 * that use them. Small helpers make each recurring kind of object: labels, pictures, hidden pages,
 * blank textures and clips, physics bodies, explosions and shots. Each level method therefore
 * reads as a list of what the level holds. In places the order of creation matters, for example
 * the camera before anything that places itself through `Camera.main`.
 */
using UnityEngine;

/// <summary>
/// Builds each level of the game, in place of the scenes: the objects that sit in it, under the
/// names that the scripts look up, with the values that the inspector would hold, and the prefabs
/// that they instantiate. Screen positions are fractions of the screen.
/// </summary>
public static class Levels {

	/// <summary>
	/// The names are the level names the scripts load, with "Scene" building the game itself. An
	/// unknown name only logs a message, leaving the level empty apart from what was already there.
	/// </summary>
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
		// A full-screen cover and a logo covering 40% of each side, both centred.
		GUITexture black = Picture("BlackTexture", 0.5f, 0.5f, 1f, 1f);
		// Black at alpha 1 is fully opaque, so the splash opens on black.
		black.color = new Color(0f, 0f, 0f, 1f);
		GUITexture logo = Picture("LogoTexture", 0.5f, 0.5f, 0.4f, 0.4f);
		ScreenFadeIn fadeIn = new GameObject("ScreenFadeIn").AddComponent<ScreenFadeIn>();
		// Both fade scripts are given the same two textures, so the fade out takes over where the
		// fade in left them.
		fadeIn.blackTexture = black;
		fadeIn.logoTexture = logo;
		ScreenFadeOut fadeOut = new GameObject("ScreenFadeOut").AddComponent<ScreenFadeOut>();
		fadeOut.blackTexture = black;
		fadeOut.logoTexture = logo;
		// The fade out starts from the clear cover and the full logo.
		fadeOut.alphaValue = 0f;
		fadeOut.logoAlphaValue = 1f;
		// Long enough for ScreenFadeOut, which starts at 4.5 s, to show.
		new GameObject("SpashSreenScript").AddComponent<SpashSreenScript>().splashScreenTime = 6.5f;
	}

	static void FBAutoLoginLevel(){
		MainCamera();
		FBAutoLogin autoLogin = new GameObject("FBAutoLogin").AddComponent<FBAutoLogin>();
		// The label is wider than the default 0.2 to fit its longer text.
		autoLogin.connectingToFacebookText = Label("ConnectingToFacebookText", 0.5f, 0.5f, "Connecting to Facebook...", 0.4f);
	}

	static void MainMenuLevel(){
		MainCamera();
		// The black cover, faded away by MainMenuFadeIn, hidden at once by MainMenu after a reset.
		GUITexture black = Picture("BlackTexture", 0.5f, 0.5f, 1f, 1f);
		black.color = new Color(0f, 0f, 0f, 1f);
		// `MainMenuFadeIn` and `MainMenu` share this one black texture.
		new GameObject("MainMenuFadeIn").AddComponent<MainMenuFadeIn>().blackTexture = black;

		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		menu.blackTexture = black;
		// The menu's labels stand in a column at x 0.5, stepping down by 0.1 or 0.12 from 0.72 to
		// 0.1. The longer texts get boxes wider than the default.
		menu.highScore_Barrel = Label("HighScore_Barrel", 0.5f, 0.72f, "HighScore: 0", 0.3f);
		menu.start = Label("Start", 0.5f, 0.6f, "Start");
		menu.launchTutorial = Label("LaunchTutorial", 0.5f, 0.5f, "Tutorial");
		menu.leaderBoardText = Label("LeaderBoardText", 0.5f, 0.4f, "Leaderboard");
		menu.exit = Label("Exit", 0.5f, 0.3f, "Exit");
		menu.exit_and_LogOff = Label("Exit_and_LogOff", 0.5f, 0.2f, "Exit & Log Off", 0.3f);
		menu.noInternetConnectionText = Label("NoInternetConnectionText", 0.5f, 0.1f, "No internet connection", 0.4f);
		// The label starts disabled.
		menu.noInternetConnectionText.enabled = false;
		// The two Facebook pictures sit to the right of the column. The follow buttons use the
		// default 0.08 size in the lower left.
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

		// `GUIAspectRatioScale` is added to the logo picture's object.
		Picture("Logo", 0.5f, 0.88f).gameObject.AddComponent<GUIAspectRatioScale>();
	}

	static void Tutorial(){
		MainCamera();
		MenuSoundControl();
		// The `ToggleTutorial` script's four pages are the four quarters of the screen, each 0.3
		// by 0.3. All start disabled, leaving only the centred instruction label visible.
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
		// The `GameOver` and `SurvivalTimeScript` scripts sit on the labels they belong to.
		Label("GameOver", 0.5f, 0.7f, "Score: 0").gameObject.AddComponent<GameOver>();
		Label("SurvivalTimeScript", 0.5f, 0.4f, "Survival Time 0:00", 0.3f).gameObject.AddComponent<SurvivalTimeScript>();
		NewHighScore newHighScore = new GameObject("NewHighScore").AddComponent<NewHighScore>();
		newHighScore.survivalScoreText = Label("SurvivalScoreText", 0.5f, 0.6f, "Survival Score: 0", 0.3f);
		newHighScore.totalScoreText = Label("TotalScoreText", 0.5f, 0.5f, "Total Score: 0", 0.3f);
		// The power is a double, unlike the float fields elsewhere.
		newHighScore.survivalTimePower = 1.5;
		newHighScore.robotExplosion = Engine.Prefab("RobotExplosion");
		newHighScore.fireWorks = Engine.Prefab("FireWorks");
	}

	static void Leaderboard(){
		MainCamera();
		FacebookLeaderBoard3_0 leaderboard = new GameObject("FacebookLeaderBoard3_0").AddComponent<FacebookLeaderBoard3_0>();
		leaderboard.loadingText = Label("LoadingText", 0.5f, 0.5f, "Loading...");
		leaderboard.backToMainMenu = Label("BackToMainMenu", 0.9f, 0.93f, "Back");
		// The fonts are plain `Font` objects, told apart only by their names.
		leaderboard.leaderboardTitleFont = new Font();
		leaderboard.leaderboardTitleFont.name = "LeaderboardTitleFont";
		leaderboard.leaderboardPlayerNameFont = new Font();
		leaderboard.leaderboardPlayerNameFont.name = "LeaderboardPlayerNameFont";
	}

	// The menu music and its toggles, kept across levels as a single instance: the toggles are its
	// children, so they stay with it. A level that leaves for the game destroys it.
	static void MenuSoundControl(){
		GameObject sound = new GameObject("MainMenuSoundControl");
		// The menu music clip goes on the same object as its control script.
		sound.AddComponent<AudioSource>().clip = Clip("MenuMusic");
		MainMenuSoundControl soundControl = sound.AddComponent<MainMenuSoundControl>();
		soundControl.gameMusicControl = Picture("GameMusicControl", 0.9f, 0.1f);
		soundControl.soundEffectsControl = Picture("SoundEffectsControl", 0.8f, 0.1f);
		// The toggles are parented after creation.
		soundControl.gameMusicControl.transform.parent = sound.transform;
		soundControl.soundEffectsControl.transform.parent = sound.transform;
		// The four mute and unmute textures are loose textures, not on screen. Only the two toggle
		// pictures are shown.
		soundControl.muteMusicTexture = Blank("MuteMusicTexture");
		soundControl.unMuteMusicTexture = Blank("UnMuteMusicTexture");
		soundControl.muteSoundEffectsTexture = Blank("MuteSoundEffectsTexture");
		soundControl.unMuteSoundEffectsTexture = Blank("UnMuteSoundEffectsTexture");
	}

	// The orthographic main camera that Camera.main and the screen placements use.
	static Camera MainCamera(){
		GameObject camera = new GameObject("Main Camera");
		// The tag is what `Camera.main` looks for. The camera stands 10 units back from the z = 0
		// plane where the bodies are placed.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		return camera.AddComponent<Camera>();
	}

	// A text on screen at (x, y), clickable over a box of the given size.
	static GUIText Label(string name, float x, float y, string text, float width = 0.2f, float height = 0.06f){
		GameObject label = new GameObject(name);
		// Labels get z 1 and pictures z 0. The box's width and height are carried in the x and y
		// scale.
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
		// The texture shares the object's name, so screen output names a picture by what it shows.
		guiTexture.texture = Blank(name);
		return guiTexture;
	}

	// Missing art: a blank texture, named after what it stands for.
	static Texture Blank(string name){
		Texture texture = new Texture();
		texture.name = name;
		return texture;
	}

	// A sound that its script plays when the time comes, not when the level opens.
	static void ScriptSound(GameObject owner, string clip){
		AudioSource source = owner.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		// With `playOnAwake` off, the clip waits for its script.
		source.playOnAwake = false;
	}

	static AudioClip Clip(string name){
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}


	static void TutorialNew(){
		MainCamera();
		MenuSoundControl();
		// An empty object under this name, with no script on it.
		new GameObject("GameManagerObject");

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		// The tutorial robot has the same four parts as the game's player but runs `MovePlayer`
		// instead of `ControlRobot`, and has no `AudioSource`.
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<Renderer>();
		player.AddComponent<Animator>();
		MovePlayer move = player.AddComponent<MovePlayer>();
		// The lesson names, in the order given.
		move.tutorialContainer = new[] { "runNavigationTutorial", "runJumpTutorial", "powerBombTutorial",
			"noDamageCountdownTutorial", "airSupportTutorial", "pickUpsTutorial" };
		// The robot stands on the right and faces left, where the barrels come from.
		move.screenPosition = ScreenPosition.LowerRight;
		// The tutorial robot moves at half the game's 0.1 per frame and shoots at half its rate,
		// 0.2 s against 0.1 s.
		move.movementPerFrame = 0.05f;
		move.jumpForce = 8f;
		move.shotInterval = 0.2f;
		// The muzzle is 0.8 to the left because this robot faces left. In the game it is 0.8 to
		// the right.
		move.shotSpawnPoint = Offset(player, "ShotSpawnPoint", -0.8f, 0.5f).transform;
		FireShot_Tutorial shot = Shot("Shot").AddComponent<FireShot_Tutorial>();
		shot.shotVelocity = 15f;
		move.shot = shot.rigidbody;

		GameObject barrel = BodyPrefab("Barrel", "Explosive");
		BarrelExplode_Tutorial explode = barrel.AddComponent<BarrelExplode_Tutorial>();
		// One prefab serves three roles. With damage 0, `ExplosionPrefab` adds no
		// `ExplosionCollisions`, so no tutorial explosion has a damage script.
		explode.explosion = explode.detonation = explode.airStrikeHitExplosion = ExplosionPrefab("Explosion", 0);
		explode.shotImpactExplosion = ExplosionPrefab("ShotImpactExplosion", 0);
		// The impact explosion gets the ShotExplosion tag, as in the game's barrel.
		explode.shotImpactExplosion.tag = "ShotExplosion";
		explode.detonationDamage = 10;
		move.explosiveBarrel = barrel;
		move.hazardSpawnPosition = new GameObject("HazardSpawnPosition");
		// Barrels start low on the left at (-8, -3) with velocity (4, 3), up and to the right.
		move.hazardSpawnPosition.transform.position = new Vector3(-8f, -3f, 0f);
		move.hazardVelocity = new Vector3(4f, 3f, 0f);

		// The touch controls, lit in turn by the lessons.
		move.leftNormal = Blank("LeftNormal");
		move.leftIndicate = Blank("LeftIndicate");
		move.rightNormal = Blank("RightNormal");
		move.rightIndicate = Blank("RightIndicate");
		move.jumpButtonNormal = Blank("JumpButtonNormal");
		move.jumpButtonIndicate = Blank("JumpButtonIndicate");
		move.leftArrow = Picture("LeftArrow", 0.07f, 0.1f, 0.1f, 0.15f);
		move.rightArrow = Picture("RightArrow", 0.2f, 0.1f, 0.1f, 0.15f);
		move.jumpButton = Picture("JumpButton", 0.93f, 0.1f, 0.1f, 0.15f);
		// Each control starts with its normal texture. The indicate textures are only held by the
		// script.
		move.leftArrow.texture = move.leftNormal;
		move.rightArrow.texture = move.rightNormal;
		move.jumpButton.texture = move.jumpButtonNormal;
		move.navigationTexture = Blank("NavigationTexture");

		// The lessons' pages and arrows, hidden until their lesson shows them.
		move.tutorialTopic = Label("TutorialTopic", 0.5f, 0.93f, "", 0.3f, 0.06f);
		move.tutorialTopic.enabled = false;
		move.topicExplanation = Page("TopicExplanation", 0.14f, 0.74f);
		move.jumpingExplanation = Page("JumpingExplanation", 0.38f, 0.74f);
		move.powerBombExplanation_1 = Page("PowerBombExplanation_1", 0.62f, 0.74f);
		move.powerBombExplanation_2 = Page("PowerBombExplanation_2", 0.86f, 0.74f);
		move.airSupportExplanation_0 = Page("AirSupportExplanation_0", 0.14f, 0.62f);
		move.airSupportExplanation_1 = Page("AirSupportExplanation_1", 0.38f, 0.62f);
		move.airSupportExplanation_2 = Page("AirSupportExplanation_2", 0.62f, 0.62f);
		move.noDamageCountDownExplanation = Page("NoDamageCountDownExplanation", 0.86f, 0.62f);
		move.pickUpsTexture = Page("PickUpsTexture", 0.14f, 0.5f);
		move.holdingDeviceTutorialTexture = Page("HoldingDeviceTutorialTexture", 0.38f, 0.5f);
		// The lesson arrows are small, 0.05 by 0.06, in a row at y 0.4.
		move.navigationTutorialArrow = Page("NavigationTutorialArrow", 0.1f, 0.4f, 0.05f, 0.06f);
		move.jumpingTutorialArrow = Page("JumpingTutorialArrow", 0.2f, 0.4f, 0.05f, 0.06f);
		move.powerBombTutorialArrow = Page("PowerBombTutorialArrow", 0.3f, 0.4f, 0.05f, 0.06f);
		move.airSupportTutorialArrow = Page("AirSupportTutorialArrow", 0.4f, 0.4f, 0.05f, 0.06f);
		move.noDamageCountDownTutorialArrow = Page("NoDamageCountDownTutorialArrow", 0.5f, 0.4f, 0.05f, 0.06f);
		// The black cover behind the last page.
		move.blackTexture = Page("BlackTexture", 0.5f, 0.5f, 1f, 1f);
		move.blackTexture.color = new Color(0f, 0f, 0f, 1f);

		// The menu after each lesson.
		move.replayText = Label("ReplayText", 0.3f, 0.28f, "Replay", 0.16f);
		move.nextTutorialText = Label("NextTutorialText", 0.5f, 0.28f, "Next", 0.16f);
		move.exitTutorialText = Label("ExitTutorialText", 0.7f, 0.28f, "Exit", 0.16f);

		GameObject managerObject = new GameObject("TutorialManager");
		// The `AirSupportReady` clip is set on the manager's own `AudioSource` with `playOnAwake`
		// off.
		ScriptSound(managerObject, "AirSupportReady");
		TutorialManager manager = managerObject.AddComponent<TutorialManager>();
		// The readiness label starts at "98.5%".
		manager.airSupportReadinessText = Label("AirSupportReadinessText", 0.08f, 0.85f, "98.5%", 0.1f, 0.05f);
		manager.airSupportNotReadyTexture = Picture("AirSupportNotReadyTexture", 0.18f, 0.85f, 0.06f, 0.08f);
		manager.airSupportReadyTexture = Picture("AirSupportReadyTexture", 0.26f, 0.85f, 0.06f, 0.08f);
	}

	// A hidden picture of a tutorial page.
	static GUITexture Page(string name, float x, float y, float width = 0.2f, float height = 0.1f){
		// The same as `Picture`, but disabled, and defaulting to 0.2 by 0.1.
		GUITexture page = Picture(name, x, y, width, height);
		page.enabled = false;
		return page;
	}


	static void GameScene(){
		// This comes first because `TouchButton` reads `Camera.main` to turn screen fractions into
		// world units.
		MainCamera();
		// The touch buttons come first, so that InputControls' raycast meets them before the floor.
		GUITexture leftButton = TouchButton("leftTouchButton", 0.07f, 0.1f);
		GUITexture rightButton = TouchButton("rightTouchButton", 0.2f, 0.1f);
		GUITexture jumpButton = TouchButton("jumpTouchButton", 0.93f, 0.1f);
		// The pause button is a plain picture with no world box.
		GUITexture pauseButton = Picture("TouchPauseTexture", 0.94f, 0.92f, 0.08f, 0.1f);

		// HUD
		GUIText scoreText = Label("ScoreText", 0.08f, 0.95f, "Score: 0", 0.14f, 0.05f);
		GUIText survivalTimeText = Label("SurvivalTimeText", 0.22f, 0.95f, "0:00", 0.1f, 0.05f);
		GUIText healthText = Label("HealthText", 0.34f, 0.95f, "100", 0.08f, 0.05f);
		GUIText shieldText = Label("ShieldText", 0.44f, 0.95f, "0", 0.08f, 0.05f);
		GUIText noDamageTimeText = Label("NoDamageTimeText", 0.54f, 0.95f, "40", 0.08f, 0.05f);
		GUIText countDownText = Label("ScoreMultiplyCountDownTimerText", 0.64f, 0.95f, "30", 0.08f, 0.05f);
		GUIText readinessText = Label("AirStrikeReadinessText", 0.08f, 0.85f, "0%", 0.1f, 0.05f);
		GUITexture notReadyTexture = Picture("AirStrikeNotReadyTexture", 0.18f, 0.85f, 0.06f, 0.08f);
		GUITexture readyTexture = Picture("AirStrikeReadyTexture", 0.26f, 0.85f, 0.06f, 0.08f);
		GUITexture powerBombTexture = Picture("PowerBombTexture", 0.36f, 0.85f, 0.06f, 0.08f);
		GUIText powerBombCountText = Label("PowerBombCountText", 0.44f, 0.85f, "x3", 0.06f, 0.05f);
		// The air strike score label starts empty but enabled. The power bomb one also starts
		// disabled.
		GUIText airStrikeScoreText = Label("AirStrikeScoreText", 0.5f, 0.55f, "", 0.1f, 0.05f);
		GUIText powerBombScoreText = Label("PowerBombScoreText", 0.75f, 0.5f, "", 0.1f, 0.05f);
		powerBombScoreText.enabled = false;

		// Pause menu, hidden until the game pauses.
		GUIText resumeText = Label("ResumeText", 0.22f, 0.64f, "Resume");
		GUIText retryText = Label("RetryText", 0.22f, 0.56f, "Retry");
		GUIText quitToMainMenuText = Label("QuitToMainMenuText", 0.22f, 0.48f, "Quit to Main Menu");
		GUIText quitText = Label("QuitText", 0.22f, 0.4f, "Quit");
		// The four pause menu labels start hidden together.
		resumeText.enabled = retryText.enabled = quitToMainMenuText.enabled = quitText.enabled = false;
		GUITexture musicControl = Picture("MusicControl", 0.17f, 0.3f, 0.08f, 0.1f);
		GUITexture soundEffectsControl = Picture("SoundEffectsControl", 0.27f, 0.3f, 0.08f, 0.1f);

		// Prefabs
		GameObject lowShield = ShieldPickup("LowShield", GameManager.ShieldType.LowShield);
		GameObject doubleShotUpgrade = BodyPrefab("DoubleShotUpgrade", "DoubleShotUpgrade");
		GameObject tripleShotUpgrade = BodyPrefab("TripleShotUpgrade", "TripleShotUpgrade");
		GameObject healthPackage = BodyPrefab("HealthPackage", "HealthPackage");
		GameObject satelliteUpgrade = BodyPrefab("SatelliteUpgrade", "SatelliteUpgrade");
		GameObject powerBombItem = BodyPrefab("PowerBombItem", "PowerBombItem");
		GameObject[] items = { lowShield, ShieldPickup("MidShield", GameManager.ShieldType.MidShield),
			ShieldPickup("HighShield", GameManager.ShieldType.HighShield), doubleShotUpgrade, tripleShotUpgrade,
			BodyPrefab("FireRateBoost", "FireRateBoost"), healthPackage, BodyPrefab("MissileRateBoost", "MissileRateBoost"),
			satelliteUpgrade, powerBombItem };
		GameObject barrel = Barrel(items);
		GameObject superHazard = BodyPrefab("SuperHazard", "SuperHazard");
		SuperHazardExplode superExplode = superHazard.AddComponent<SuperHazardExplode>();
		superExplode.explosion = ExplosionPrefab("SuperHazardExplosion", 0);
		// The super hazard's explosion hurts through `SuperHazardExplosionCollision` with damage
		// 10. Damage 0 keeps `ExplosionPrefab` from also adding `ExplosionCollisions`.
		superExplode.explosion.AddComponent<SuperHazardExplosionCollision>().explosionDamage = 10;
		superExplode.detonationDamage = 20;
		superExplode.detonationTime = 3f;
		// No drop chance is set here, so the field keeps `ItemSpawn`'s default of 0.1.
		superHazard.AddComponent<ItemSpawn>().items = items;

		// Player
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<Renderer>();
		player.AddComponent<Animator>();
		// The game's player adds an `AudioSource` that the tutorial robot lacks.
		player.AddComponent<AudioSource>();
		ControlRobot robot = player.AddComponent<ControlRobot>();
		robot.screenPosition = ScreenPosition.LowerMiddle;
		robot.movementPerFrame = 0.1f;
		robot.jumpForce = 8f;
		robot.shotInterval = 0.1f;
		// Both muzzles are 0.8 to the right. The double shot's is 0.2 higher, at 0.7.
		robot.shotSpawnPoint = Offset(player, "ShotSpawnPoint", 0.8f, 0.5f).transform;
		robot.doubleShotSpawnPoint = Offset(player, "DoubleShotSpawnPoint", 0.8f, 0.7f).transform;
		FireShot singleShot = Shot("Shot").AddComponent<FireShot>();
		FireDoubleShot doubleShot = Shot("DoubleShot").AddComponent<FireDoubleShot>();
		FireTripleShot tripleShot = Shot("TripleShot").AddComponent<FireTripleShot>();
		// All three shot kinds fly at 15.
		singleShot.shotVelocity = doubleShot.shotVelocity = tripleShot.shotVelocity = 15f;
		// The robot keeps the shots' `Rigidbody` components, not their objects.
		robot.shot = singleShot.rigidbody;
		robot.shot_2 = doubleShot.rigidbody;
		robot.shot_3 = tripleShot.rigidbody;
		ItemCollection collection = player.AddComponent<ItemCollection>();
		// Each pickup sound is a separate clip field on `ItemCollection`.
		collection.healthPickupAudioClip = Clip("HealthPickup");
		collection.upgradePickupAudioClip = Clip("UpgradePickup");
		collection.shieldPickUpAudioClip = Clip("ShieldPickUp");
		collection.satelliteUpgradePickUpAudioClip = Clip("SatelliteUpgradePickUp");
		collection.rateIncreasePickupAudioClip = Clip("RateIncreasePickup");
		// The accessory starts on the left; it steps one unit right while the robot faces right.
		GameObject accessory = Offset(player, "PlayerAccessory", -0.5f, 0.6f);
		accessory.AddComponent<Renderer>();
		TranslatePlayerAccessory translate = accessory.AddComponent<TranslatePlayerAccessory>();
		// The offsets match the accessory's starting local position with x mirrored: it starts at
		// -0.5 and the script is given 0.5.
		translate.xOffset = 0.5f;
		translate.yOffset = 0.6f;
		GameObject shield = Offset(player, "PlayerShield", 0f, 0.5f);
		// The shield is a `Light` whose range `ShieldAnimation` is given as 2, with a step of 0.1.
		shield.AddComponent<Light>();
		ShieldAnimation shieldAnimation = shield.AddComponent<ShieldAnimation>();
		shieldAnimation.lightRange = 2f;
		shieldAnimation.lightRangeAnimationStep = 0.1f;
		// The satellite prefab hangs on an anchor 1 to the left and 2 above the robot.
		Offset(player, "SatelliteGameObject", -1f, 2f).AddComponent<SatelliteActivation>().satellite = Satellite();

		// Floor and the shots' boundary
		GameObject floor = new GameObject("Floor");
		floor.tag = "Floor";
		// The floor is 18 wide and 0.5 high, held at the lower middle by `ScreenPositioning`.
		floor.transform.localScale = new Vector3(18f, 0.5f, 1f);
		floor.AddComponent<Collider>();
		floor.AddComponent<ScreenPositioning>().screenPosition = ScreenPosition.LowerMiddle;
		GameObject boundary = new GameObject("Boundary");
		// The boundary box, 20 by 12, is wider than the floor, and `DestroyAtBoundary` sits on it.
		boundary.transform.localScale = new Vector3(20f, 12f, 1f);
		boundary.AddComponent<Collider>();
		boundary.AddComponent<DestroyAtBoundary>();

		GameObject gameManagerObject = new GameObject("GameManagerObject");
		GameManager manager = gameManagerObject.AddComponent<GameManager>();
		// Both fields refer to the same label.
		manager.quitToMainMenu = manager.quitToMainMenuText = quitToMainMenuText;
		manager.quitText = quitText;
		manager.retryText = retryText;
		manager.resumeText = resumeText;
		manager.touchPauseTexture = pauseButton;
		manager.musicControl = musicControl;
		manager.soundEffectsControl = soundEffectsControl;
		manager.scoreDisplay = scoreText;
		manager.healthDisplay = healthText;
		manager.shieldDisplay = shieldText;
		manager.survivalTimeDisplay = survivalTimeText;
		manager.noDamageTimeDisplay = noDamageTimeText;
		manager.scoreMultiplyCountDownTimerText = countDownText;
		manager.powerBombCountText = powerBombCountText;
		// These are prefabs, not live labels, placed where their clones appear. Each gets
		// `ScoreMultiplierTextControl` and a 5 s `TimedDestroy`.
		manager.doubleScoreActivatedText = TextPrefab("DoubleScoreText", 0.1f, 0.72f, "Double Score!");
		manager.tripleScoreActivatedText = TextPrefab("TripleScoreText", 0.1f, 0.66f, "Triple Score!");
		foreach(GameObject text in new[] { manager.doubleScoreActivatedText, manager.tripleScoreActivatedText }){
			text.AddComponent<ScoreMultiplierTextControl>();
			text.AddComponent<TimedDestroy>().timeToLive = 5f;
		}
		// The starting shot and missile periods, 0.5 and 2, sit above their limits of 0.2 and 0.5.
		// The boost values are kept with them.
		manager.sPeriod = 0.5f;
		manager.mPeriod = 2f;
		manager.sShot = true;
		manager.sAllowed = true;
		manager.shotPeriodLimit = 0.2f;
		manager.missilePeriodLimit = 0.5f;
		manager.boostFireRatePackageValue = 0.05f;
		manager.boostMissileRatePackageValue = 0.25f;
		// Shield capacities at the top of the light's health bands (40, 65, above).
		manager.lowShieldCapacity = 40;
		manager.midShieldCapacity = 65;
		// The high shield's capacity equals the player's maximum health of 100.
		manager.highshieldCapacity = 100;
		manager.maxPlayerHealth = 100;
		// A health package's value is 25, a quarter of the maximum health.
		manager.healthPackageReplenishValaue = 25;
		// No damage for 20 s gives double score, for 40 s triple, in every bracket.
		manager.doubleScoreTime_60 = manager.doubleScoreTime_180 = manager.doubleScoreTime_300 = manager.doubleScoreTime_until = 20;
		manager.tripleScoreTime_60 = manager.tripleScoreTime_180 = manager.tripleScoreTime_300 = manager.tripleScoreTime_until = 40;
		manager.explosiveBarrel = barrel;
		manager.hazardAngularVelocity = new Vector3(0f, 0f, -3f);
		// Barrels enter at x ±9.5, y 0 to 4, with speeds of 4 to 8 across and 2 to 5 up, at a
		// frequency of 2.
		manager.hazardXSpawnLocation_Left = -9.5f;
		manager.hazardXSpawnLocation_Right = 9.5f;
		manager.hazardYSpawnLocation_LowerVal = 0f;
		manager.hazardYSpawnLocation_UpperVal = 4f;
		manager.hazardMinXVelocity = 4f;
		manager.hazardMaxXVelocity = 8f;
		manager.hazardMinYVelocity = 2f;
		manager.hazardMaxYVelocity = 5f;
		manager.hazardFrequency = 2f;
		manager.superExplosive = superHazard;
		manager.superHazardAngularVelocity = new Vector3(0f, 0f, -2f);
		// Super hazards enter at the same x, but higher (y 2 to 4), slower (3 to 6 across, 1 to 3
		// up), at a frequency of 5.
		manager.superHazardXSpawnLocation_Left = -9.5f;
		manager.superHazardXSpawnLocation_Right = 9.5f;
		manager.superHazardYSpawnLocation_LowerVal = 2f;
		manager.superHazardYSpawnLocation_UpperVal = 4f;
		manager.superHazardMinXVelocity = 3f;
		manager.superHazardMaxXVelocity = 6f;
		manager.superHazardMinYVelocity = 1f;
		manager.superHazardMaxYVelocity = 3f;
		manager.superHazardFrequency = 5f;
		// One detonation prefab is shared by both hyper hazards, with damage 0 and so no
		// `ExplosionCollisions`.
		GameObject hyperDetonation = ExplosionPrefab("HyperHazardDetonation", 0);
		manager.hyperHazardLeft = HyperHazard("HyperHazardLeft", -10f, hyperDetonation);
		manager.hyperHazardRight = HyperHazard("HyperHazardRight", 10f, hyperDetonation);
		GameObject warning = Engine.Prefab("HyperHazardWarning");
		// As a `GUITexture`, the warning is placed in screen fractions: a 0.3 by 0.08 strip high
		// in the middle.
		warning.transform.position = new Vector3(0.5f, 0.78f, 0f);
		warning.transform.localScale = new Vector3(0.3f, 0.08f, 1f);
		warning.AddComponent<GUITexture>().texture = Blank("HyperHazardWarning");
		warning.AddComponent<AudioSource>().clip = Clip("HyperHazardWarning");
		warning.AddComponent<HyperHazardWarning>();
		// Flashes until the hyper hazard comes, 2.5 s later.
		warning.AddComponent<TimedDestroy>().timeToLive = 2.5f;
		manager.hyperHazardWarning = warning;

		new GameObject("AdsObject").AddComponent<BannerADScript>();
		GameObject soundControl = new GameObject("SoundControl");
		soundControl.AddComponent<AudioSource>().clip = Clip("GameMusic");
		// The pause menu's sound toggles reuse the two pictures made with the pause menu.
		PauseMenuSoundControls sounds = soundControl.AddComponent<PauseMenuSoundControls>();
		sounds.gameMusicControl = musicControl;
		sounds.soundEffectsControl = soundEffectsControl;
		sounds.muteMusicTexture = Blank("MuteMusic");
		sounds.unMuteMusicTexture = Blank("UnMuteMusic");
		sounds.muteSoundEffectsTexture = Blank("MuteSoundEffects");
		sounds.unMuteSoundEffectsTexture = Blank("UnMuteSoundEffects");
		new GameObject("InputControlsGameObject").AddComponent<InputControls>();
		// `TouchControls` gets the same three button pictures made at the start, together with the
		// pause picture.
		TouchControls touch = new GameObject("TouchControlManager").AddComponent<TouchControls>();
		touch.leftTouchButton = leftButton;
		touch.rightTouchButton = rightButton;
		touch.jumpTouchButton = jumpButton;
		touch.touchPause = pauseButton;
		touch.quitText = quitText;
		touch.retryText = retryText;
		PauseMenu pauseMenu = new GameObject("PauseMenu").AddComponent<PauseMenu>();
		// `PauseMenu` shares the retry, quit and quit-to-menu labels with `GameManager`.
		pauseMenu.retryText = retryText;
		pauseMenu.quitText = quitText;
		pauseMenu.quitToMainMenuText = quitToMainMenuText;

		GameObject airSupportObject = new GameObject("AirSupportSystem");
		// The `AirSupport` clip is set on the system's own `AudioSource` with `playOnAwake` off.
		ScriptSound(airSupportObject, "AirSupport");
		AirSupportSystem airSupport = airSupportObject.AddComponent<AirSupportSystem>();
		airSupport.airStrikeScoreText = airStrikeScoreText;
		airSupport.airStrikeReadyTexture = readyTexture;
		airSupport.airStrikeNotReadyTexture = notReadyTexture;
		airSupport.airStrikeReadinessText = readinessText;
		airSupport.powerBombTexture = powerBombTexture;
		airSupport.powerBombCountText = powerBombCountText;
		// The missile prefab is tagged `AirSupportExplosion`. It starts with a downward velocity
		// of 10 and is removed after 4 s.
		airSupport.airSupportMissile = BodyPrefab("AirSupportMissile", "AirSupportExplosion");
		airSupport.airSupportMissile.rigidbody.velocity = new Vector3(0f, -10f, 0f);
		airSupport.airSupportMissile.AddComponent<ParticleEmitter>();
		airSupport.airSupportMissile.AddComponent<TimedDestroy>().timeToLive = 4f;
		// The ready sound is a prefab with its own clip, muted by `DisableSoundEffects`, and
		// removed after 3 s.
		airSupport.airSupportReadySoundObject = Engine.Prefab("AirSupportReadySound");
		airSupport.airSupportReadySoundObject.AddComponent<AudioSource>().clip = Clip("AirSupportReady");
		airSupport.airSupportReadySoundObject.AddComponent<DisableSoundEffects>();
		airSupport.airSupportReadySoundObject.AddComponent<TimedDestroy>().timeToLive = 3f;

		GameObject powerBombObject = new GameObject("DetonatePowerBomb");
		ScriptSound(powerBombObject, "PowerBomb");
		DetonatePowerBomb powerBomb = powerBombObject.AddComponent<DetonatePowerBomb>();
		// The blast is a plain effect: DetonatePowerBomb freezes, marks and scores the barrels.
		powerBomb.powerBomb = Engine.Prefab("PowerBombBlast");
		powerBomb.powerBomb.AddComponent<ParticleEmitter>();
		powerBomb.powerBomb.AddComponent<TimedDestroy>().timeToLive = 2f;
		powerBomb.powerBombScoreText = powerBombScoreText;
		powerBomb.powerBombGUITexture = powerBombTexture;
		// The bomb is given four of the ten pickups, among them the power bomb item itself.
		powerBomb.lowShieldItem = lowShield;
		powerBomb.healthPackageItem = healthPackage;
		powerBomb.satelliteItem = satelliteUpgrade;
		powerBomb.powerBombItem = powerBombItem;
		// The item spot sits at the top middle, offset 150 pixels in y.
		powerBomb.powerBombItemSpawnGameObject = Spot("PowerBombItemSpawn", 0f, 150f);

		TimedItemSpawn timedItems = new GameObject("TimedItemSpawn").AddComponent<TimedItemSpawn>();
		timedItems.doubleShotUpgrade = doubleShotUpgrade;
		timedItems.tripleShotUpgrade = tripleShotUpgrade;
		timedItems.satelliteUpgrade = satelliteUpgrade;
		timedItems.powerBombItem = powerBombItem;
		// The two timed spawners sit 200 pixels either side of the top middle, 100 pixels off in
		// y.
		timedItems.timedUpgradeSpawner = Spot("TimedUpgradeSpawner", -200f, 100f);
		timedItems.timedPowerBombSpawner = Spot("TimedPowerBombSpawner", 200f, 100f);

		// The flash script gets the same HUD labels as `GameManager`.
		TextFlashControlYellow flash = new GameObject("TextFlashControlYellow").AddComponent<TextFlashControlYellow>();
		flash.scoreText = scoreText;
		flash.survivalTimeText = survivalTimeText;
		flash.healthDisplay = healthText;
		flash.noDamageTime = noDamageTimeText;
		flash.scoreMultiplierCountDown = countDownText;
		flash.shieldDisplay = shieldText;
		flash.airStrikeReadinessText = readinessText;
	}

	// A touch button: the picture that TouchControls hit-tests and, as its child under the same
	// name, a box in world units over the same spot for InputControls' raycast.
	static GUITexture TouchButton(string name, float x, float y, float width = 0.1f, float height = 0.15f){
		GUITexture button = Picture(name, x, y, width, height);
		Camera camera = Camera.main;
		// The button's corners go from screen fractions to pixels to world units. For the left
		// button (x 0.07, width 0.1), the corners are at 0.02 and 0.12 of `Screen.width`. Its y
		// runs from 0.025 to 0.175 of `Screen.height`.
		Vector3 low = camera.ScreenToWorldPoint(new Vector3((x - width / 2f) * Screen.width, (y - height / 2f) * Screen.height, 0f));
		Vector3 high = camera.ScreenToWorldPoint(new Vector3((x + width / 2f) * Screen.width, (y + height / 2f) * Screen.height, 0f));
		GameObject box = new GameObject(name);
		// The box is centred between the two corners, and scaled to their distance in x and y.
		box.transform.position = new Vector3((low.x + high.x) / 2f, (low.y + high.y) / 2f, 0f);
		box.transform.localScale = new Vector3(high.x - low.x, high.y - low.y, 1f);
		box.AddComponent<Collider>();
		box.transform.parent = button.transform;
		return button;
	}

	// An empty child at an offset from its parent.
	static GameObject Offset(GameObject parent, string name, float x, float y){
		GameObject child = new GameObject(name);
		// The position is set after parenting, as a local one, so it stays relative to the parent.
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0f);
		return child;
	}

	// A point placed at the top middle of the screen, offset in pixels.
	static GameObject Spot(string name, float xOffset, float yOffset){
		ScreenPositioning spot = new GameObject(name).AddComponent<ScreenPositioning>();
		// The offsets are pixel values set on `ScreenPositioning` against the upper middle.
		spot.screenPosition = ScreenPosition.UpperMiddle;
		spot.xOffset = xOffset;
		spot.yOffset = yOffset;
		return spot.gameObject;
	}

	// A prefab that the physics would move and collide: a rigidbody, a collider and a look.
	static GameObject BodyPrefab(string name, string tag){
		// These come from `Engine.Prefab`, so each is a prefab to instantiate, not a live object.
		GameObject body = Engine.Prefab(name);
		body.tag = tag;
		body.AddComponent<Rigidbody>();
		body.AddComponent<Collider>();
		body.AddComponent<Renderer>();
		return body;
	}

	// A child of a prefab, made as a prefab too.
	static GameObject PrefabChild(GameObject parent, string name){
		// The child is made with `Engine.Prefab` too, and is parented to the prefab.
		GameObject child = Engine.Prefab(name);
		child.transform.parent = parent.transform;
		return child;
	}

	// An explosion that goes after 2 s, silent when sound effects are off; with damage, its
	// particles hurt the player.
	static GameObject ExplosionPrefab(string name, int damage){
		GameObject explosion = Engine.Prefab(name);
		explosion.AddComponent<ParticleEmitter>();
		// Each explosion's clip is named after the explosion.
		explosion.AddComponent<AudioSource>().clip = Clip(name);
		explosion.AddComponent<DisableSoundEffects>();
		explosion.AddComponent<TimedDestroy>().timeToLive = 2f;
		// Of this level's callers, only the game's barrel passes damage above 0, namely 5.
		if(damage > 0)
			explosion.AddComponent<ExplosionCollisions>().explosionDamage = damage;
		return explosion;
	}

	// A shot, fired as a Rigidbody; its Fire script is added by the level.
	static GameObject Shot(string name){
		GameObject shot = BodyPrefab(name, "Shot");
		// Shots fly straight without gravity, and all share the `Shot` tag whatever their name.
		shot.rigidbody.useGravity = false;
		return shot;
	}

	static GameObject ShieldPickup(string tag, GameManager.ShieldType type){
		// The tag and the name are the same string.
		GameObject item = BodyPrefab(tag, tag);
		item.AddComponent<Light>();
		ShieldAnimation animation = item.AddComponent<ShieldAnimation>();
		animation.isShieldPackage = true;
		animation.packageShieldType = type;
		animation.lightRange = 1f;
		// A pickup's light is given half the player shield's range and step: 1 and 0.05, against 2
		// and 0.1.
		animation.lightRangeAnimationStep = 0.05f;
		return item;
	}

	// A GUIText prefab, placed where its clones appear.
	static GameObject TextPrefab(string name, float x, float y, string text){
		GameObject prefab = Engine.Prefab(name);
		prefab.transform.position = new Vector3(x, y, 1f);
		prefab.transform.localScale = new Vector3(0.2f, 0.05f, 1f);
		prefab.AddComponent<GUIText>().text = text;
		return prefab;
	}

	static GameObject Barrel(GameObject[] items){
		GameObject barrel = BodyPrefab("Barrel", "Explosive");
		BarrelExplode explode = barrel.AddComponent<BarrelExplode>();
		// All four explosions of the game's barrel carry damage 5, besides the barrel's
		// `detonationDamage` of 10.
		explode.explosion = ExplosionPrefab("Explosion", 5);
		explode.detonation = ExplosionPrefab("Detonation", 5);
		explode.shotImpactExplosion = ExplosionPrefab("ShotImpactExplosion", 5);
		explode.shotImpactExplosion.tag = "ShotExplosion";
		explode.airStrikeHitExplosion = ExplosionPrefab("AirStrikeHitExplosion", 5);
		explode.detonationDamage = 10;
		// The air strike marker material is magenta, and the power bomb marker material is yellow.
		explode.airStrikeHitMarkerMaterial = new Material();
		explode.airStrikeHitMarkerMaterial.color = Color.magenta;
		barrel.AddComponent<ItemSpawn>().items = items;
		barrel.AddComponent<PowerBombHazardFreeze>();
		barrel.AddComponent<PowerBombHazardImpact>();
		// The marker is a prefab child of the barrel, with its own `Renderer`.
		GameObject marker = PrefabChild(barrel, "PowerBombHazardMarker");
		marker.AddComponent<Renderer>();
		marker.AddComponent<PowerBombHazardMarker>().hazardMarkedMaterial = new Material();
		// The material is reached again through `GetComponent` to set its colour.
		marker.GetComponent<PowerBombHazardMarker>().hazardMarkedMaterial.color = Color.yellow;
		return barrel;
	}

	// A hyper hazard flying in from x at the robot's height, with its smoke trail and image.
	static GameObject HyperHazard(string name, float x, GameObject detonation){
		GameObject hazard = BodyPrefab(name, "HyperHazard");
		// Hyper hazards start at y -4.5, level with the robot, and fly without gravity.
		hazard.transform.position = new Vector3(x, -4.5f, 0f);
		hazard.rigidbody.useGravity = false;
		GameObject smokeTrail = PrefabChild(hazard, "SmokeTrail");
		smokeTrail.AddComponent<ParticleEmitter>();
		GameObject image = PrefabChild(hazard, "HyperHazardImage");
		image.AddComponent<Renderer>();
		// The sign of x picks the script: -10 gets `HyperHazardLeft` and 10 gets
		// `HyperHazardRight`. Both are given the same three fields.
		if(x < 0f){
			HyperHazardLeft left = hazard.AddComponent<HyperHazardLeft>();
			left.hyperHazardDetonation = detonation;
			left.smokeTrail = smokeTrail;
			left.hyperHazardImage = image;
		}else{
			HyperHazardRight right = hazard.AddComponent<HyperHazardRight>();
			right.hyperHazardDetonation = detonation;
			right.smokeTrail = smokeTrail;
			right.hyperHazardImage = image;
		}
		return hazard;
	}

	// The satellite, with its MissileLauncher child firing homing missiles (tagged Shot, so that a
	// barrel takes a hit as from a shot).
	static GameObject Satellite(){
		GameObject satellite = Engine.Prefab("Satellite");
		satellite.AddComponent<Renderer>();
		satellite.AddComponent<SatelliteMovement>();
		GameObject missile = Shot("HomingMissile");
		HomingMissile homing = missile.AddComponent<HomingMissile>();
		// The homing missile is a `Shot` prefab given speed 10 and a 0.5 s fuse delay. The
		// launcher is given a 1 s interval.
		homing.missileVelocity = 10f;
		homing.fuseDelay = 0.5f;
		MissileLauncher launcher = PrefabChild(satellite, "MissileLauncher").AddComponent<MissileLauncher>();
		launcher.missile = missile.rigidbody;
		launcher.missileInterval = 1f;
		return satellite;
	}
}
