using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Facebook;
using UnityEngine;
using Xunit;

/// <summary>Splash, auto-login, main menu, Facebook, leaderboard and ads.</summary>
public class MenuTests
{
	const string NoPlayer = "{\"appId\":\"1\",\"users\":[]}";
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	// The logo fades in over the black cover, fades out from 4.5 s, then the main menu at 6.5 s.
	[Fact]
	public void Splash_FadesInAndOutThenLoadsMainMenu()
	{
		GameRun run = GameRun.Play("Splash", "wait 1;screen;wait 5.3;screen;wait 0.3");
		string[] screens = run.Screens();
		Assert.Contains("texture BlackTexture: BlackTexture RGBA(0, 0, 0, 0.81)", screens[0]);
		Assert.Contains("texture LogoTexture: LogoTexture grey 0.19", screens[0]);
		Assert.Contains("texture BlackTexture: BlackTexture RGBA(0, 0, 0, 0.35)", screens[1]);
		Assert.Contains("texture LogoTexture: LogoTexture grey 0.65", screens[1]);
		Assert.DoesNotContain("Loaded level MainMenu", screens[0]);
		Assert.StartsWith("Splash\n", screens[1]);
		Assert.Contains("Load Main Menu\nLoaded level MainMenu", screens[1]);
		Assert.Equal(0, run.ExitCode);
	}

	// Auto-login off goes straight to the menu; on, the text shows while Init and Login run,
	// and the menu loads once logged in or once the login failed.
	[Theory]
	[InlineData("FbAutoLogin=0", null, "MainMenu", null)]
	[InlineData("FbAutoLogin=1", null, "FBAutoLogin\ntext ConnectingToFacebookText: \"Connecting to Facebook...\"", "Login was successful!")]
	[InlineData("FbAutoLogin=1", NoPlayer, "FBAutoLogin\ntext ConnectingToFacebookText: \"Connecting to Facebook...\"", "Error Response:\nNo player to sign in")]
	public void AutoLogin_ReachesMainMenu(string prefs, string facebook, string firstScreen, string login)
	{
		GameRun run = GameRun.Play("FBAutoLogin", "wait 0.02;screen;wait 0.1", prefs, facebook);
		Assert.StartsWith(firstScreen, run.Screens()[0]);
		string beforeMenu = run.Output.Substring(0, run.Output.IndexOf("Loaded level MainMenu"));
		if (login == null) Assert.DoesNotContain("Facebook was initialized", beforeMenu);
		else Assert.Contains("Facebook was initialized\n" + login, beforeMenu);
		Assert.Equal(0, run.ExitCode);
	}

	// High score, banner on the first frame, the cover cleared and left at 0, a ping every
	// 6 s, and the sound toggles kept in prefs and across loads as one instance, hidden elsewhere.
	[Fact]
	public void MainMenu_Opens()
	{
		GameRun run = GameRun.Play("MainMenu", "wait 0.5;screen;wait 7.5;screen;click GameMusicControl;click SoundEffectsControl;"
			+ "inspect MainMenuSoundControl;click FacebookFollowButton;click FacebookFollowButton;wait 1.1;screen;"
			+ "click GameMusicControl;inspect MainMenuSoundControl;click LaunchTutorial;wait 0.1;screen", "HighScore=77");
		string[] screens = run.Screens();
		Assert.StartsWith("Loaded level MainMenu\nBanner: requested\n", run.Output);
		Assert.Contains("text HighScore_Barrel: \"HighScore: 77\"", screens[0]);
		Assert.Contains("texture BlackTexture: BlackTexture RGBA(0, 0, 0, 0.91)", screens[0]);
		Assert.Contains("texture BlackTexture: BlackTexture RGBA(0, 0, 0, 0)\n", screens[1]);
		Assert.Equal(2, Count(run.Output.Substring(0, run.Output.IndexOf("inspect")), "Coroutine run!\n8.8.8.8\nInternet connection available"));
		Assert.Contains("audio MenuMusic stopped disabled", screens[1]);
		Assert.Contains("texture GameMusicControl: UnMuteMusicTexture", screens[2]);
		Assert.Contains("texture SoundEffectsControl: UnMuteSoundEffectsTexture", screens[2]);
		Assert.Equal(1, Count(screens[2], "object MainMenuSoundControl"));
		Assert.Contains("audio MenuMusic playing", screens[2]);
		Assert.StartsWith("Tutorial_new", screens[3]);
		Assert.Contains("object MainMenuSoundControl", screens[3]);
		Assert.DoesNotContain("texture GameMusicControl", screens[3]);
		Assert.DoesNotContain("texture SoundEffectsControl", screens[3]);
		Assert.Equal(0, run.Pref("MusicEnabled"));
		Assert.Equal(1, run.Pref("SoundEffectsEnabled"));
		Assert.Equal(0, run.ExitCode);
	}

