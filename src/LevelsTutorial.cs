using UnityEngine;

public static partial class Levels {

	static void TutorialNew(){
		MainCamera();
		new GameObject("GameManagerObject");

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<Renderer>();
		player.AddComponent<Animator>();
		MovePlayer move = player.AddComponent<MovePlayer>();
		move.tutorialContainer = new[] { "runNavigationTutorial", "runJumpTutorial", "powerBombTutorial",
			"noDamageCountdownTutorial", "airSupportTutorial", "pickUpsTutorial" };
		// The robot stands on the right and faces left, where the barrels come from.
		move.screenPosition = ScreenPosition.LowerRight;
		move.movementPerFrame = 0.05f;
		move.jumpForce = 8f;
		move.shotInterval = 0.2f;
		move.shotSpawnPoint = Offset(player, "ShotSpawnPoint", -0.8f, 0.5f).transform;
		FireShot_Tutorial shot = Shot("Shot").AddComponent<FireShot_Tutorial>();
		shot.shotVelocity = 15f;
		move.shot = shot.rigidbody;

		GameObject barrel = BodyPrefab("Barrel", "Explosive");
		BarrelExplode_Tutorial explode = barrel.AddComponent<BarrelExplode_Tutorial>();
		explode.explosion = explode.detonation = explode.airStrikeHitExplosion = ExplosionPrefab("Explosion", 0);
		explode.shotImpactExplosion = ExplosionPrefab("ShotImpactExplosion", 0);
		explode.shotImpactExplosion.tag = "ShotExplosion";
		explode.detonationDamage = 10;
		move.explosiveBarrel = barrel;
		move.hazardSpawnPosition = new GameObject("HazardSpawnPosition");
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
		managerObject.AddComponent<AudioSource>().clip = Clip("AirSupportReady");
		TutorialManager manager = managerObject.AddComponent<TutorialManager>();
		manager.airSupportReadinessText = Label("AirSupportReadinessText", 0.08f, 0.85f, "98.5%", 0.1f, 0.05f);
		manager.airSupportNotReadyTexture = Picture("AirSupportNotReadyTexture", 0.18f, 0.85f, 0.06f, 0.08f);
		manager.airSupportReadyTexture = Picture("AirSupportReadyTexture", 0.26f, 0.85f, 0.06f, 0.08f);
	}

	// A hidden picture of a tutorial page.
	static GUITexture Page(string name, float x, float y, float width = 0.2f, float height = 0.1f){
		GUITexture page = Picture(name, x, y, width, height);
		page.enabled = false;
		return page;
	}
}
