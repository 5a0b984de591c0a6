// Drives the host in this process as a player would: a fresh PlayerPrefs file, the engine reset, scene 0
// loaded, then typed commands; each call hands back what the host printed.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static string prefs;

	/// <summary>Starts the game as a new run; the same prefs file again is a later run of the same player.</summary>
	public static void start(string prefsFile = null, string lang = "en_US.UTF-8", string server = "http://127.0.0.1:9/", string device = "test-device-1")
	{
		prefs = prefsFile ?? Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N") + ".prefs");
		Environment.SetEnvironmentVariable("UNITY_PREFS", prefs);
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", device);
		Environment.SetEnvironmentVariable("LANG", lang);
		Config.server_url = server;
		// A new process would start without the language the last run picked.
		typeof(Config).GetField("flocale", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// A new process would start with no battle running and no mode open.
		Battle.finish();
		Game.mode = null;
		Game.pve = new TPvE();
		Engine.reset();
		UnityEngine.Random.InitState(7);
		Program.boot();
		run("frames 5");
	}

	/// <summary>Runs the commands as typed lines and returns what they printed.</summary>
	public static string run(params string[] lines)
	{
		TextWriter was = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			foreach (string line in lines)
				Program.step(line);
		} finally {
			Console.SetOut(was);
		}
		return output.ToString();
	}

	public static string show()
	{
		return run("show");
	}

	/// <summary>Runs frames (in real time too, for the network) until the screen shows the text.</summary>
	public static string until(string text, int seconds = 20)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		string screen;
		while (!(screen = show()).Contains(text)) {
			Assert.True(DateTime.Now < end, "the screen never showed \"" + text + "\":\n" + screen);
			run("frames 3");
			Thread.Sleep(5);
		}
		return screen;
	}

	/// <summary>The game ran with no exception thrown inside its messages and coroutines.</summary>
	public static void noErrors()
	{
		Assert.True(Engine.errors.Count == 0, "errors: " + string.Join("\n", Engine.errors));
	}
}