	// Start and its routing rule: FirstGame 0 or any value but 1 leaves firstGame true (the
	// tutorial with StartGame 1); 1 goes to the game without the menu music.
	[Theory]
	[InlineData(0, "Tutorial_new", 1)]
	[InlineData(1, "Scene", 0)]
	[InlineData(2, "Tutorial_new", 1)]
	public void Start_RoutesByFirstGame(int firstGame, string level, int startGame)
	{
		GameRun run = GameRun.Play("MainMenu", "wait 0.2;click Start;screen", "FirstGame=" + firstGame);
		string screen = run.Screens()[0];
		Assert.StartsWith(level + "\n", screen);
		Assert.Equal(level == "Tutorial_new", screen.Contains("object MainMenuSoundControl"));
		Assert.Equal(startGame, run.Pref("StartGame"));
		Assert.Equal(0, run.ExitCode);
	}

	// The tutorial button opens Tutorial_new, Exit quits.
	[Theory]
	[InlineData("LaunchTutorial", "Banner: destroyed\nLoaded level Tutorial_new\n")]
	[InlineData("Exit", "Quit\n")]
	public void MenuButtons_TutorialAndExit(string button, string end)
	{
		GameRun run = GameRun.Play("MainMenu", "wait 0.2;click " + button);
		Assert.EndsWith(end, run.Output);
		Assert.Equal(0, run.ExitCode);
	}

	// Login from the menu, the score upload and the high score post once; Exit & log off
	// logged in quits; logged out it only clears auto-login, and a click on login while one is
	// under way reloads the menu after 3 s.
	[Fact]
	public void FacebookLogin_FromMenu_AndLogOff()
	{
		GameRun run = GameRun.Play("MainMenu", "wait 0.2;click FacebookLogin;wait 0.5;screen;prefs;click Exit_and_LogOff;wait 1",
			"LastTotalScore=5000 HighScore=5000 NewHighScoreObtained=1");
		string screen = run.Screens()[0];
		Assert.Contains("Login facebook\nFacebook was initialized\nLogin was successful!", run.Output);
		Assert.Equal(1, Count(run.Output, "Entered Score Callback"));
		Assert.Equal(1, Count(run.Output, "Score successfully posted"));
		Assert.Equal(1, Count(run.Output, "FB.Feed: I got a new Highscore of 5000 points in"));
		Assert.DoesNotContain("texture FacebookLogin", screen);
		Assert.Contains("texture BragTexture", screen);
		Assert.Contains("text LeaderBoardText: \"Leaderboard\" white", screen);
		Assert.Contains("text Exit_and_LogOff: \"Exit & Log Off\" white", screen);
		Assert.Contains("pref FbAutoLogin = 1", screen);
		Assert.EndsWith("AutoLogin: 0\nQuit\n", run.Output);
		Assert.Equal(0, run.Pref("FbAutoLogin"));
		Assert.Equal(0, run.ExitCode);

		run = GameRun.Play("MainMenu", "wait 0.2;click Exit_and_LogOff;click FacebookLogin;wait 2.9;screen;wait 0.2", "FbAutoLogin=1", NoPlayer);
		Assert.Contains("No player to sign in", run.Output);
		Assert.Contains("AutoLogin: 0", run.Output);
		Assert.DoesNotContain("Quit", run.Output);
		Assert.Equal(0, run.Pref("FbAutoLogin"));
		Assert.Equal(1, Count(run.Output.Substring(0, run.Output.IndexOf("\nlevel ")), "Loaded level"));
		Assert.Contains("Loaded level MainMenu", run.Screens()[0]);
		Assert.Equal(0, run.ExitCode);

		// Offline: a failed ping hides the login and the click does nothing.
		run = GameRun.Play("MainMenu", "wait 5.5;click FacebookLogin;wait 0.5;screen", ping: "nohost.invalid");
		Assert.Contains("Internet connection not available", run.Output);
		Assert.DoesNotContain("Login facebook", run.Output);
		Assert.DoesNotContain("texture FacebookLogin", run.Screens()[0]);
		Assert.Equal(0, run.ExitCode);
	}

