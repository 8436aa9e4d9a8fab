using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh game in its own process: the built example, started at a level, fed commands.</summary>
public sealed class GameRun
{
	public string Output;
	public int ExitCode;
	public Dictionary<string, int> Prefs = new Dictionary<string, int>();

	public static GameRun Play(string level, string commands, string prefs = "", string facebook = null, int seed = 1, string ping = null)
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		string prefsFile = Path.Combine(folder, "prefs.txt");
		File.WriteAllText(prefsFile, prefs.Replace(' ', '\n'));
		var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + level) {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false, WorkingDirectory = folder
		};
		start.Environment["GAME_PREFS"] = prefsFile;
		start.Environment["GAME_RANDOM_SEED"] = seed.ToString();
		if (ping != null) start.Environment["GAME_PING_HOST"] = ping;
		if (facebook != null) {
			start.Environment["GAME_FB_DATA"] = Path.Combine(folder, "facebook.json");
			File.WriteAllText(start.Environment["GAME_FB_DATA"], facebook);
		}
		using (Process process = Process.Start(start)) {
			process.StandardInput.Write(commands.Replace(';', '\n') + "\n");
			process.StandardInput.Close();
			var run = new GameRun { Output = process.StandardOutput.ReadToEnd() };
			process.WaitForExit();
			run.ExitCode = process.ExitCode;
			foreach (string line in File.ReadAllLines(prefsFile).Where(l => l.Contains('=')))
				run.Prefs[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
			Directory.Delete(folder, true);
			return run;
		}
	}

	/// <summary>The commands, separated by ';', the given number of times.</summary>
	public static string Repeat(string commands, int times) { return string.Concat(Enumerable.Repeat(commands + ";", times)); }

	/// <summary>The screens printed by `screen`, in order, each with the log lines that follow it.</summary>
	public string[] Screens() { return Output.Split("\nlevel ").Skip(1).ToArray(); }

	/// <summary>The output after the first line that contains the mark.</summary>
	public string After(string mark)
	{
		int at = Output.IndexOf(mark, StringComparison.Ordinal);
		Assert.True(at >= 0, "no \"" + mark + "\" in:\n" + Output);
		return Output.Substring(at);
	}

	public int Pref(string key) { int v; Prefs.TryGetValue(key, out v); return v; }
}
