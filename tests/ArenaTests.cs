// The online arena: two players, the in-process host (a) and a second host process (b), meet through the
// server stand-in (in this process, free port, turn timer 16 s so the timer widget starts after one second).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class ArenaTests : IDisposable
{
	const string arena = "Canvas/main_menu/arena", queue = "Canvas/arena/pvp/q_button", exit = "Main_Canvas/exit_button(Clone)";
	GameServer server = new GameServer(0, 16, 0).start();
	Host b;

	public ArenaTests()
	{
		string a = "arena-a-" + Guid.NewGuid();
		// a has played before: 3 won, 2 lost.
		lock (server) server.players[TNet.sha1(a)] = new GameServer.Player { pid = TNet.sha1(a), win = 3, lost = 2 };
		Play.start(server: url(), device: a);
		b = new Host(url(), "arena-b-" + Guid.NewGuid());
	}

	public void Dispose()
	{
		b.Dispose();
		server.stop();
	}

	string url() { return "http://127.0.0.1:" + server.port + "/"; }

	// The second player's host: typed lines to its stdin, its printout back (up to an end mark).
	class Host : IDisposable
	{
		Process p;
		BlockingCollection<string> lines = new BlockingCollection<string>();
		public string seen = "";

		public Host(string url, string device)
		{
			var i = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll")) {
				RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory
			};
			i.Environment["UNITY_PREFS"] = Path.Combine(Path.GetTempPath(), device + ".prefs");
			i.Environment["UNITY_DEVICE_ID"] = device;
			i.Environment["GAME_SERVER_URL"] = url;
			i.Environment["LANG"] = "en_US.UTF-8";
			p = Process.Start(i);
			p.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
			p.BeginOutputReadLine();
		}

		public string run(params string[] commands)
		{
			foreach (string c in commands.Append("click end-of-run"))
				p.StandardInput.WriteLine(c);
			var o = new StringBuilder();
			string l;
			while (lines.TryTake(out l, 20000) && l != "? no active object end-of-run")
				o.AppendLine(l);
			Assert.True(l == "? no active object end-of-run", "host b stopped answering:\n" + o);
			seen += o;
			return o.ToString();
		}

		public string until(string text, int seconds = 20)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			string screen;
			while (!(screen = run("frames 3", "show")).Contains(text)) {
				Assert.True(DateTime.Now < end, "b never showed \"" + text + "\":\n" + screen);
				Thread.Sleep(5);
			}
			return screen;
		}

		public void Dispose()
		{
			try { p.StandardInput.WriteLine("quit"); } catch (IOException) { }
			if (!p.WaitForExit(3000))
				p.Kill();
		}
	}

	// Runs frames on both hosts until each shows its text.
	void both(string ta, string tb)
	{
		DateTime end = DateTime.Now.AddSeconds(20);
		while (!(Play.run("frames 3", "show").Contains(ta) & b.run("frames 3", "show").Contains(tb))) {
			Assert.True(DateTime.Now < end, "never both \"" + ta + "\" and \"" + tb + "\":\n" + Play.show() + "\n" + b.run("show"));
			Thread.Sleep(5);
		}
	}

	// Both log in (the arena button unlocks) and open the arena.
	void login()
	{
		both(arena + "  image 300x60\n", arena + "  image 300x60\n");
		Play.run("click " + arena);
		b.run("click " + arena);
	}

	// Both enter the queue, a first (so a plays team one), and wait for the battle.
	void enter()
	{
		Play.run("click " + queue);
		Play.until(queue + "  image 300x60\n");
		b.run("click " + queue);
		both("spell_bar(Clone)/4/image", "Enemy turn");
	}

	static float x(string screen, string what)
	{
		Match m = Regex.Match(screen, Regex.Escape(what) + @"[^\n]* at \((-?[\d.]+),");
		Assert.True(m.Success, "no " + what + " on:\n" + screen);
		return float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	static int passed(string screen)
	{
		return int.Parse(Regex.Match(screen, @"Passed time: <b>(\d+)</b>").Groups[1].Value);
	}

	[Fact]
	public void statsQueueAndMatch()
	{
		login();
		Assert.Contains("Wins <b>3</b> - <b>2</b> Defeats", Play.show());
		Assert.Contains("Wins <b>0</b> - <b>0</b> Defeats", b.run("show"));
		Play.run("frames 30", "click " + queue);
		string s = Play.show();
		Assert.Contains("Passed time: <b>0</b>", s);
		Assert.Contains(queue + "  image 300x60  [disabled]", s);
		Assert.Contains("Canvas/arena/back  image 300x60  [disabled]", s);
		// Once the server answers, the button leaves the queue; back and the page arrows stay locked.
		s = Play.until(queue + "  image 300x60\n");
		Assert.Contains("Stop search", s);
		Assert.Contains("Canvas/arena/left  image 60x60  [disabled]", s);
		int t = passed(s);
		Play.run("frames 60");
		Assert.Equal(t + 2, passed(Play.show()));
		Play.run("click " + queue);
		s = Play.until("Canvas/arena/back  image 300x60\n");
		Assert.Contains("Find match", s);
		Assert.Empty(server.queue);
		enter();
		GameServer.Match g = server.players[TNet.key()].game;
		Assert.Equal(g.map, Battle.fight.map.name());
		Assert.Contains("\"map\":\"" + g.map + "\"", b.seen);
		// Team one's first unit has the turn: on the left of both screens.
		Assert.True(x(Play.show(), "(model)/outline(Clone)/left") < 0);
		Assert.True(x(b.run("show"), "(model)/outline(Clone)/left") < 0);
		Play.noErrors();
	}
}
