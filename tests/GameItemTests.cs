/*
 * Tests the item systems of the level Scene in two ways. The Fact tests call GameRun.Play to start
 * a separate game process, feed it a script of semicolon-separated commands (waits, contacts,
 * keys, touches, screen and inspect dumps), and then search the printed output, split per screen.
 * The theories load Scene in this process and call GameManager, DetonatePowerBomb and
 * AirSupportSystem members directly. Scripted runs that depend on which items barrels drop pass a
 * fixed seed. In-process cases set static fields such as shieldEnabled, shieldHealth and the air
 * strike counters before acting, so each case fixes the state it checks.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Pickups, timed drops, shield light, power bomb, air support, satellite and score
/// multiplier in the level Scene, then their rules in-process.</summary>
public class GameItemTests
{
	/// <summary>
	/// One simulated hit: a TriggerEnter contact between a Barrel(Clone) and a Shot(Clone).
	/// Repeated with waits in between, it stands for a run of shot barrels.
	/// </summary>
	const string Shoot = "contact TriggerEnter Barrel(Clone) Shot(Clone)";

	/// <summary>
	/// Counts the live in-process objects whose name matches exactly, so clones must be named with
	/// their (Clone) suffix.
	/// </summary>
	static int Count(string name) { return Engine.Live().Count(o => o.name == name); }

	/// <summary>
	/// Screen 0 is taken after 48 shots and shows the four seeded drops. A barrel then hits the
	/// bare player and Space is pressed, and screen 1 shows health at 90 with a health package on
	/// screen. Each later screen carries the log lines printed after it, which is why the
	/// activation messages of the following pickups are searched there.
	/// </summary>
	[Fact]
	public void PickupsApplyTheirEffectWithTheirSoundAndGo()
	{
		// With seed 35, the first 48 shot barrels drop a mid shield, a double shot, a fire-rate boost and a low shield.
		GameRun run = GameRun.Play("Scene", GameRun.Repeat("wait 0.5;" + Shoot + ";wait 0.02", 48)
			+ "screen;wait 1.5;contact CollisionEnter Barrel(Clone) Player;wait 0.1;key Space;wait 0.1;screen;"
			+ "contact CollisionEnter Player HealthPackage(Clone);wait 0.1;inspect Player;"
			+ "contact CollisionEnter Player MidShield(Clone);wait 0.1;inspect Player;screen;"
			+ "contact CollisionEnter Player LowShield(Clone);wait 0.1;"
			+ "contact CollisionEnter Player DoubleShotUpgrade(Clone);wait 0.1;"
			+ "contact CollisionEnter Player FireRateBoost(Clone);wait 0.1;inspect Player;wait 1;screen", seed: 35);
		string[] s = run.Screens();
		Assert.Equal(0, run.ExitCode);
		// All four seeded drops must be present before any pickup is touched.
		foreach (string item in new[] { "MidShield", "LowShield", "DoubleShotUpgrade", "FireRateBoost" })
			Assert.Contains("object " + item + "(Clone)", s[0]);
		// The barrel contact took 10 off the unshielded player: 100 became 90.
		Assert.Contains("text HealthText: \"90\"", s[1]);
		Assert.Contains("object HealthPackage(Clone)", s[1]);
		Assert.Contains("audio HealthPickup playing", s[1]);
		Assert.Contains("MidShield Activated", s[1]);
		Assert.Contains("audio ShieldPickUp playing", s[1]);
		// The package adds 25 (60 becomes 85 in HealthPackageIsCappedAtTheMaximum), so 90 + 25 is
		// capped at 100. A mid shield taken with no shield up starts at 65.
		Assert.Contains("text HealthText: \"100\"", s[2]);
		Assert.Contains("text ShieldText: \"65\"", s[2]);
		Assert.Contains("LowShield Activated", s[2]);
		Assert.Contains("DoubleShot Activated", s[2]);
		Assert.Contains("FireRate Increased!", s[2]);
		Assert.Contains("audio RateIncreasePickup playing", s[2]);
		// A low shield on an active shield adds 20, as 50 becomes 70 in ShieldPickupRaisesOrAdds,
		// so 65 + 20 gives 85.
		Assert.Contains("text ShieldText: \"85\"", s[3]);
		Assert.Contains("object DoubleShot(Clone)", s[3]);
		// Every item touched by the player has been destroyed by the last screen.
		foreach (string item in new[] { "HealthPackage", "MidShield", "LowShield", "DoubleShotUpgrade", "FireRateBoost" })
			Assert.DoesNotContain(item + "(Clone)", s[3]);
	}

	/// <summary>
	/// At 60.9 s nothing has dropped, but by 61.1 s a power bomb item and a double shot upgrade are
	/// on screen. Taking the power bomb item raises the count from x3 to x4, while the later,
	/// uncollected items add up to x2 by 181 s and x3 by 241 s. With double shot taken, the 180 s
	/// drop is a triple shot upgrade, and by 241 s a satellite upgrade appears.
	/// </summary>
	[Fact]
	public void TimedDropsComeOnTheirMinutesOnce()
	{
		GameRun run = GameRun.Play("Scene", "wait 60.9;screen;wait 0.2;screen;"
			+ "contact CollisionEnter Player DoubleShotUpgrade(Clone);contact CollisionEnter Player PowerBombItem(Clone);"
			+ "wait 120;screen;wait 60;screen");
		string[] s = run.Screens();
		Assert.Equal(0, run.ExitCode);
		Assert.DoesNotContain("Upgrade(Clone)", s[0]);
		Assert.DoesNotContain("PowerBombItem(Clone)", s[0]);
		// The trailing newline makes the match exact: one object, with no " xN" count after the
		// name.
		Assert.Contains("object PowerBombItem(Clone)\n", s[1]);
		Assert.Contains("object DoubleShotUpgrade(Clone)\n", s[1]);
		Assert.Contains("text PowerBombCountText: \"x4\"", s[2]);
		Assert.Contains("object PowerBombItem(Clone) x2", s[2]);
		Assert.Contains("object TripleShotUpgrade(Clone)\n", s[2]);
		Assert.DoesNotContain("DoubleShotUpgrade(Clone)", s[2]);
		Assert.Contains("object PowerBombItem(Clone) x3", s[3]);
		Assert.Contains("object TripleShotUpgrade(Clone)\n", s[3]);
		Assert.Contains("object SatelliteUpgrade(Clone)\n", s[3]);
		// The spawn messages appear exactly once each, even though the run lasts past further
		// minute marks.
		Assert.Single(run.Output.Split('\n'), l => l == "Spawn a doubleShot");
		Assert.Single(run.Output.Split('\n'), l => l == "Spawn a satellite");
	}

	/// <summary>
	/// The shield light is inspected five times: before the pickup, right after it, 0.3 s later,
	/// after three barrel hits and after four more.
	/// </summary>
	[Fact]
	public void ShieldLightShowsItsTypeThenItsHealthBandAndGoesDark()
	{
		// With seed 35 the fourth shot barrel drops a mid shield.
		GameRun run = GameRun.Play("Scene", GameRun.Repeat("wait 0.5;" + Shoot + ";wait 0.02", 4)
			+ "inspect PlayerShield;contact CollisionEnter Player MidShield(Clone);wait 0.1;inspect PlayerShield;wait 0.3;inspect PlayerShield;"
			+ "wait 14;" + GameRun.Repeat("contact CollisionEnter Barrel(Clone) Player;wait 0.1", 3) + "inspect PlayerShield;"
			+ GameRun.Repeat("contact CollisionEnter Barrel(Clone) Player;wait 0.1", 4) + "screen;inspect PlayerShield", seed: 35);
		// Keeps only the indented light lines printed by the PlayerShield inspects, one per
		// inspect.
		string[] lights = run.Output.Split('\n').Where(l => l.StartsWith("  light")).ToArray();
		Assert.Equal(0, run.ExitCode);
		Assert.Equal(5, lights.Length);
		Assert.StartsWith("  light off", lights[0]);
		Assert.StartsWith("  light on green range", lights[1]);
		Assert.StartsWith("  light on green range", lights[2]);
		// Both lines start with green, but their text differs, so the light changes over time
		// while its colour holds.
		Assert.NotEqual(lights[1], lights[2]);
		// Three barrel hits of 10 take the mid shield's 65 down to 35, inside the cyan band of 40
		// and under (see ShieldLightBands).
		Assert.StartsWith("  light on cyan range", lights[3]);
		// Four more hits take 35 past zero, and the shield and its light go off. Health still
		// reads 100, because the damage left over once the shield is gone is not passed on.
		Assert.StartsWith("  light off", lights[4]);
		Assert.DoesNotContain("text ShieldText", run.After("level Scene"));
		Assert.Contains("text HealthText: \"100\"", run.After("level Scene"));
	}

	/// <summary>
	/// While paused, neither Space nor a touch on the bomb texture uses a bomb. After the pause is
	/// lifted, Space uses one, drops a health package and freezes the barrels. The barrels then
	/// score and burst, and the later presses use up the count.
	/// </summary>
	[Fact]
	public void PowerBombFreezesScoresAndDropsThenCoolsDown()
	{
		GameRun run = GameRun.Play("Scene", "key Escape;wait 6;key Space;touch PowerBombTexture;wait 0.1;untouch;screen;key Escape;wait 7;wait 13;"
			+ "key Space;wait 0.1;screen;contact CollisionEnter Barrel(Clone) Player;wait 1.5;inspect Barrel(Clone);"
			+ "wait 0.5;screen;wait 0.9;inspect PowerBombScoreText;wait 1;contact CollisionEnter Barrel(Clone) Player;wait 0.1;"
			+ "key Space;wait 2.1;key Space;wait 2.1;screen;key Space;wait 2.1;screen");
		string[] s = run.Screens();
		Assert.Equal(0, run.ExitCode);
		// Paused, by key or touch: nothing.
		Assert.Contains("text ResumeText", s[0]);
		Assert.Contains("text PowerBombCountText: \"x3\"", s[0]);
		Assert.DoesNotContain("HealthPackage(Clone)", s[0]);
		Assert.Contains("text PowerBombCountText: \"x2\"", s[1]);
		Assert.Contains("object HealthPackage(Clone)\n", s[1]);
		Assert.Contains("object PowerBombBlast(Clone)", s[1]);
		// The inspected barrel after the blast has zero velocity, gravity off and its collider
		// off, so it is held in place.
		Assert.Contains("rigidbody velocity (0.0, 0.0, 0.0) gravity False\n  collider off", s[1]);
		// Eight frozen barrels (the ninth hit the invincible player): 8^2.5 = 181, a low shield.
		Assert.Contains("text HealthText: \"100\"", s[2]);
		// The score is the barrel count raised to 2.5, truncated: 8^2.5 ≈ 181.02 gives 181. The
		// theory below checks 7 giving 129 and 10 giving 316.
		Assert.Contains("text ScoreText: \"Score: 181\"", s[2]);
		Assert.Contains("text PowerBombScoreText: \"+181\" yellow", s[2]);
		Assert.Contains("object Explosion(Clone) x8", s[2]);
		// The low shield follows the 181 score; the theory shows that 129 drops nothing.
		Assert.Contains("object LowShield(Clone)", s[2]);
		Assert.DoesNotContain("object Barrel(Clone)", s[2]);
		Assert.Contains("inspect PowerBombScoreText position (0.8, 0.6, 1.0)", s[2]);
		// The invincibility has ended; two more bombs, then none left.
		Assert.Contains("text HealthText: \"90\"", s[3]);
		Assert.Contains("text PowerBombCountText: \"x0\"", s[3]);
		Assert.Contains("object HealthPackage(Clone) x3", s[3]);
		// With the count at x0, Space does nothing more: there is no fourth package and no blast.
		Assert.Contains("text PowerBombCountText: \"x0\"", s[4]);
		Assert.Contains("object HealthPackage(Clone) x3", s[4]);
		Assert.DoesNotContain("PowerBombBlast(Clone)", s[4]);
	}

	/// <summary>
	/// The readiness rises 0.5% a shot barrel (see the readiness check in GameTests), so 200
	/// barrels reach 100%. Contacts sent while no barrel is present do not count as shot barrels,
	/// which is why the script sends far more of them.
	/// </summary>
	[Fact]
	public void AirSupportComesAtFullReadinessAndScoresItsHits()
	{
		// 200 shot barrels fill the readiness; C before that does nothing.
		GameRun run = GameRun.Play("Scene", "key C;wait 0.1;screen;" + GameRun.Repeat("wait 0.2;" + Shoot, 1012)
			+ "screen;wait 1.5;screen;key C;wait 0.1;screen;inspect AirSupportSystem;contact CollisionEnter Barrel(Clone) Player;wait 0.1;"
			+ "contact ParticleCollision Barrel(Clone) AirSupportMissile(Clone);wait 0.1;"
			+ "contact ParticleCollision Barrel(Clone) AirSupportMissile(Clone);wait 0.1;inspect Barrel(Clone);wait 1;"
			+ "contact ParticleCollision Barrel(Clone) AirSupportMissile(Clone);wait 1.2;screen;wait 3.4;key C;wait 3.3;screen;inspect AirSupportSystem;wait 1;screen");
		string[] s = run.Screens();
		Assert.Equal(0, run.ExitCode);
		// Pressing C at 0% launches no missile.
		Assert.Contains("text AirStrikeReadinessText: \"0%\"", s[0]);
		Assert.DoesNotContain("AirSupportMissile(Clone)", s[0]);
		// At full readiness, the percentage text and the not-ready texture give way to the ready
		// texture and a ready sound object.
		Assert.Contains("texture AirStrikeReadyTexture", s[1]);
		Assert.DoesNotContain("AirStrikeNotReadyTexture", s[1]);
		Assert.DoesNotContain("AirStrikeReadinessText", s[1]);
		Assert.Contains("object AirSupportReadySound(Clone)\n", s[1]);
		// The trailing newline checks that 1.5 s later there is still exactly one ready sound
		// object.
		Assert.Contains("object AirSupportReadySound(Clone)\n", s[2]);
		// Launching a strike brings a missile, hides the power bomb HUD, puts AirSupportSystem at
		// x = -8.2, plays its clip and freezes barrels the way the power bomb does.
		Assert.Contains("object AirSupportMissile(Clone)\n", s[3]);
		Assert.DoesNotContain("PowerBombTexture", s[3]);
		Assert.DoesNotContain("PowerBombCountText", s[3]);
		Assert.Contains("inspect AirSupportSystem position (-8.2, 5.0, 0.0)", s[3]);
		Assert.Contains("audio AirSupport playing", s[3]);
		Assert.Contains("rigidbody velocity (0.0, 0.0, 0.0) gravity False\n  collider off", s[3]);
		// Invincible; two barrels hit, the first one twice, both burst.
		Assert.Contains("text HealthText: \"100\"", s[4]);
		Assert.Contains("object AirSupportMissile(Clone) x2", s[4]);
		Assert.Contains("object AirStrikeHitExplosion(Clone) x2", s[4]);
		string before = s[4].Split('\n').First(l => l.StartsWith("text ScoreText"));
		// Parses N out of the quoted "Score: N" so that the final check can be relative to the
		// score before the strike scores.
		int score = int.Parse(before.Split('"')[1].Substring("Score: ".Length));
		// 2^2.5 = 5, no multiplier running.
		Assert.Contains("text ScoreText: \"Score: " + (score + 5) + "\" white", s[5]);
		Assert.Contains("text AirStrikeScoreText: \"+5\" green", s[5]);
		// Scoring resets the readiness, so the C pressed in between finds 0% and calls no second
		// strike.
		Assert.Contains("text AirStrikeReadinessText: \"0%\"", s[5]);
		// C between the last missile and the score calls no second strike.
		Assert.Contains("inspect AirSupportSystem position (8.2, 5.0, 0.0)", s[5]);
		Assert.Contains("texture PowerBombTexture", s[5]);
		Assert.Contains("text PowerBombCountText", s[5]);
		// A second later, the strike's score text has gone.
		Assert.DoesNotContain("AirStrikeScoreText", s[6]);
	}

	/// <summary>
	/// Split on "\nlevel " without skipping, s[0] holds the log before the first screen, so screens
	/// start at s[1]. The satellite fires one missile at once. The missile then finds no barrel it
	/// can hit and is gone, while the satellite moves and returns. A missile-rate boost raises the
	/// fire rate, and the last screens show the missile count growing.
	/// </summary>
	[Fact]
	public void SatelliteFiresHomingMissilesRearmedByBoosts()
	{
		// With seed 2, the first 48 shot barrels drop a satellite upgrade and two missile-rate boosts.
		GameRun run = GameRun.Play("Scene", GameRun.Repeat("wait 0.5;" + Shoot + ";wait 0.02", 48)
			+ "contact CollisionEnter Player SatelliteUpgrade(Clone);wait 0.04;screen;inspect Satellite(Clone);"
			+ "wait 0.3;screen;inspect Satellite(Clone);wait 1.7;inspect Barrel(Clone);wait 0.3;inspect HomingMissile(Clone);"
			+ "wait 0.7;inspect Satellite(Clone);screen;contact CollisionEnter Player MissileRateBoost(Clone);wait 0.1;screen;wait 1.8;screen", seed: 2);
		string[] s = run.Output.Split("\nlevel ");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("Satellite Activated!", s[0]);
		Assert.Contains("object Satellite(Clone)", s[1]);
		Assert.Contains("object MissileLauncher", s[1]);
		Assert.Contains("object HomingMissile(Clone)\n", s[1]);
		Assert.Contains("inspect Satellite(Clone) position (-1.0, -3.0, 0.0)", s[1]);
		// No explosive: the missile is gone; the satellite bobs.
		Assert.DoesNotContain("object HomingMissile(Clone)", s[2]);
		Assert.Contains("inspect Satellite(Clone) position (-0.8, -2.9, 0.0)", s[2]);
		Assert.Contains("inspect Barrel(Clone) position (-9.5, 2.2, 0.0)", s[2]);
		// From (-0.2, -2.8), the barrel at (-9.5, 2.2) lies along (-9.3, 5.0), which normalises to
		// about (-0.88, 0.47), the printed forward. The missile has turned toward the barrel.
		Assert.Contains("inspect HomingMissile(Clone) position (-0.2, -2.8, 0.0) forward (-0.9, 0.5, 0.0) tag Shot", s[2]);
		// Back where it started after one 3 s swing, before the snap.
		Assert.Contains("inspect Satellite(Clone) position (-1.0, -3.0, 0.0)", s[2].Substring(s[2].IndexOf("inspect HomingMissile")));
		// The log line after the message shows the missile period the boost has set.
		Assert.Contains("Missile Rate Increased!\n1.75", s[3]);
		Assert.Contains("object HomingMissile(Clone) x2", s[4]);
		Assert.Contains("object HomingMissile(Clone) x3", s[5]);
	}

	/// <summary>
	/// At 22 s the no-damage timer is yellow. A barrel hit then starts double score, and the next
	/// shot barrel scores 2, with a tinted score and a countdown. Once double score ends, the timer
	/// restarts from the hit. Later, triple score arrives without a hit, so one more shot barrel
	/// makes 2 + 3 = 5.
	/// </summary>
	[Fact]
	public void NoDamageGivesDoubleOnAHitThenTripleAtTheThreshold()
	{
		GameRun run = GameRun.Play("Scene", "wait 22;screen;contact CollisionEnter Barrel(Clone) Player;wait 0.1;" + Shoot
			+ ";wait 1;screen;wait 30.5;screen;wait 40;screen;" + Shoot + ";wait 1;screen");
		string[] s = run.Screens();
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("text NoDamageTimeText: \"20\" yellow", s[0]);
		Assert.Contains("DoubleScore Activated", s[0]);
		Assert.Contains("text ScoreText: \"Score: 2\" RGBA(1, 0.96, 0.65, 1)", s[1]);
		Assert.Contains("text ScoreMultiplyCountDownTimerText: \"28\"", s[1]);
		Assert.Contains("text DoubleScoreText(Clone): \"Double Score!\"", s[1]);
		Assert.DoesNotContain("NoDamageTimeText", s[1]);
		Assert.Contains("text ScoreText: \"Score: 2\" white", s[2]);
		Assert.Contains("text NoDamageTimeText: \"38\" white", s[2]);
		Assert.DoesNotContain("ScoreMultiplyCountDownTimerText", s[2]);
		Assert.Contains("text ScoreText: \"Score: 2\" RGBA(0.12, 1, 0.12, 1)", s[3]);
		Assert.Contains("text TripleScoreText(Clone): \"Triple Score!\"", s[3]);
		Assert.Contains("text ScoreMultiplyCountDownTimerText: \"27\"", s[3]);
		Assert.Contains("text ScoreText: \"Score: 5\"", s[4]);
	}

	// Rules, in-process.

	// Rule: a missile-rate boost before the satellite lowers the period that its launcher starts with.
	[Fact]
	public void MissileRateBoostBeforeTheSatelliteLowersItsStartingPeriod()
	{
		// The rule is checked on the static missilePeriod before any satellite exists; activating
		// the satellite must then fire a missile within 0.04 s.
		Level.Load("Scene");
		GameManager manager = Level.Get<GameManager>("GameManagerObject");
		float period = GameManager.missilePeriod;
		manager.increaseMissileFireRate();
		Assert.Equal(period - manager.boostMissileRatePackageValue, GameManager.missilePeriod);
		manager.activateSatellite();
		Level.Wait(0.04f);
		Assert.Equal(1, Count("HomingMissile(Clone)"));
	}

	/// <summary>
	/// The object is named "Item" and only tagged, so the tag alone picks the shield type. With no
	/// shield, the shield is set to 40, 65 or 100. On an active 50, it becomes 70, 83 or 95.
	/// </summary>
	[Theory]
	[InlineData("LowShield", false, 40)]
	[InlineData("MidShield", false, 65)]
	[InlineData("HighShield", false, 100)]
	[InlineData("LowShield", true, 70)]
	[InlineData("MidShield", true, 83)]
	[InlineData("HighShield", true, 95)]
	public void ShieldPickupRaisesOrAdds(string tag, bool up, int expected)
	{
		Level.Load("Scene");
		GameManager.shieldEnabled = up;
		GameManager.shieldHealth = up ? 50 : 0;
		GameObject item = new GameObject("Item");
		item.tag = tag;
		Engine.Contact("CollisionEnter", GameObject.Find("Player"), item);
		Level.Wait(0.1f);
		Assert.True(GameManager.shieldEnabled);
		Assert.Equal(expected, GameManager.shieldHealth);
		Assert.Null(GameObject.Find("Item"));
		// The pickup sets the player's AudioSource clip to ShieldPickUp.
		Assert.Equal("ShieldPickUp", Level.Get<AudioSource>("Player").clip.name);
	}

	/// <summary>
	/// The package adds 25: 60 becomes 85, while 90 + 25 is capped at 100.
	/// </summary>
	[Theory]
	[InlineData(60, 85)]
	[InlineData(90, 100)]
	public void HealthPackageIsCappedAtTheMaximum(int health, int expected)
	{
		Level.Load("Scene");
		GameManager manager = Level.Get<GameManager>("GameManagerObject");
		manager.playerHealth = health;
		manager.replenishHealth();
		Assert.Equal(expected, manager.playerHealth);
	}

	/// <summary>
	/// The score is the barrel count raised to 2.5, truncated, then multiplied. For 5 barrels under
	/// double score, 5^2.5 ≈ 55.9 truncates to 55, and 55 × 2 = 110 rather than 111. The drop
	/// follows the final score, not the count: 181 and 264 give a low shield, 129 and 110 nothing,
	/// and 316 a power bomb item. When missiles are not allowed, 316 also gives a satellite
	/// upgrade.
	/// </summary>
	[Theory]
	[InlineData(7, "", false, 129, "")]
	[InlineData(8, "", false, 181, "LowShield")]
	[InlineData(6, "triple", false, 264, "LowShield")]
	[InlineData(5, "double", false, 110, "")]
	[InlineData(10, "", true, 316, "PowerBombItem")]
	[InlineData(10, "", false, 316, "PowerBombItem SatelliteUpgrade")]
	public void PowerBombScoreAndItsItems(int barrels, string multiplier, bool missiles, int score, string items)
	{
		Level.Load("Scene");
		GameManager manager = Level.Get<GameManager>("GameManagerObject");
		DetonatePowerBomb bomb = Level.Get<DetonatePowerBomb>("DetonatePowerBomb");
		// The barrels are created directly, so freezeHazards has live barrels to act on before the
		// score is calculated.
		for (int n = 0; n < barrels; n++) UnityEngine.Object.Instantiate(manager.explosiveBarrel);
		manager.doubleScoreActivated = multiplier == "double";
		manager.tripleScoreActivated = multiplier == "triple";
		manager.missileAllowed = missiles;
		bomb.freezeHazards();
		bomb.calculatePowerBombScore();
		Assert.Equal(score, manager.barrelsDestroyed);
		Assert.Equal("+" + score, bomb.powerBombScoreText.text);
		string[] dropped = Engine.Live().Select(o => o.name).Where(n => n == "LowShield(Clone)" || n == "PowerBombItem(Clone)" || n == "SatelliteUpgrade(Clone)").ToArray();
		Assert.Equal(items, string.Join(" ", dropped).Replace("(Clone)", ""));
	}

	/// <summary>
	/// The counts are written straight after launch in place of real hits. Three barrels under
	/// double score give 3^2.5 ≈ 15.6, truncated to 15, then doubled to 30. The score lands between
	/// 8.9 s and 9.1 s after launch. At that point, invincibility ends, the readiness returns to 0
	/// and both counters are cleared.
	/// </summary>
	[Theory]
	[InlineData(2, 1, "", 6)]
	[InlineData(3, 0, "double", 30)]
	[InlineData(0, 2, "triple", 48)]
	public void AirSupportScoreFormulaAndMultipliers(int barrels, int superHazards, string multiplier, int score)
	{
		Level.Load("Scene");
		GameManager manager = Level.Get<GameManager>("GameManagerObject");
		AirSupportSystem.airStrikeReadiness = 100f;
		Input.SetKey(KeyCode.C, true);
		Level.Wait(0.02f);
		Input.SetKey(KeyCode.C, false);
		AirSupportSystem.airStrikeHitBarrelCount = barrels;
		AirSupportSystem.airStrikeSuperHazardCount = superHazards;
		manager.doubleScoreActivated = multiplier == "double";
		manager.tripleScoreActivated = multiplier == "triple";
		Level.Wait(8.9f);
		Assert.Equal(0, manager.barrelsDestroyed);
		Assert.True(manager.invincibilityEnabled);
		Level.Wait(0.2f);
		Assert.Equal(score, manager.barrelsDestroyed);
		Assert.False(manager.invincibilityEnabled);
		Assert.Equal(0f, AirSupportSystem.airStrikeReadiness);
		Assert.Equal(0, AirSupportSystem.airStrikeHitBarrelCount + AirSupportSystem.airStrikeSuperHazardCount);
	}

	/// <summary>
	/// With nothing picked up by 242 s, the 180 s drop repeats the double shot, giving two, and a
	/// satellite upgrade comes. If triple shot is already on and missiles are allowed, none of
	/// these drop. Four power bomb items drop in both cases.
	/// </summary>
	[Theory]
	[InlineData(false, false, 2, 0, 1)]
	[InlineData(true, true, 0, 0, 0)]
	public void TimedDropScheduleAndOnceOnly(bool triple, bool missiles, int doubles, int triples, int satellites)
	{
		Level.Load("Scene");
		GameManager manager = Level.Get<GameManager>("GameManagerObject");
		if (triple) manager.upgradeShot(GameManager.ShotUpgrade.TripleShot);
		manager.missileAllowed = missiles;
		Level.Wait(242f);
		Assert.Equal(doubles, Count("DoubleShotUpgrade(Clone)"));
		Assert.Equal(triples, Count("TripleShotUpgrade(Clone)"));
		Assert.Equal(satellites, Count("SatelliteUpgrade(Clone)"));
		Assert.Equal(4, Count("PowerBombItem(Clone)"));
	}

	/// <summary>
	/// Hits are dealt at the listed seconds. One hit at 22 s gives double score by 22.1 s. No hits
	/// at all gives triple score by 42 s. A hit at 10 s restarts the clean time, so a hit at 22 s
	/// gives no multiplier. The countdown text is shown only while a multiplier runs.
	/// </summary>
	[Theory]
	[InlineData("22", 22.1f, true, false)]
	[InlineData("", 42f, false, true)]
	[InlineData("10 22", 22.1f, false, false)]
	public void ScoreMultiplierPaths(string hits, float until, bool doubled, bool tripled)
	{
		Level.Load("Scene");
		GameManager manager = Level.Get<GameManager>("GameManagerObject");
		float now = 0.02f;
		foreach (string hit in hits.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			Level.Wait(float.Parse(hit) - now);
			now = float.Parse(hit);
			manager.depletePlayerLifeForce(10);
		}
		Level.Wait(until - now);
		Assert.Equal(doubled, manager.isDoubleScoreActivated());
		Assert.Equal(tripled, manager.isTripleScoreActivated());
		Assert.Equal(doubled || tripled, manager.scoreMultiplyCountDownTimerText.enabled);
	}

	/// <summary>
	/// The bands are: above 65 magenta, 41 to 65 green, and 40 or less cyan. The light is first set
	/// to white, so the colour checked must come from an update within the 0.1 s wait.
	/// </summary>
	[Theory]
	[InlineData(66, "magenta")]
	[InlineData(65, "green")]
	[InlineData(41, "green")]
	[InlineData(40, "cyan")]
	[InlineData(1, "cyan")]
	public void ShieldLightBands(int health, string colour)
	{
		Level.Load("Scene");
		GameManager.shieldEnabled = false;
		Level.Get<GameManager>("GameManagerObject").activateShield(GameManager.ShieldType.MidShield);
		Light light = Level.Get<Light>("PlayerShield");
		light.color = Color.white;
		GameManager.shieldHealth = health;
		Level.Wait(0.1f);
		Color expected = colour == "magenta" ? Color.magenta : colour == "green" ? Color.green : Color.cyan;
		Assert.True(light.color == expected, light.color.ToString());
		Assert.True(light.enabled);
	}
}

/// <summary>The public calls: PowerBombTextAnimation, ScreenPositioning, GUIAspectRatioScale, RandomShockWaves.</summary>
public class PublicCallTests
{
	/// <summary>
	/// Starting from black, 0.25 s of animation reaches full white with alpha 1 and a positive
	/// horizontal offset. Stopping resets the offset at once, and it stays at 0 afterwards.
	/// </summary>
	[Fact]
	public void PowerBombTextAnimationAnimatesAndStops()
	{
		Level.Load("Scene");
		GameObject text = new GameObject("AnimatedText");
		text.AddComponent<GUIText>().color = new Color(0f, 0f, 0f, 1f);
		PowerBombTextAnimation animation = text.AddComponent<PowerBombTextAnimation>();
		animation.animateTextColor();
		Level.Wait(0.25f);
		Assert.True(text.guiText.color.r >= 1f && text.guiText.color.g >= 1f && text.guiText.color.b >= 1f);
		Assert.Equal(1f, text.guiText.color.a);
		Assert.True(text.guiText.pixelOffset.x > 0.1f);
		animation.stopTextColorAnimation();
		Assert.Equal(0f, text.guiText.pixelOffset.x);
		Level.Wait(0.3f);
		Assert.Equal(0f, text.guiText.pixelOffset.x);
	}

	[Fact]
	public void ScreenPositioningPlacesAtItsAnchor()
	{
		// Each object is inspected after one short wait, so the checks see where ScreenPositioning
		// placed it.
		GameRun run = GameRun.Play("Scene", "wait 0.02;inspect Floor;inspect TimedUpgradeSpawner;inspect PowerBombItemSpawn");
		Assert.Equal(0, run.ExitCode);
		// 1280x720 over an orthographic camera of size 5: 72 pixels a unit.
		Assert.Contains("inspect Floor position (0.0, -5.0, 0.0)", run.Output);
		Assert.Contains("inspect TimedUpgradeSpawner position (-2.8, 3.6, 0.0)", run.Output);
		Assert.Contains("inspect PowerBombItemSpawn position (0.0, 2.9, 0.0)", run.Output);
	}

	[Fact]
	public void GUIAspectRatioScaleScalesByTheScreenRatio()
	{
		Level.Load("MainMenu");
		Vector3 scale = GameObject.Find("Logo").transform.localScale;
		// x keeps 0.1, while y is scaled by the 1280/720 screen ratio: 0.1 × 1.778 ≈ 0.1778.
		Assert.Equal(0.1f, scale.x, 4);
		Assert.Equal(0.1f * 1280f / 720f, scale.y, 4);
	}

	[Fact]
	public void RandomShockWavesComeEvery1point2Seconds()
	{
		// Each of the three screens, 1.2 s apart, holds exactly one shock wave. The three distinct
		// inspect lines show that each one appears at a different place.
		GameRun run = GameRun.Play("MainMenu", "wait 0.1;screen;inspect ShockWave(Clone);wait 1.2;screen;inspect ShockWave(Clone);wait 1.2;screen;inspect ShockWave(Clone)");
		Assert.Equal(0, run.ExitCode);
		string[] screens = run.Screens();
		Assert.Equal(3, screens.Length);
		Assert.All(screens, s => Assert.Contains("object ShockWave(Clone)\n", s));
		string[] places = run.Output.Split('\n').Where(l => l.StartsWith("inspect ShockWave(Clone)")).Distinct().ToArray();
		Assert.Equal(3, places.Length);
	}
}