	// Brag posts the last score and survival time; a follow button opens its page once,
	// and a later click reloads the menu 1 s after, which lets it open again.
	[Fact]
	public void BragAndFollow()
	{
		GameRun run = GameRun.Play("MainMenu", "wait 0.2;click BragTexture;click TwitterFollowButton;click FacebookFollowButton;"
			+ "wait 0.9;screen;wait 0.2;click FacebookFollowButton", "FbAutoLogin=1 LastTotalScore=300 LastSurvivalTime=125 FacebookScoreUploaded=1");
		string[] parts = run.Output.Split("\nlevel ");
		Assert.Contains("FB.Feed: I just scored 300 points surviving for 2:05 in", parts[0]);
		Assert.Equal(1, Count(parts[0], "OpenURL"));
		Assert.Contains("OpenURL: https://www.twitter.com/", parts[0]);
		Assert.Equal(1, Count(parts[0], "Loaded level MainMenu"));
		Assert.Contains("Loaded level MainMenu", parts[1]);
		Assert.Contains("OpenURL: https://www.facebook.com/", parts[1].Substring(parts[1].IndexOf("Loaded level MainMenu")));
		Assert.Equal(0, run.ExitCode);
	}

	// The leaderboard from the menu once logged in: rows, highlight, countdown, a drag and a
	// fling that slows to a stop, back by Escape and by the back text.
	[Fact]
	public void Leaderboard_FromMenu()
	{
		GameRun run = GameRun.Play("MainMenu", "wait 0.2;click LeaderBoardText;click FacebookLogin;wait 0.2;click LeaderBoardText;wait 0.5;"
			+ "screen;touch LoadingText;wait 0.5;drag 0 -200;screen;untouch;wait 1;screen;wait 8;screen;wait 1;screen;"
			+ "touch LoadingText;drag 0 -200;untouch;wait 0.1;screen;touch LoadingText;wait 0.5;screen;untouch;key Escape;wait 0.2;click LeaderBoardText;click BackToMainMenu");
		string[] screens = run.Screens();
		Assert.Equal(1, Count(run.Output.Substring(0, run.Output.IndexOf("Login facebook")), "Loaded level"));
		Assert.StartsWith("FacebookLeaderboard\n", screens[0]);
		Assert.Contains("drawn Leaderboard {blue}", screens[0]);
		Assert.Matches(new Regex("drawn Resetting in: \\d days \\d+ Hours \\d+ minutes"), screens[0]);
		Assert.Contains("drawn 1 {white} | [picture 150x150] | Sam Okafor {white} | 7350 {white}\n"
			+ "drawn 2 {yellow} | [picture 150x150] | Alex Rivera {yellow} | 4200 {yellow}\n"
			+ "drawn 3 {white} | [picture 150x150] | Mia Lindqvist {white} | 1980 {white}", screens[0]);
		Assert.Equal(3, Count(run.Output, "Row pic Obtained!!!"));
		Assert.Contains("drawn scroll (0.0, 0.0)", screens[0]);
		Assert.Contains("drawn scroll (0.0, -200.0)", screens[1]);
		// The fling of 200 pixels in 0.54 s slows by 4.5 every 0.1 s: still moving after 1 s,
		// stopped after 9.
		string moving = Regex.Match(screens[2], "drawn scroll .*").Value;
		string stopped = Regex.Match(screens[3], "drawn scroll .*").Value;
		Assert.NotEqual("drawn scroll (0.0, -200.0)", moving);
		Assert.NotEqual(moving, stopped);
		Assert.Contains(stopped, screens[4]);
		// A second fling, stopped by a held finger.
		string flung = Regex.Match(screens[5], "drawn scroll .*").Value;
		Assert.NotEqual(stopped, flung);
		Assert.Contains(flung, screens[6]);
		int escape = screens[6].IndexOf("Loaded level MainMenu"), again = screens[6].IndexOf("Loaded level FacebookLeaderboard");
		Assert.InRange(escape, 0, again);
		Assert.True(screens[6].LastIndexOf("Loaded level MainMenu") > again, screens[6]);
		Assert.Equal(0, run.ExitCode);
	}

