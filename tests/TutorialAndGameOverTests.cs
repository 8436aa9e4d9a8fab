/*
 * Tests for the tutorial and game-over scenes, written in two styles. Scripted tests pass
 * GameRun.Play a start scene, a command string and starting prefs, then check the exit code, the
 * captured screen dumps, the output lines and the final prefs. Screens() returns one entry per
 * "screen" command, and each entry also holds the inspect lines printed after that screen up to
 * the next one. Direct tests set PlayerPrefs before Level.Load, advance time with Level.Wait, and
 * tap GUI elements through Click.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialAndGameOverTests
{
	// A left click over the centre of the object's GUI element, released on the next frame.
	static void Click(string name)
	{
		// Press and release use the same centre on separate Engine.Step calls, so the scene sees
		// one frame with the button held and one with it released, both over the element.
		Vector3 centre = Level.Get<GUIElement>(name).centre;
		Input.SetMouse(true, centre);
		Engine.Step();
		Input.SetMouse(false, centre);
		Engine.Step();
	}

	[Fact]
	public void TutorialNewFromFirstStartRunsTheLessonsFillsAirSupportAndExitsToTheGame()
	{
		// The script has eight "screen" commands, hence eight dumps. The entry for s[3] also
		// carries the inspects made after the replay.
		GameRun run = GameRun.Play("MainMenu",
			"wait 1; click Start; wait 0.5; screen; click ExitTutorialText; wait 7; screen; inspect Player;"
			+ "wait 3; screen; inspect Player; wait 1.2; screen; inspect Player; click ReplayText; wait 7; inspect Player; wait 5;"
			+ "click NextTutorialText; wait 5.6; screen; inspect Player; wait 1.1;"
			+ "click NextTutorialText; wait 12.2; click NextTutorialText; wait 9.8; click NextTutorialText; wait 0.1; screen; inspect Player; inspect TutorialManager;"
			+ "wait 18.1; contact TriggerEnter Barrel(Clone) Shot(Clone); wait 0.1; contact TriggerEnter Barrel(Clone) Shot(Clone); wait 0.1;"
			+ "contact TriggerEnter Barrel(Clone) Shot(Clone); wait 0.1; screen; inspect TutorialManager;"
			+ "wait 2; click ExitTutorialText; wait 0.1; screen", "FirstGame=0 StartGame=0");
		Assert.Equal(0, run.ExitCode);
		string[] s = run.Screens();
		Assert.Equal(8, s.Length);
		Assert.Contains("text TutorialTopic: \"Navigation\"", s[0]);
		// Readiness starts at 98.5%, so the three barrels shot later bring it to exactly 100%.
		Assert.Contains("text AirSupportReadinessText: \"98.5%\"", s[0]);
		Assert.DoesNotContain("ReplayText", s[0]);
		// The exit tap during the lesson did nothing; the robot walks left, then right, then stops.
		Assert.StartsWith("Tutorial_new", s[1]);
		Assert.Contains("texture LeftArrow: LeftIndicate", s[1]);
		Assert.Contains("animator MovementState 1", s[1]);
		Assert.Contains("texture RightArrow: RightIndicate", s[2]);
		Assert.Contains("animator MovementState 2", s[2]);
		Assert.DoesNotContain("ReplayText", s[2]);
		Assert.Contains("animator MovementState 4", s[3]);
		Assert.Contains("texture RightArrow: RightNormal", s[3]);
		Assert.Contains("text ReplayText", s[3]);
		Assert.Contains("text NextTutorialText", s[3]);
		Assert.Contains("text ExitTutorialText", s[3]);
		// Replay walks left again.
		Assert.Contains("inspect Player position (6.3, -5.0, 0.0) forward (0.0, 0.0, 1.0) tag Player\n  rigidbody velocity (0.0, 0.0, 0.0) gravity True\n  animator MovementState 1", s[3]);
		// Jumping: the barrel, the jump impulse, the jump button lit.
		Assert.Contains("texture JumpButton: JumpButtonIndicate", s[4]);
		Assert.Contains("object Barrel(Clone)", s[4]);
		// The upward 8.0 velocity is the jump impulse, caught 5.6 s after the jump lesson starts.
		Assert.Contains("rigidbody velocity (0.0, 8.0, 0.0)", s[4]);
		// Air support: the robot back at its screen anchor, where it stood after the first lesson.
		Assert.Contains("text TutorialTopic: \"Air Support\"", s[5]);
		Assert.Contains("inspect Player position (7.5, -5.0, 0.0)", s[5]);
		Assert.Contains("audio AirSupportReady stopped", s[5]);
		// The first inspect after s[3] shows 7.5, where the robot stood at the end of the first
		// lesson; air support returns it there after it moved to 4.8 while jumping.
		Assert.Contains("inspect Player position (7.5, -5.0, 0.0)", s[3]);
		Assert.Contains("inspect Player position (4.8, -5.0, 0.0)", s[4]);
		// Three barrels shot: 98.5% + 3 x 0.5% = 100%, barrels and shots gone, ready once.
		Assert.Single(run.Output.Split('\n'), l => l == "Tutorial AirStrike Ready");
		Assert.Contains("texture AirSupportReadyTexture", s[6]);
		Assert.DoesNotContain("AirSupportReadinessText", s[6]);
		Assert.DoesNotContain("AirSupportNotReadyTexture", s[6]);
		// The trailing newline needs a line holding only the barrel's name, so a barrel object is
		// still present.
		Assert.Contains("object Barrel(Clone)\n", s[6]);
		Assert.DoesNotContain("Shot(Clone)", s[6]);
		Assert.Contains("audio AirSupportReady playing", s[6]);
		// Leaving with StartGame 0 here goes to "Scene", the game, and the main-menu music object
		// is not carried over.
		Assert.StartsWith("Scene", s[7]);
		Assert.DoesNotContain("MainMenuSoundControl", s[7]);
		Assert.Equal(0, run.Pref("StartGame"));
		// Finishing the tutorial sets FirstGame to 1 and leaves StartGame at 0.
		Assert.Equal(1, run.Pref("FirstGame"));
	}

	[Fact]
	public void TutorialPagesThroughFourPagesThenGoesToTheGame()
	{
		string[] pages = { "GameControls", "GameHUD", "GamePickups", "HoldingDeviceTexture" };
		// StartGame=1 sends the fifth tap to the game. The direct test below shows StartGame 0
		// going to the main menu instead.
		GameRun run = GameRun.Play("Tutorial",
			"wait 0.1; screen; click Instructions; screen; click Instructions; screen; click Instructions; screen;"
			+ "click Instructions; screen; click Instructions; wait 0.1; screen", "StartGame=1 FirstGame=0");
		Assert.Equal(0, run.ExitCode);
		string[] s = run.Screens();
		Assert.Equal(6, s.Length);
		Assert.Contains("text Instructions: \"Tap to continue\"", s[0]);
		// The "texture G" prefix covers the three page names that start with G.
		Assert.DoesNotContain("texture G", s[0]);
		for (int page = 0; page < 4; page++) {
			Assert.DoesNotContain("Instructions", s[page + 1]);
			// Each page screen shows exactly its own texture. The trailing colon stops one name
			// from matching as the prefix of another.
			for (int other = 0; other < 4; other++)
				Assert.Equal(other == page, s[page + 1].Contains("texture " + pages[other] + ":"));
		}
		Assert.StartsWith("Scene", s[5]);
		Assert.DoesNotContain("MainMenuSoundControl", s[5]);
		Assert.Equal(0, run.Pref("StartGame"));
		Assert.Equal(1, run.Pref("FirstGame"));
	}

	[Fact]
	public void GameOverShowsTheScoresSetsTheRecordsAndReturnsToTheMenu()
	{
		// The screens at about 5.9 s and 6.1 s show that the scene switches to the main menu
		// between those two times.
		GameRun run = GameRun.Play("GameOverScene", "wait 0.1; screen; inspect GameOverSoundScript; wait 5.8; screen; wait 0.2; screen",
			"LastScore=1000 LastSurvivalTime=65 HighScore=1500 SurvivalTimeRecord=60 MusicEnabled=0 FacebookScoreUploaded=1");
		Assert.Equal(0, run.ExitCode);
		string[] s = run.Screens();
		Assert.Equal(3, s.Length);
		// 65 s: 65^1.5 = 524.04, cut to 524; 1000 + 524 = 1524 beats 1500.
		Assert.Contains("text GameOver: \"Score: 1000\"", s[0]);
		// 65 s is shown as minutes and two-digit seconds, 1:05.
		Assert.Contains("text SurvivalTimeScript: \"Survival Time 1:05\"", s[0]);
		Assert.Contains("text SurvivalScoreText: \"Survival Score: 524\"", s[0]);
		// Yellow marks a new high score, together with the fireworks and the NewHighScore sound,
		// which plays even with MusicEnabled=0.
		Assert.Contains("text TotalScoreText: \"Total Score: 1524\" yellow", s[0]);
		Assert.Contains("object FireWorks(Clone)", s[0]);
		Assert.DoesNotContain("RobotExplosion", s[0]);
		Assert.Contains("audio NewHighScore playing", s[0]);
		Assert.StartsWith("GameOverScene", s[1]);
		Assert.StartsWith("MainMenu", s[2]);
		Assert.Contains("text HighScore_Barrel: \"HighScore: 1524\"", s[2]);
		Assert.Equal(1524, run.Pref("LastTotalScore"));
		// The new record clears FacebookScoreUploaded from 1 to 0.
		Assert.Equal(0, run.Pref("FacebookScoreUploaded"));
		Assert.Equal(1524, run.Pref("HighScore"));
		Assert.Equal(1, run.Pref("NewHighScoreObtained"));
		// The survival record rises from 60 to 65 because this run lasted longer.
		Assert.Equal(65, run.Pref("SurvivalTimeRecord"));
	}

	// Rule: each lesson's menu opens only when its timeline ends; next is hidden on the last one,
	// whose end shows the device-holding page and 3 s later, with StartGame 0, the main menu.
	[Fact]
	public void LessonMenuOpensAtTheEndOfItsTimelineAndNextIsHiddenOnTheLast()
	{
		PlayerPrefs.SetInt("StartGame", 0);
		PlayerPrefs.SetInt("FirstGame", 0);
		Level.Load("Tutorial_new");
		// The length of each of the six lesson timelines, in seconds.
		float[] lengths = { 11.5f, 6.5f, 12f, 9.1f, 20f, 10f };
		for (int lesson = 0; lesson < lengths.Length; lesson++) {
			// Lessons after the first are started by tapping Next on the previous lesson's menu.
			if (lesson > 0) Click("NextTutorialText");
			Level.Wait(lengths[lesson] - 0.2f);
			// A tap 0.2 s before the timeline ends must leave the menu closed.
			Click("NextTutorialText");
			Assert.False(Level.Get<GUIText>("ReplayText").enabled, "lesson " + lesson);
			Assert.False(Level.Get<GUIText>("ExitTutorialText").enabled, "lesson " + lesson);
			Level.Wait(0.2f);
			Assert.True(Level.Get<GUIText>("ReplayText").enabled, "lesson " + lesson);
			Assert.True(Level.Get<GUIText>("ExitTutorialText").enabled, "lesson " + lesson);
			// Next stays visible on lessons 0 to 4 and is hidden on lesson 5, the last.
			Assert.Equal(lesson < 5, Level.Get<GUIText>("NextTutorialText").enabled);
		}
		Assert.True(Level.Get<GUITexture>("HoldingDeviceTutorialTexture").enabled);
		Assert.True(Level.Get<GUITexture>("BlackTexture").enabled);
		// 2.8 s after the last lesson ends the scene is unchanged; by 3.0 s the main menu has
		// loaded.
		Level.Wait(2.8f);
		Assert.Equal("Tutorial_new", Application.loadedLevelName);
		Level.Wait(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstGame"));
	}

	// Rule: the tap after the fourth page leaves (StartGame 0: the main menu) and shows no page again.
	[Fact]
	public void TutorialTapAfterTheFourthPageLeavesForTheMenu()
	{
		PlayerPrefs.SetInt("StartGame", 0);
		Level.Load("Tutorial");
		// Four taps reach the fourth page, the device-holding one.
		for (int tap = 0; tap < 4; tap++) Click("Instructions");
		Assert.True(Level.Get<GUITexture>("HoldingDeviceTexture").enabled);
		Assert.False(Level.Get<GUITexture>("GameControls").enabled);
		Click("Instructions");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("StartGame"));
	}

	// Rules: a total equal to the high score is no record; a survival time under the record leaves it.
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void EqualTotalIsNoRecordAndTheSurvivalRecordOnlyRises(int musicEnabled, bool playing)
	{
		PlayerPrefs.SetInt("LastScore", 1000);
		// 100 s gives 100^1.5 = 1000 survival points, so the total is 1000 + 1000 = 2000, equal to
		// the high score.
		PlayerPrefs.SetInt("LastSurvivalTime", 100);
		PlayerPrefs.SetInt("HighScore", 2000);
		// The record of 150 is above the run's 100 s, so it must stay at 150.
		PlayerPrefs.SetInt("SurvivalTimeRecord", 150);
		PlayerPrefs.SetInt("MusicEnabled", musicEnabled);
		Level.Load("GameOverScene");
		Assert.Equal("Total Score: 2000", Level.Get<GUIText>("TotalScoreText").text);
		Assert.NotEqual(Color.yellow, Level.Get<GUIText>("TotalScoreText").color);
		// Without a record the robot explosion appears instead of the fireworks.
		Assert.NotNull(GameObject.Find("RobotExplosion(Clone)"));
		Assert.Null(GameObject.Find("FireWorks(Clone)"));
		Assert.Equal(2000, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("NewHighScoreObtained"));
		Assert.Equal(150, PlayerPrefs.GetInt("SurvivalTimeRecord"));
		// 100 s is shown as 1:40.
		Assert.Equal("Survival Time 1:40", Level.Get<GUIText>("SurvivalTimeScript").text);
		AudioSource sound = Level.Get<AudioSource>("GameOverSoundScript");
		// The GameOver clip plays only in the MusicEnabled 0 case, as the InlineData rows set out.
		Assert.Equal(playing, sound.isPlaying);
		if (playing) Assert.Equal("GameOver", sound.clip.name);
	}
}
