/*
 * Tests the core loop of the level Scene: HUD, movement, auto-fire, hazard spawning, scoring,
 * damage, pausing and game over. The Fact tests run the game in a child process through
 * GameRun.Play and read its screen dumps, using Count for object tallies. The remaining tests load
 * Scene in this process through the Scene helper and call GameManager members directly, then
 * advance time with Level.Wait or Engine.Step. Several in-process tests first write PlayerPrefs or
 * static fields, such as shieldEnabled, airStrikeReadiness and shotBarrelCount, to fix the
 * starting state their assertions depend on.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>The game level Scene and GameManager's rules.</summary>
public class GameTests
{
	/// <summary>
	/// This version carries its own trailing wait and separator, so it can be concatenated straight
	/// into a script and repeated.
	/// </summary>
	const string Shoot = "contact TriggerEnter Barrel(Clone) Shot(Clone);wait 0.02;";

	static int Count(string screen, string name)
	{
		// "object Name" counts 1, "object Name xN" counts N, and a missing line counts 0. For
		// example, "object Barrel(Clone) x3" gives 3. Because the name must follow "object "
		// directly and end the line, "Shot(Clone)" never matches the DoubleShot or TripleShot
		// lines.
		Match m = Regex.Match(screen, "object " + Regex.Escape(name) + "( x(\\d+))?(\\n|$)");
		return !m.Success ? 0 : m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
	}

	/// <summary>
	/// Loads Scene in this process and returns the GameManager on GameManagerObject.
	/// </summary>
	static GameManager Scene()
	{
		Level.Load("Scene");
		return Level.Get<GameManager>("GameManagerObject");
	}

	/// <summary>
	/// With seed 4, the shot barrel scores 1 and its low shield sets the shield to 40. The survival
	/// clock reads 0:05 about 6.6 s in and 1:05 sixty seconds later, while the no-damage timer
	/// falls from 39 to 35.
	/// </summary>
	[Fact]
	public void HudShowsScoreHealthShieldTimeBombsAndCountdown()
	{
		// Seed 4: the first shot barrel drops a low shield.
		GameRun run = GameRun.Play("Scene", "wait 2.5;screen;" + Shoot + "contact CollisionEnter Player LowShield(Clone);wait 4.1;screen;wait 60;screen", seed: 4);
		Assert.Equal(0, run.ExitCode);
		string[] s = run.Screens();
		Assert.Contains("text ScoreText: \"Score: 0\"", s[0]);
		Assert.Contains("text HealthText: \"100\"", s[0]);
		Assert.DoesNotContain("ShieldText", s[0]);
		Assert.Contains("text PowerBombCountText: \"x3\"", s[0]);
		Assert.Contains("text NoDamageTimeText: \"39\"", s[0]);
		Assert.Contains("text ScoreText: \"Score: 1\"", s[1]);
		Assert.Contains("text ShieldText: \"40\"", s[1]);
		Assert.Contains("text SurvivalTimeText: \"0:05\"", s[1]);
		Assert.Contains("text NoDamageTimeText: \"35\"", s[1]);
		Assert.Contains("text SurvivalTimeText: \"1:05\"", s[2]);
	}

	[Fact]
	public void RobotMovesByKeysAndTouchAndJumpsOffTheFloor()
	{
		GameRun run = GameRun.Play("Scene", "touch leftTouchButton;wait 1.1;inspect Player;inspect Shot(Clone);inspect PlayerAccessory;untouch;wait 0.1;inspect Player;"
			+ "press RightArrow;wait 0.1;inspect Player;release RightArrow;wait 0.1;inspect Player;inspect PlayerAccessory;"
			+ "press LeftArrow;wait 0.1;inspect Player;release LeftArrow;wait 0.1;inspect Player;"
			+ "touch rightTouchButton;wait 0.1;inspect Player;untouch;"
			+ "press X;contact CollisionStay Player Floor;wait 0.02;inspect Player;release X;"
			+ "touch jumpTouchButton;contact CollisionStay Player Floor;wait 0.02;inspect Player");
		Assert.Equal(0, run.ExitCode);
		// Splitting on "inspect " gives one element per inspect command in script order, from p[0]
		// (the Player) through p[11].
		string[] p = run.Output.Split(new[] { "inspect " }, StringSplitOptions.None).Skip(1).ToArray();
		// Touch left: 0.1 a fixed step from the middle, running left; shots and the accessory follow.
		Assert.Contains("Player position (-5.5, -5.0, 0.0)", p[0]);
		Assert.Contains("MovementState 1", p[0]);
		Assert.Contains("velocity (-15.0, 0.0, 0.0)", p[1]);
		Assert.Contains("PlayerAccessory position (-6.0, -4.4, 0.0)", p[2]);
		Assert.Contains("MovementState 4", p[3]);
		Assert.Contains("Player position (-5.0, -5.0, 0.0)", p[4]);
		Assert.Contains("MovementState 2", p[4]);
		Assert.Contains("MovementState 3", p[5]);
		Assert.Contains("PlayerAccessory position (-4.5, -4.4, 0.0)", p[6]);
		Assert.Contains("Player position (-5.5, -5.0, 0.0)", p[7]);
		Assert.Contains("MovementState 1", p[7]);
		Assert.Contains("MovementState 4", p[8]);
		Assert.Contains("MovementState 2", p[9]);
		// A jump with X while touching the floor gives an upward speed of 8, and the touch jump
		// button gives 16.
		Assert.Contains("velocity (0.0, 8.0, 0.0)", p[10]);
		Assert.Contains("velocity (0.0, 16.0, 0.0)", p[11]);
	}

	/// <summary>
	/// A single shot starts at (0.8, -4.5) moving right at 15. Each 0.5 s adds one shot, and a
	/// boundary exit removes one. With double shot on and facing left, each volley also adds a
	/// DoubleShot moving (-15, 5). With triple shot on and facing right, each volley adds a
	/// TripleShot moving (15, 10).
	/// </summary>
	[Fact]
	public void AutoFireShootsSingleDoubleAndTripleTheWayTheRobotFaces()
	{
		// The timed upgrades: double shot at 60 s, triple at 180 s while double is on.
		GameRun run = GameRun.Play("Scene", "wait 2.05;screen;inspect Shot(Clone);wait 0.5;screen;contact TriggerExit Boundary Shot(Clone);wait 0.02;screen;"
			+ "wait 60;contact CollisionEnter Player DoubleShotUpgrade(Clone);key LeftArrow;wait 0.5;screen;wait 0.5;screen;inspect DoubleShot(Clone);"
			+ "wait 120;contact CollisionEnter Player TripleShotUpgrade(Clone);key RightArrow;wait 0.5;screen;wait 0.5;screen;inspect TripleShot(Clone)");
		Assert.Equal(0, run.ExitCode);
		string[] s = run.Screens();
		Assert.Contains("inspect Shot(Clone) position (0.8, -4.5, 0.0)", run.Output);
		Assert.Contains("rigidbody velocity (15.0, 0.0, 0.0) gravity False", run.Output);
		Assert.Equal(Count(s[0], "Shot(Clone)") + 1, Count(s[1], "Shot(Clone)"));
		Assert.Equal(Count(s[1], "Shot(Clone)") - 1, Count(s[2], "Shot(Clone)"));
		Assert.Equal(Count(s[3], "Shot(Clone)") + 1, Count(s[4], "Shot(Clone)"));
		Assert.Equal(Count(s[3], "DoubleShot(Clone)") + 1, Count(s[4], "DoubleShot(Clone)"));
		Assert.Contains("rigidbody velocity (-15.0, 5.0, 0.0)", run.After("inspect DoubleShot(Clone)"));
		Assert.Equal(Count(s[5], "Shot(Clone)") + 1, Count(s[6], "Shot(Clone)"));
		Assert.Equal(Count(s[5], "DoubleShot(Clone)") + 1, Count(s[6], "DoubleShot(Clone)"));
		Assert.Equal(Count(s[5], "TripleShot(Clone)") + 1, Count(s[6], "TripleShot(Clone)"));
		Assert.Contains("rigidbody velocity (15.0, 10.0, 0.0)", run.After("inspect TripleShot(Clone)"));
	}

	/// <summary>
	/// The first barrel appears between 1.9 s and 2.1 s, and a second one by about 4.1 s. After 100
	/// shot barrels, super hazards come. No hyper hazard warning is inspected before the survival
	/// clock reads 4:5x. After that, the warning sound plays and hyper hazards start at x = ±10, y
	/// = -4.5, moving at 50.
	/// </summary>
	[Fact]
	public void HazardsComeOnTheRateThenSuperAndHyperHazards()
	{
		// 100 shot barrels bring the hazard rate under 1; hyper hazards come from 300 s.
		string look = "wait 1;inspect SuperHazard(Clone);inspect HyperHazardWarning(Clone);";
		GameRun run = GameRun.Play("Scene", "wait 1.9;screen;wait 0.2;screen;inspect Barrel(Clone);wait 2;screen;" + Shoot + "inspect Barrel(Clone);wait 194;"
			+ GameRun.Repeat(Shoot, 100) + GameRun.Repeat(look, 96) + "screen;"
			+ GameRun.Repeat("wait 0.5;inspect HyperHazardWarning(Clone);inspect HyperHazardLeft(Clone);inspect HyperHazardRight(Clone);", 200));
		Assert.Equal(0, run.ExitCode);
		string[] s = run.Screens();
		Assert.Equal(0, Count(s[0], "Barrel(Clone)"));
		Assert.Equal(1, Count(s[1], "Barrel(Clone)"));
		Assert.Equal(2, Count(s[2], "Barrel(Clone)"));
		// Pairs each inspected barrel's x position with its x velocity, such as "-9.5 v". The side
		// checks below test the sign of v.
		string[] barrels = Regex.Matches(run.Output, "inspect Barrel\\(Clone\\) position \\((\\S+), .*\\n  rigidbody velocity \\((\\S+),").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();
		Assert.Equal(2, barrels.Length);
		// One from each side, flying inward.
		Assert.Contains(barrels, b => b.StartsWith("-9.5 ") && !b.Contains(" -"));
		Assert.Contains(barrels, b => b.StartsWith("9.5 ") && b.Contains(" -"));
		Assert.Contains("inspect SuperHazard(Clone) position (", run.Output);
		Assert.Contains("text SurvivalTimeText: \"4:5", s[3]);
		Assert.DoesNotContain("inspect HyperHazardWarning(Clone) position", run.Output.Substring(0, run.Output.IndexOf("text SurvivalTimeText: \"4:5")));
		string after = run.After("text SurvivalTimeText: \"4:5");
		Assert.Contains("audio HyperHazardWarning playing", after);
		Assert.Matches("inspect HyperHazard(Left|Right)\\(Clone\\) position \\(-?10.0, -4.5, 0.0\\).*\\n  rigidbody velocity \\(-?50.0, 0.0, 0.0\\)", after);
	}

	/// <summary>
	/// The first shot barrel scores 1, adds 0.5% readiness, removes the barrel and the shot, leaves
	/// one impact explosion and drops a low shield where the shot was. A later hit after a clean
	/// stretch starts double score, so the next barrel makes 1 + 2 = 3.
	/// </summary>
	[Fact]
	public void ShotBarrelsScoreChargeTheAirStrikeDropItemsAndRaiseTheDifficulty()
	{
		// Seed 4: the first shot barrel drops a low shield where the shot was. A hit after 20 s
		// without damage gives double score. 100 shot barrels bring the super hazards.
		string supers = GameRun.Repeat("wait 1;contact TriggerEnter SuperHazard(Clone) Shot(Clone);", 60);
		GameRun run = GameRun.Play("Scene", "wait 2.5;inspect Shot(Clone);screen;" + Shoot + "screen;inspect LowShield(Clone);"
			+ "wait 22;contact CollisionEnter Barrel(Clone) Player;wait 0.1;" + Shoot + "screen;" + GameRun.Repeat(Shoot, 9) + "screen;" + Shoot + "screen;wait 1.8;screen;"
			+ "wait 170;" + GameRun.Repeat(Shoot, 100) + supers + "screen", seed: 4);
		Assert.Equal(0, run.ExitCode);
		string[] s = run.Screens();
		Assert.Equal(1, Count(s[0], "Barrel(Clone)"));
		Assert.Contains("text ScoreText: \"Score: 1\"", s[1]);
		Assert.Contains("text AirStrikeReadinessText: \"0.5%\"", s[1]);
		Assert.Equal(0, Count(s[1], "Barrel(Clone)"));
		Assert.Equal(Count(s[0], "Shot(Clone)") - 1, Count(s[1], "Shot(Clone)"));
		Assert.Equal(1, Count(s[1], "ShotImpactExplosion(Clone)"));
		Assert.Contains("inspect LowShield(Clone) position (0.8, -4.5, 0.0)", run.Output);
		Assert.Contains("text ScoreText: \"Score: 3\"", s[2]);
		// The twelfth restarts the spawner at once, then at the lowered rate of 1.8 s.
		Assert.Equal(Count(s[3], "Barrel(Clone)"), Count(s[4], "Barrel(Clone)"));
		Assert.Equal(Count(s[4], "Barrel(Clone)") + 1, Count(s[5], "Barrel(Clone)"));
		// There were 112 barrel contacts and 60 super hazard contacts. Each one that found no
		// target printed a "no object named" line and is subtracted.
		int barrels = 112 - Regex.Matches(run.Output, "no object named Barrel").Count;
		int superHits = 60 - Regex.Matches(run.Output, "no object named SuperHazard").Count;
		Assert.True(superHits > 0);
		// Readiness is 0.5% a barrel plus 1.5% a super hazard. For example, 112 barrels and 10
		// super hazards give 56 + 15 = 71%.
		Assert.Contains("text AirStrikeReadinessText: \"" + (0.5f * barrels + 1.5f * superHits) + "%\"", s[6]);
	}

	/// <summary>
	/// The differences between screens trace each source of damage. A barrel hit takes 10, and a
	/// detonation particle takes 5: 100 - 10 - 5 = 85. A super hazard takes 20 (85 to 65), and its
	/// explosion takes 10 (to 55). A hyper hazard takes 50 (to 5) and leaves a detonation in its
	/// place. A barrel survives four floor bounces and bursts on the fifth.
	/// </summary>
	[Fact]
	public void DamageHitsTheShieldFirstThenTheHealth()
	{
		// Seed 4: a low shield (40) from the first shot barrel; then barrels, explosions, a super
		// hazard (at 31.5 s after the rate falls under 1) and a hyper hazard (at 107 s).
		string hit = "contact CollisionEnter Barrel(Clone) Player;wait 0.02;";
		string bounce = "contact CollisionEnter Barrel(Clone) Floor;wait 0.02;";
		string particle = "contact ParticleCollision Detonation(Clone) Player;wait 0.02;";
		GameRun run = GameRun.Play("Scene", "wait 2.5;" + Shoot + "contact CollisionEnter Player LowShield(Clone);wait 14;" + GameRun.Repeat(hit, 3) + "screen;"
			+ particle + hit + "screen;" + hit + particle + "screen;" + GameRun.Repeat(bounce, 4) + "screen;" + bounce + "screen;wait 200;" + GameRun.Repeat(Shoot, 100)
			+ "wait 32.5;contact CollisionEnter SuperHazard(Clone) Player;wait 0.02;screen;contact ParticleCollision SuperHazardExplosion(Clone) Player;wait 0.02;screen;"
			+ "wait 76;contact CollisionEnter HyperHazardLeft(Clone) Player;wait 0.02;screen", seed: 4);
		Assert.Equal(0, run.ExitCode);
		string[] s = run.Screens();
		Assert.Contains("text ShieldText: \"10\"", s[0]);
		Assert.Contains("text HealthText: \"100\"", s[0]);
		Assert.Equal(3, Count(s[0], "Detonation(Clone)"));
		// 5 off the shield's 5 drops it; the rest is not passed on.
		Assert.DoesNotContain("ShieldText", s[1]);
		Assert.Contains("text HealthText: \"100\"", s[1]);
		Assert.Contains("text HealthText: \"85\"", s[2]);
		Assert.Equal(Count(s[2], "Barrel(Clone)"), Count(s[3], "Barrel(Clone)"));
		Assert.Equal(Count(s[3], "Barrel(Clone)") - 1, Count(s[4], "Barrel(Clone)"));
		Assert.Equal(Count(s[3], "Detonation(Clone)") + 1, Count(s[4], "Detonation(Clone)"));
		Assert.Contains("text HealthText: \"65\"", s[5]);
		Assert.Equal(0, Count(s[5], "SuperHazard(Clone)"));
		Assert.Contains("text HealthText: \"55\"", s[6]);
		Assert.Contains("text HealthText: \"5\"", s[7]);
		Assert.Equal(0, Count(s[7], "HyperHazardLeft(Clone)"));
		Assert.Equal(1, Count(s[7], "HyperHazardDetonation(Clone)"));
	}

	/// <summary>
	/// Screens 0 and 2 are paused and show the full menu and both sound textures, while screens 1
	/// and 3 are running. Clicking the music control stores MusicEnabled and disables the game
	/// music. Retry and quitting to the menu each destroy the banner before the next level loads.
	/// Start returns to Scene, and Quit ends the output.
	/// </summary>
	[Fact]
	public void PauseMenuResumesRetriesTogglesSoundAndQuits()
	{
		GameRun run = GameRun.Play("Scene", "wait 2.5;" + Shoot + "key Escape;wait 5;screen;inspect SoundControl;"
			+ "click MusicControl;inspect SoundControl;prefs;click MusicControl;click SoundEffectsControl;prefs;inspect ShotImpactExplosion(Clone);"
			+ "key Escape;wait 7;screen;click TouchPauseTexture;wait 5;screen;click ResumeText;wait 7;screen;"
			+ "click TouchPauseTexture;wait 5;click RetryText;wait 0.02;screen;key Escape;wait 5;click QuitToMainMenuText;wait 1;click Start;wait 0.1;"
			+ "key Escape;wait 5;click QuitText", "FirstGame=1");
		Assert.Equal(0, run.ExitCode);
		string[] s = run.Screens();
		foreach (int paused in new[] { 0, 2 }) {
			Assert.Contains("text ResumeText: \"Resume\"", s[paused]);
			Assert.Contains("text RetryText: \"Retry\"", s[paused]);
			Assert.Contains("text QuitToMainMenuText: \"Quit to Main Menu\"", s[paused]);
			Assert.Contains("text QuitText: \"Quit\"", s[paused]);
			Assert.Contains("texture MusicControl: ", s[paused]);
			Assert.Contains("texture SoundEffectsControl: ", s[paused]);
		}
		foreach (int running in new[] { 1, 3 })
			Assert.DoesNotContain("ResumeText", s[running]);
		Assert.Contains("Banner: shown", run.Output);
		Assert.Contains("  audio GameMusic stopped disabled", run.Output);
		Assert.Contains("pref MusicEnabled = 1", run.Output);
		Assert.Equal(0, run.Pref("MusicEnabled"));
		Assert.Equal(1, run.Pref("SoundEffectsEnabled"));
		Assert.Matches("audio ShotImpactExplosion \\w+ disabled", run.Output);
		// From the first "Banner: destroyed", the retry's reload of Scene must come next.
		string retry = run.After("Banner: destroyed");
		Assert.StartsWith("Banner: destroyed\nLoaded level Scene", retry);
		Assert.Contains("text AirStrikeReadinessText: \"0%\"", s[4]);
		Assert.Contains("Banner: destroyed\nLoaded level MainMenu", retry);
		Assert.Contains("Loaded level Scene", run.After("Loaded level MainMenu"));
		Assert.EndsWith("Quit\n", run.Output);
	}

	/// <summary>
	/// Ten barrel hits of 10 take health from 100 to 0. The game stores the single point and the
	/// survival clock's 21 in the prefs, then loads GameOverScene.
	/// </summary>
	[Fact]
	public void DeathStoresTheScoreAndTimeAndOpensGameOver()
	{
		GameRun run = GameRun.Play("Scene", "wait 2.5;" + Shoot + "wait 20;" + GameRun.Repeat("contact CollisionEnter Barrel(Clone) Player;wait 0.02;", 10) + "wait 0.1;screen");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("Banner: destroyed\nLoaded level GameOverScene", run.Output);
		Assert.Equal(1, run.Pref("LastScore"));
		Assert.Equal(21, run.Pref("LastSurvivalTime"));
	}

	/// <summary>
	/// Rates of 1.5 and up drop by 0.2, and from 1 up to 1.5 by 0.1. From 0.5 up to 1 they drop by
	/// 0.05, above 0.1 up to 0.5 by 0.0001, and above 0.05 up to 0.1 by 0.00005. Above 0.01 up to
	/// 0.05 the drop is 0.00001, and below 0.01 the rate holds. Each edge value falls in the lower
	/// band: 0.5 drops to 0.45, 0.1 to 0.0999.
	/// </summary>
	[Theory]
	[InlineData(2.0, 1.8)]
	[InlineData(1.5, 1.3)]
	[InlineData(1.49, 1.39)]
	[InlineData(1.0, 0.9)]
	[InlineData(0.99, 0.94)]
	[InlineData(0.5, 0.45)]
	[InlineData(0.49, 0.4899)]
	[InlineData(0.1, 0.0999)]
	[InlineData(0.09, 0.08995)]
	[InlineData(0.05, 0.04995)]
	[InlineData(0.04, 0.03999)]
	[InlineData(0.01, 0.00999)]
	[InlineData(0.009, 0.009)]
	public void DifficultyStepsShrinkAtEachBandsEdge(double rate, double lowered)
	{
		GameManager m = Scene();
		m.hazardRate = (float)rate;
		m.manageGameDifficulty();
		Assert.Equal(lowered, m.hazardRate, 5);
	}

	/// <summary>
	/// A low shield of 40 takes 30, leaving 10. A further 25 drops the shield without touching
	/// health. While invincible, 50 is ignored. Then 60 leaves 40, and a second 60 clamps health at
	/// 0 rather than -20. LastScore is written at once, but GameOverScene loads only after a step.
	/// </summary>
	[Fact]
	public void DamageGoesToTheShieldUnlessInvincibleAndHealthStopsAtZero()
	{
		GameManager m = Scene();
		GameManager.shieldEnabled = false;
		m.activateShield(GameManager.ShieldType.LowShield);
		m.depletePlayerLifeForce(30);
		Assert.Equal(10, GameManager.shieldHealth);
		m.depletePlayerLifeForce(25);
		Assert.False(GameManager.shieldEnabled);
		Assert.Equal(100, m.playerHealth);
		m.enableInvincibility();
		m.depletePlayerLifeForce(50);
		Assert.Equal(100, m.playerHealth);
		m.disableInvincibility();
		m.depletePlayerLifeForce(60);
		Assert.Equal(40, m.playerHealth);
		Assert.Equal("Scene", Application.loadedLevelName);
		m.barrelsDestroyed = 7;
		m.depletePlayerLifeForce(60);
		Assert.Equal(0, m.playerHealth);
		Assert.Equal(7, PlayerPrefs.GetInt("LastScore"));
		Level.Wait(0.02f);
		Assert.Equal("GameOverScene", Application.loadedLevelName);
	}

	// Shot barrels and (the mend) shot super hazards under no, double and triple score.
	[Theory]
	[InlineData(false, false, 1, 5)]
	[InlineData(true, false, 2, 10)]
	[InlineData(false, true, 3, 15)]
	public void ScoresFollowTheMultiplier(bool doubleScore, bool tripleScore, int barrel, int superHazard)
	{
		GameManager m = Scene();
		m.doubleScoreActivated = doubleScore;
		m.tripleScoreActivated = tripleScore;
		m.countBarrelsDestroyed();
		Assert.Equal(barrel, m.barrelsDestroyed);
		AirSupportSystem.airStrikeReadiness = 0f;
		GameObject hazard = (GameObject)Object.Instantiate(m.superExplosive);
		Engine.Contact("TriggerEnter", hazard, (GameObject)Object.Instantiate(Level.Get<ControlRobot>("Player").shot.gameObject));
		Level.Wait(0.02f);
		Assert.Equal(barrel + superHazard, m.barrelsDestroyed);
		Assert.Equal(1.5f, AirSupportSystem.airStrikeReadiness);
		Assert.DoesNotContain(hazard, Engine.Live());
	}

	/// <summary>
	/// Each call adds one second, shown as minutes and two-digit seconds: 59 calls give 0:59, and
	/// 60 give 1:00.
	/// </summary>
	[Fact]
	public void SurvivalTimeShowsMinutesAndZeroPaddedSeconds()
	{
		GameManager m = Scene();
		GUIText time = Level.Get<GUIText>("SurvivalTimeText");
		for (int n = 0; n < 9; n++) m.countSurvivalTime();
		Assert.Equal("0:09", time.text);
		for (int n = 9; n < 59; n++) m.countSurvivalTime();
		Assert.Equal("0:59", time.text);
		m.countSurvivalTime();
		Assert.Equal("1:00", time.text);
		for (int n = 60; n < 65; n++) m.countSurvivalTime();
		Assert.Equal("1:05", time.text);
		Assert.Equal(65, m.survivalTime);
	}

	[Fact]
	public void SlowMotionPauseEndsAtZeroAndResumeAtOne()
	{
		GameManager m = Scene();
		GUIText resume = Level.Get<GUIText>("ResumeText");
		int steps = 0;
		// The 200-step guard stops the loop if the pause never comes. About 98 calls reach a time
		// scale of 0, so each call moves it by roughly a hundredth, and the return to 1 takes a
		// similar number.
		for (; !m.gamePaused && steps < 200; steps++) m.slowMotionPause();
		Assert.Equal(0f, Time.timeScale);
		Assert.InRange(steps, 97, 99);
		Assert.True(resume.enabled);
		for (steps = 0; m.gamePaused && steps < 200; steps++) m.slowMotionUnPause();
		Assert.Equal(1f, Time.timeScale);
		Assert.InRange(steps, 99, 101);
		Assert.False(resume.enabled);
	}

	// SoundControl, the earlier sound toggles: with the music stored off, touching the music control
	// outside the menu turns it on, then off, then on.
	[Fact]
	public void SoundControlTouchTogglesTheMusicEachTime()
	{
		PlayerPrefs.SetInt("MusicEnabled", 0);
		Scene();
		GameObject sound = new GameObject("EarlierSoundControl");
		AudioSource music = sound.AddComponent<AudioSource>();
		SoundControl control = sound.AddComponent<SoundControl>();
		Func<string, GUITexture> toggle = name => {
			GameObject o = new GameObject(name);
			o.AddComponent<Renderer>();
			o.transform.position = new Vector3(0.5f, 0.5f, 0f);
			o.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
			return o.AddComponent<GUITexture>();
		};
		control.gameMusicControl = toggle("EarlierMusicControl");
		control.soundEffectsControl = toggle("EarlierSoundEffectsControl");
		Level.Wait(0.02f);
		foreach (int enabled in new[] { 1, 0, 1 }) {
			// A Began touch for one step, then no touches for one step, so each loop is a single
			// fresh press.
			Input.SetTouches(new Touch { phase = TouchPhase.Began, position = control.gameMusicControl.centre });
			Engine.Step();
			Input.SetTouches();
			Engine.Step();
			Assert.Equal(enabled, PlayerPrefs.GetInt("MusicEnabled"));
			Assert.Equal(enabled == 1, music.enabled && music.isPlaying);
		}
	}

	// Unity sends these when the app loses focus or goes to the background, and focus at start.
	[Fact]
	public void LosingFocusOrPausingTheAppSlowsToThePauseMenu()
	{
		GameManager m = Scene();
		// These Unity messages are private, so they are called through reflection. Gaining focus
		// leaves the game running, and losing focus or pausing the app brings the paused menu
		// within 8 s.
		MethodInfo focus = typeof(GameManager).GetMethod("OnApplicationFocus", BindingFlags.NonPublic | BindingFlags.Instance);
		focus.Invoke(m, new object[] { true });
		Level.Wait(1f);
		Assert.Equal(1f, Time.timeScale);
		focus.Invoke(m, new object[] { false });
		Level.Wait(8f);
		Assert.True(m.gamePaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Level.Get<GUIText>("ResumeText").enabled);
		m = Scene();
		typeof(GameManager).GetMethod("OnApplicationPause", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { true });
		Level.Wait(8f);
		Assert.True(m.gamePaused);
	}

	[Fact]
	public void FireRateStopsAtItsLimitAndShotsNeverDowngrade()
	{
		GameManager m = Scene();
		for (int n = 0; n < 20; n++) m.increaseShotFireRate();
		// After twenty boosts, the shot period stops within one boost below the limit.
		Assert.InRange(GameManager.shotPeriod, m.shotPeriodLimit - m.boostFireRatePackageValue, m.shotPeriodLimit + 1e-6f);
		m.upgradeShot(GameManager.ShotUpgrade.TripleShot);
		// Asking for a lower shot type after triple shot leaves triple shot on.
		m.upgradeShot(GameManager.ShotUpgrade.SingleShot);
		Assert.True(m.isTripleShotEnabled());
		Assert.False(m.isSingleShotEnabled());
	}

	[Fact]
	public void BarrelsBurstOnTheFifthFloorBounceAndEveryTwelfthShotRaisesTheDifficulty()
	{
		GameManager m = Scene();
		GameObject barrel = (GameObject)Object.Instantiate(m.explosiveBarrel);
		// The barrel is still live before each of the first five floor contacts and gone after the
		// fifth.
		for (int n = 1; n <= 5; n++) {
			Assert.Contains(barrel, Engine.Live());
			Engine.Contact("CollisionEnter", barrel, GameObject.Find("Floor"));
			Level.Wait(0.02f);
		}
		Assert.DoesNotContain(barrel, Engine.Live());
		// The counter is reset so that the twelve shots below start a fresh count. The rate holds
		// at 2.0 through eleven of them, and the twelfth lowers it to 1.8 and sets the counter
		// back to 0.
		BarrelExplode.shotBarrelCount = 0;
		for (int n = 1; n <= 12; n++) {
			Assert.Equal(2f, m.hazardRate);
			Engine.Contact("TriggerEnter", (GameObject)Object.Instantiate(m.explosiveBarrel), (GameObject)Object.Instantiate(Level.Get<ControlRobot>("Player").shot.gameObject));
			Level.Wait(0.02f);
		}
		Assert.Equal(1.8f, m.hazardRate);
		Assert.Equal(0, BarrelExplode.shotBarrelCount);
	}
}
