using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norvitia;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the program: a save in its own folder (seeded with PlayerPrefs entries), the
/// platform, the example's scene, and the example's commands. Everything printed is kept.
/// </summary>
public sealed class Game : IDisposable
{
	/// <summary>A save past the first game's hints, so that a round starts at once.</summary>
	public const string Played = "o.shownMainTutorial=1 o.shownTutorialRails=1 o.shownTutorialDied=1 o.shownTutorialPowerup=1 ";

	public readonly List<string> Lines = new List<string>();
	readonly string dir = Path.Combine(Path.GetTempPath(), "norvitia-test-" + Guid.NewGuid().ToString("N"));

	public Game(string save = "", NorvitiaPlatform.PlatformType platform = NorvitiaPlatform.PlatformType.GooglePlay)
	{
		Directory.CreateDirectory(dir);
		// "key=value" pairs: ints ("o.pengs=5000") or floats ("o.musicVolume=0.5").
		File.WriteAllLines(Path.Combine(dir, "PlayerPrefs.txt"), save.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(e =>
			(e.IndexOf('.', e.IndexOf('=')) > 0 ? "f\t" : "i\t") + e.Replace('=', '\t')));
		Environment.SetEnvironmentVariable("NORVITIA_PREFS_DIR", dir);
		NorvitiaPlatform.platformType = platform;
		EngineHost.Print = Lines.Add;
		Relaunch();
	}

	/// <summary>The program started again on the same save; waits for the title.</summary>
	public void Relaunch()
	{
		EngineHost.Reset();
		// The same random numbers each run.
		UnityEngine.Random.seed = 1;
		Scene.Build();
		Do("wait 1.5");
	}

	/// <summary>Runs the commands as the program does; returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		int start = Lines.Count;
		foreach (string c in commands) Program.Run(c);
		return string.Join("\n", Lines.Skip(start));
	}

	public string Screen()
	{
		return Do("show");
	}

	/// <summary>Waits (half a second a step) until the screen shows the text; returns the screen.</summary>
	public string WaitFor(string text, float seconds)
	{
		for (float t = 0; t < seconds; t += 0.5f)
		{
			string screen = Screen();
			if (screen.Contains(text)) return screen;
			Do("wait 0.5");
		}
		Assert.Fail("never showed '" + text + "':\n" + Screen());
		return null;
	}

	/// <summary>The number after "name: " on the screen (the first such line).</summary>
	public static int Number(string screen, string name)
	{
		string line = screen.Split('\n').First(l => l.StartsWith("  " + name + ": "));
		return int.Parse(line.Substring(name.Length + 4).Split(' ')[0].Replace(",", "").TrimStart('+'));
	}

	/// <summary>Sends the horizontal trains, then the vertical ones, for that many seconds.</summary>
	public void Play(float seconds)
	{
		for (float t = 0; t < seconds; t += 4.4f)
		{
			Do("call \"Rail Left (1)\" MouseClickedRail", "call \"Rail Left (2)\" MouseClickedRail", "wait 2.2",
				"call \"Rail Up (1)\" MouseClickedRail", "call \"Rail Up (2)\" MouseClickedRail", "wait 2.2");
		}
	}

	/// <summary>The saved value of a key, as the PlayerPrefs file holds it; null if absent.</summary>
	public string Saved(string key)
	{
		foreach (string line in File.ReadAllLines(Path.Combine(dir, "PlayerPrefs.txt")))
		{
			string[] parts = line.Split('\t');
			if (parts.Length == 3 && parts[1] == key) return parts[2];
		}
		return null;
	}

	/// <summary>Title, Play, the mode (0 Arcade, 1 Wave), its play screen.</summary>
	public string ToPlayScreen(int mode = 0)
	{
		Do("call Buttons ClickPlay", "wait 1.5");
		for (int i = 0; i < mode; i++) Do("call SelectMode NextMode", "wait 0.5");
		Do("call SelectMode Clicked", "wait 1.5");
		return Screen();
	}

	/// <summary>Starts a round from the play screen and waits through its intro.</summary>
	public string StartRound(float intro = 6)
	{
		Do("call PlayScreen ButtonClickPlayGame", "wait " + intro.ToString(System.Globalization.CultureInfo.InvariantCulture));
		return Screen();
	}

	/// <summary>Waits for the zombies to win and the tally to count the coins.</summary>
	public string WaitForTally(float seconds = 60)
	{
		WaitFor("PLAY AGAIN", seconds);
		Do("wait 3");
		return Screen();
	}

	public void Dispose()
	{
		// The next launch starts without this one's running power-up (kept in statics).
		if (Globals.sp != null && Globals.sp.adminBehavior.railBehaviors != null) BonusItemBehavior.EndCurrentBonusMode();
		EngineHost.Reset();
		EngineHost.Print = Console.WriteLine;
		EngineHost.frameRate = 60;
		NorvitiaPlatform.platformType = NorvitiaPlatform.PlatformType.GooglePlay;
		Environment.SetEnvironmentVariable("NORVITIA_PREFS_DIR", null);
		try { Directory.Delete(dir, true); } catch (IOException) { }
	}
}