	// The banner asked for in the menu and in the game, destroyed before the level change.
	[Fact]
	public void Banner_MenuAndGame()
	{
		GameRun run = GameRun.Play("MainMenu", "wait 0.2;click Start;wait 0.2", "FirstGame=1");
		Assert.StartsWith("Loaded level MainMenu\nBanner: requested\n", run.Output);
		Assert.Contains("Banner: shown\n", run.Output);
		Assert.StartsWith("Banner: destroyed\nLoaded level Scene\nBanner: requested\nBanner: hidden\n", run.After("Banner: destroyed"));
		Assert.Equal(0, run.ExitCode);
	}

	// Nothing in the game asks for an interstitial, so through the menu's AdsObject.
	[Fact]
	public void Interstitial_ShowsOnceLoaded()
	{
		Level.Load("MainMenu");
		BannerADScript ads = Level.Get<BannerADScript>("AdsObject");
		ads.RequestInterstitial();
		ads.ShowInterstitial();
		Assert.EndsWith("Interstitial is not ready yet.\n", Level.Log);
		Level.Wait(0.02f);
		ads.ShowInterstitial();
		Assert.Contains("HandleInterstitialLoaded event received.", Level.Log);
		Assert.EndsWith("Interstitial: shown\nHandleInterstitialOpened event received\n", Level.Log);
		ads.ShowInterstitial();
		Assert.EndsWith("HandleInterstitialOpened event received\nInterstitial is not ready yet.\n", Level.Log);
	}

	// Both postToUserWall methods (MainMenu's hides FacebookLogin's) post to me/feed when
	// logged in, and only say so when logged out.
	[Fact]
	public void PostToUserWall()
	{
		PlayerPrefs.SetInt("FbAutoLogin", 0);
		PlayerPrefs.SetInt("LastTotalScore", 0);
		PlayerPrefs.SetInt("NewHighScoreObtained", 0);
		Level.Load("MainMenu");
		MainMenu menu = Level.Get<MainMenu>("MainMenu");
		FB.Login("", null);
		Level.Wait(0.02f);
		menu.postToUserWall("Menu", "Cap", "Desc", "menu.png");
		((FacebookLogin)menu).postToUserWall("Base", "Cap", "Desc", "base.png");
		Level.Wait(0.1f);
		Assert.Contains("FB.API me/feed: Menu / Cap / Desc", Level.Log);
		Assert.Contains("FB.API me/feed: Base / Cap / Desc", Level.Log);
		Dictionary<string, string> fromMenu = FB.Posts.Last(p => p.GetValueOrDefault("name") == "Menu");
		Dictionary<string, string> fromBase = FB.Posts.Last(p => p.GetValueOrDefault("name") == "Base");
		Assert.Contains(".example/games/", fromMenu["link"]);
		Assert.Equal("menu.png", fromMenu["picture"]);
		Assert.Equal("base.png", fromBase["picture"]);
		Assert.Equal(2, Count(Level.Log, "Status post successful!"));

		FB.Logout();
		menu.postToUserWall("Menu", "Cap", "Desc", "menu.png");
		((FacebookLogin)menu).postToUserWall("Base", "Cap", "Desc", "base.png");
		Assert.EndsWith("You must log in before using this function\nYou must log in before using this function\n", Level.Log);
	}

