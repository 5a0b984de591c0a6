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
	const string knight = "(model)  sprite human  at (-0.33, 0.1, 0)";
	GameServer server = new GameServer(0, 16, 0).start();
	string a = "arena-a-" + Guid.NewGuid();
	Host b;

	public ArenaTests()
	{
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
			File.Delete(p.StartInfo.Environment["UNITY_PREFS"]);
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
		lock (server) Assert.Empty(server.queue);
		enter();
		GameServer.Match g = server.players[TNet.key()].game;
		Assert.Equal(g.map, Battle.fight.map.name());
		Assert.Contains("\"map\":\"" + g.map + "\"", b.seen);
		// Team one's first unit has the turn: on the left of both screens.
		Assert.True(x(Play.show(), "(model)/outline(Clone)/left") < 0);
		Assert.True(x(b.run("show"), "(model)/outline(Clone)/left") < 0);
		Play.noErrors();
	}

	static float fill(string screen)
	{
		return float.Parse(Regex.Match(screen, @"pvp_timer\(Clone\)/fill .* fill ([\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void turnsMovesAndTimer()
	{
		login();
		enter();
		const string wait = "sprite spell_DefaultWait";
		// Not b's turn: its tap does nothing.
		Assert.DoesNotContain("cmd=move", b.run("tap -0.33 0", "frames 10"));
		Assert.Contains("Enemy turn", b.run("show"));
		Play.run("tap -0.33 0");
		Play.until("Enemy turn");
		// b's turn begins as a's move arrives: its timer widget starts when 15 of the 16 seconds are left.
		b.until("\"turns\":\"DefaultMove|");
		Assert.Equal(0, fill(b.run("frames 20", "show")));
		Assert.True(fill(b.run("frames 30", "show")) > 0);
		Assert.Contains(knight, b.run("show"));
		Assert.DoesNotContain("Enemy turn", b.run("frames 420", "show"));
		// Time is out: b's unit waits, on b's screen at once, on a's when the server adds the wait.
		Assert.True(x(b.until(wait), wait) > 0);
		Assert.Contains("Enemy turn", b.until("Enemy turn"));
		Assert.True(x(Play.until(wait, 30), wait) > 0);
		Assert.DoesNotContain("Enemy turn", Play.until("spell_bar(Clone)/4/image"));
		Play.noErrors();
	}

	// The x of each living unit's hp bar.
	static float[] bars(string screen)
	{
		return screen.Split('\n').Where(l => l.Contains("hp_bar(Clone)/progress")).Select(l => x(l, "progress")).ToArray();
	}

	[Fact]
	public void exitSurrenders()
	{
		login();
		enter();
		GameServer.Match g = server.players[TNet.key()].game;
		Play.run("click " + exit);
		Assert.Contains("Do you want to surrender?", Play.show());
		Play.run("click Main_Canvas/dialog(Clone)/y");
		// a's team (left) dies on both screens; both results reach the server.
		both("Defeat", "Victory");
		for (DateTime end = DateTime.Now.AddSeconds(10); g.done.Count < 2; Thread.Sleep(5)) {
			Assert.True(DateTime.Now < end, "the results never came");
			Play.run("frames 3");
			b.run("frames 3");
		}
		float[] left = bars(Play.show()), right = bars(b.run("show"));
		Assert.True(left.Length == 6 && left.All(v => v > 0), string.Join(" ", left));
		Assert.True(right.Length == 6 && right.All(v => v > 0), string.Join(" ", right));
		Play.run("click Main_Canvas/screen_endGame(Clone)/next");
		b.run("click Main_Canvas/screen_endGame(Clone)/next");
		login();
		Assert.Contains("Wins <b>3</b> - <b>3</b> Defeats", Play.show());
		Assert.Contains("Wins <b>1</b> - <b>0</b> Defeats", b.run("show"));
		Play.noErrors();
	}

	[Fact]
	public void loginResumesRunningGame()
	{
		login();
		enter();
		Play.run("tap -0.33 0");
		Play.until("Enemy turn");
		b.until(knight);
		// a's host starts again: its login finds the game running and reconnects with the moves so far.
		Play.start(Play.prefs, server: url(), device: a);
		// The arena opens for the few frames until the game's answer loads the battle (one frame a look).
		for (DateTime end = DateTime.Now.AddSeconds(10); !Play.show().Contains("Quick online game"); Thread.Sleep(1))
			Assert.True(DateTime.Now < end, "the arena never opened");
		string s = Play.until(knight);
		Assert.Contains("Enemy turn", s);
		// The battle goes on: b's move (once its knight may act) reaches a.
		b.until("gameField/cells/6_3  sprite cell_movable");
		b.run("tap 0.55 0");
		Play.until("(model)  sprite human  at (0.55, 0.1, 0)");
		Assert.DoesNotContain("Enemy turn", Play.until("spell_bar(Clone)/4/image"));
		Play.noErrors();
	}

	[Fact]
	public void outOfTurnExitAndRefusedMove()
	{
		login();
		enter();
		// Exit on the enemy's turn only tells to wait: no surrender.
		string s = b.run("click " + exit, "frames 3", "show");
		Assert.Contains("You can surrender only in your turn.", s);
		Assert.DoesNotContain("KillTeam", s);
		// A move the server refuses (turn -1: no such game) returns to the menu with the network error.
		lock (server) server.players[TNet.key()].game = null;
		Play.run("tap -0.33 0");
		s = Play.until("Connection failed");
		Assert.Contains("Trial", s);
		Play.noErrors();
	}
}
