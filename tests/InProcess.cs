using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>The game's levels in this process, for rule tests that call the scripts' methods.
/// Static fields keep their values between tests, as in Unity: a test sets those that it reads.</summary>
public static class Level
{
	static readonly StringBuilder log = new StringBuilder();

	static Level()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Path.GetTempPath(), "game-rule-tests-" + Guid.NewGuid().ToString("N") + ".txt"));
		Engine.Output = line => log.AppendLine(line);
		Engine.BuildLevel = Levels.Build;
	}

	public static void Load(string name)
	{
		Time.timeScale = 1f;
		Engine.Start(name);
		Engine.Step();
		log.Clear();
	}

	public static void Wait(float seconds)
	{
		for (int n = (int)Math.Round(seconds / Engine.FrameTime); n > 0; n--) Engine.Step();
	}

	public static T Get<T>(string objectName) where T : Component { return GameObject.Find(objectName).GetComponent<T>(); }

	public static string Log { get { return log.ToString(); } }
}