	// Rule: getFBScoreCallback. No score on the server counts as 0 and uploads once; a higher one
	// uploads nothing; the feed only with NewHighScoreObtained 1.
	[Theory]
	[InlineData("{\"data\":[]}", 1, 1, 1)]
	[InlineData("{\"data\":[]}", 0, 1, 0)]
	[InlineData("{\"data\":[{\"score\":9000}]}", 0, 0, 0)]
	public void GetFBScoreCallback(string reply, int newHighScore, int uploads, int feeds)
	{
		PlayerPrefs.SetInt("FbAutoLogin", 1);
		PlayerPrefs.SetInt("LastTotalScore", 0);
		PlayerPrefs.SetInt("NewHighScoreObtained", 0);
		PlayerPrefs.SetInt("HighScore", 100);
		Level.Load("MainMenu");
		Level.Wait(0.2f);
		MethodInfo callback = typeof(MainMenu).GetMethod("getFBScoreCallback", Hidden);
		PlayerPrefs.SetInt("LastTotalScore", 100);
		PlayerPrefs.SetInt("FacebookScoreUploaded", 0);
		PlayerPrefs.SetInt("NewHighScoreObtained", newHighScore);
		int start = Level.Log.Length;
		for (int n = 0; n < 2; n++) callback.Invoke(Level.Get<MainMenu>("MainMenu"), new object[] { new FBResult(reply) });
		Level.Wait(0.1f);
		string log = Level.Log.Substring(start);
		FB.API("/me/scores", HttpMethod.POST, null, new Dictionary<string, string> { { "score", "4200" } });
		Assert.Equal(uploads, Count(log, "Score successfully posted"));
		Assert.Equal(feeds, Count(log, "FB.Feed: I got a new Highscore of 100 points in"));
		Assert.Equal(1, PlayerPrefs.GetInt("FacebookScoreUploaded"));
		Assert.Equal(0, PlayerPrefs.GetInt("NewHighScoreObtained"));
	}

	// Rule: FacebookLogin.LoginCallback on an error, a cancelled login and a success.
	[Theory]
	[InlineData("Denied", "Error Response:\nDenied", true)]
	[InlineData(null, "Login cancelled by Player", true)]
	[InlineData(null, "Login was successful!", false)]
	public void LoginCallback(string error, string line, bool failed)
	{
		PlayerPrefs.SetInt("FbAutoLogin", 0);
		PlayerPrefs.SetInt("FacebookLoggedIn", 0);
		Level.Load("MainMenu");
		FB.Logout();
		if (!failed) {
			FB.Login("", null);
			Level.Wait(0.02f);
		}
		MainMenu menu = Level.Get<MainMenu>("MainMenu");
		menu.loginFailed = !failed;
		typeof(FacebookLogin).GetMethod("LoginCallback", Hidden).Invoke(menu, new object[] { new FBResult("{}", error) });
		Assert.EndsWith(line + "\n", Level.Log);
		Assert.Equal(failed, menu.loginFailed);
		Assert.Equal(failed ? 0 : 1, PlayerPrefs.GetInt("FacebookLoggedIn"));
	}

	// Rule: the leaderboard's parse keeps the reply's order and at most leaderboardFriendCount rows;
	// a failed request shows the board empty. Logged out at first, so the board logs in itself.
	[Theory]
	[InlineData("{\"data\":[{\"user\":{\"id\":\"7\",\"name\":\"Low\"},\"score\":5},{\"user\":{\"id\":\"8\",\"name\":\"High\"},\"score\":90},"
		+ "{\"user\":{\"id\":\"9\",\"name\":\"Cut\"},\"score\":50}]}", null,
		"1 {white} | [picture 150x150] | Low {white} | 5 {white}", "2 {white} | [picture 150x150] | High {white} | 90 {white}")]
	[InlineData(null, "Server down")]
	public void LeaderboardScores(string reply, string error, params string[] rows)
	{
		FB.Logout();
		Level.Load("FacebookLeaderboard");
		FacebookLeaderBoard3_0 board = Level.Get<FacebookLeaderBoard3_0>("FacebookLeaderBoard3_0");
		board.leaderboardFriendCount = 2;
		board.getScoresCallback(new FBResult(reply, error));
		Level.Wait(0.2f);
		Assert.Contains("Login was successful!", Level.Log);
		Assert.StartsWith("Leaderboard {blue}", Engine.Drawn[0]);
		Assert.Equal(rows, Engine.Drawn.Where(l => l.Length > 0 && char.IsDigit(l[0])).ToArray());
		Assert.False(Level.Get<GUIText>("LoadingText").enabled);
	}

