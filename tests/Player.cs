using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Collections.Generic;

// Runs the start as a user would, in its own process with its own save folder, typing the given
// commands; returns what it printed, the engine's log after it.
public sealed class Player : IDisposable
{
	public readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	// The commands past the first run's attendance popup, then the given ones; or into stage 1.
	public static string[] AfterAttendance(params IEnumerable<string> commands) { return new[] { "press btnOK", "press btnClose" }.Concat(commands).ToArray(); }
	public static string[] AtStageOne(params IEnumerable<string> commands)
	{
		return AfterAttendance(new[] { "press btnPlay", "press selectButtons0/btn", "press StageButton0/btnSelect" }.Concat(commands));
	}

	public string Play(params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Start.dll"))
		{ RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
		start.Environment["GAME_DATA_DIR"] = save;
		using var p = Process.Start(start);
		var log = p.StandardError.ReadToEndAsync();
		foreach (var c in commands) p.StandardInput.WriteLine(c);
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output + log.Result;
	}

	// Writes one saved value, as a day passing or a device change would leave it.
	public void Save(string key, object value)
	{
		string file = Path.Combine(save, "playerprefs.txt");
		var lines = new System.Collections.Generic.List<string>(File.ReadAllLines(file));
		lines.RemoveAll(l => l.StartsWith(key + "\t"));
		lines.Add(key + "\t" + value);
		File.WriteAllLines(file, lines);
	}

	public void Dispose() { if (Directory.Exists(save)) Directory.Delete(save, true); }
}