	// Rule: a failed picture or score reply still fills its row, so the next row is asked for; a
	// friends reply without "friends" (none of them plays) leaves the player alone; a failed one
	// is logged. The level's leaderboard and the two earlier ones.
	[Theory]
	[InlineData(typeof(FacebookLeaderBoard3_0))]
	[InlineData(typeof(FacebookLeaderboard2_0))]
	[InlineData(typeof(FacebookLeaderboard))]
	public void LeaderboardsGoOnPastFailedRepliesAndNoFriends(Type type)
	{
		Level.Load("FacebookLeaderboard");
		FB.Login("", null);
		Level.Wait(0.02f);
		Component board = new GameObject("Board").AddComponent(type);
		Func<string, object> field = name => type.GetField(name, Hidden).GetValue(board);
		Action<string, FBResult> reply = (callback, result) => type.GetMethod(callback, Hidden).Invoke(board, new object[] { result });
		reply("getFBFriendsCallBack", new FBResult("{\"id\":\"1001\"}"));
		Assert.Equal(new object[] { "1001" }, ((System.Collections.ArrayList)field("friendUserID")).ToArray());
		reply("getUserProfilePictureCallback", new FBResult(null, "No picture"));
		Assert.True((bool)field("rowPicObtained"));
		reply("getFBScoreCallback", new FBResult(null, "No score"));
		Assert.True((bool)field("rowScoreObtained"));
		Assert.Equal(new object[] { 0 }, ((System.Collections.ArrayList)field("FBScores")).ToArray());
		Assert.True((bool)field("gotScores"));
		reply("getFBFriendsCallBack", new FBResult(null, "No friends list"));
		Assert.Contains("No friends list", Level.Log);
		FB.Logout();
	}

	// The earlier leaderboard goes back to the menu on a click on its back text, not on a hover.
	[Fact]
	public void EarlierLeaderboardGoesBackOnAClickOnly()
	{
		FB.Logout();
		Level.Load("FacebookLeaderboard");
		FacebookLeaderboard board = new GameObject("EarlierLeaderboard").AddComponent<FacebookLeaderboard>();
		board.backToMainMenu = new GameObject("EarlierBack").AddComponent<GUIText>();
		board.backToMainMenu.transform.position = new Vector3(0.1f, 0.93f, 1f);
		board.backToMainMenu.transform.localScale = new Vector3(0.2f, 0.06f, 1f);
		Input.SetMouse(false, board.backToMainMenu.centre);
		Level.Wait(0.1f);
		Assert.Equal("FacebookLeaderboard", Application.loadedLevelName);
		Input.SetMouse(true, board.backToMainMenu.centre);
		Engine.Step();
		Input.SetMouse(false, Vector3.zero);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	// Rule: the countdown runs to the next Sunday 00:00 UTC, to the second. Its seconds are 0 only
	// near a whole minute, so the check starts clear of one.
	[Fact]
	public void LeaderboardResetCountdown()
	{
		if (DateTime.UtcNow.Second >= 50) System.Threading.Thread.Sleep(11000);
		Level.Load("FacebookLeaderboard");
		Level.Wait(1.1f);
		Match shown = Regex.Match(Level.Log, "Resetting in: (\\d+) days (\\d+) Hours (\\d+) minutes (\\d+) seconds");
		Assert.True(shown.Success, Level.Log);
		DateTime now = DateTime.UtcNow;
		TimeSpan left = now.Date.AddDays(7 - (int)now.DayOfWeek) - now;
		TimeSpan gap = left - new TimeSpan(int.Parse(shown.Groups[1].Value), int.Parse(shown.Groups[2].Value), int.Parse(shown.Groups[3].Value), int.Parse(shown.Groups[4].Value));
		Assert.InRange(gap.TotalSeconds, -3, 3);
	}
}
