// Stand-in for the game's online server: answers the client's login, q, game and comment posts (TNet.url(link) = <base>link.php), in memory, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

/// <summary>
/// Players are keyed by the "pid" every post carries (TNet.key(): SHA-1 of the device id). Answers hold
/// exactly the fields the client classes read (TLoadPvP, TPvPQueue, TStartPvP, TSendAction, TTurnCheck).
/// </summary>
public class GameServer
{
	public class Player
	{
		public string pid, team;
		public int win, lost;
		public Match game;
		public double qSince = -1, qSeen;
	}

	public class Match
	{
		public string map;
		public Player p1, p2;
		public string team1, team2;
		public List<string> moves = new List<string>();
		public HashSet<Player> done = new HashSet<Player>();
		public double last;
	}

	// The maps a match is played on (TBattleMap subclasses, found by TBattleMap.Find on the client).
	public static string[] maps = { "TBattleMap_forest", "TBattleMap_graveyard", "TBattleMap_sand" };
	// TFieldActions.separator joins the moves; a move holding "$" is a wait (TFieldAction).
	public const char separator = '@';
	public const string wait = "$";

	public int port, turnTimer, waitGrace;
	public List<string> comments = new List<string>();
	public Dictionary<string, Player> players = new Dictionary<string, Player>();
	public List<Player> queue = new List<Player>();
	List<int> queueWaits = new List<int>();
	Stopwatch clock = Stopwatch.StartNew();
	Random random = new Random();
	HttpListener listener;

	/// <summary>
	/// turnTimer is the turn length the clients get at login (seconds); when nothing is sent to a running
	/// match for turnTimer + waitGrace seconds the server adds the "$" wait (counted from when a player last
	/// received moves, where its turn begins; the grace lets the client's own timeout come first).
	/// </summary>
	public GameServer(int port, int turnTimer = 40, int waitGrace = 5)
	{
		this.port = port;
		this.turnTimer = turnTimer;
		this.waitGrace = waitGrace;
	}

	double now() { return clock.Elapsed.TotalSeconds; }

	/// <summary>Port 0 takes a free port; the chosen one is left in port.</summary>
	public GameServer start()
	{
		if (port == 0) {
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(serve) { IsBackground = true }.Start();
		return this;
	}

	public void stop()
	{
		listener.Close();
	}

	void serve()
	{
		while (true) {
			HttpListenerContext c;
			try { c = listener.GetContext(); } catch { return; }
			try {
				string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
				NameValueCollection form = HttpUtility.ParseQueryString(body);
				string link = Path.GetFileNameWithoutExtension(c.Request.Url.AbsolutePath);
				string answer;
				lock (this) answer = this.answer(link, form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]));
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				c.Response.ContentType = "application/json; charset=utf-8";
				c.Response.ContentLength64 = bytes.Length;
				c.Response.OutputStream.Write(bytes, 0, bytes.Length);
				c.Response.Close();
			}
			catch (Exception e) {
				Console.Error.WriteLine("request failed: " + e.Message);
				try { c.Response.Abort(); } catch { }
			}
		}
	}

	/// <summary>The answer to a post to link ("login", "q", "game" or "comment", the client's only links).</summary>
	public string answer(string link, Dictionary<string, string> f)
	{
		string pid = f["pid"];
		Player p;
		if (!players.TryGetValue(pid, out p))
			players[pid] = p = new Player { pid = pid };
		switch (link) {
		case "login": return login(p);
		case "q": return q(p, f);
		case "game": return game(p, f);
		}
		string text = f["text"];
		comments.Add(text);
		Console.WriteLine("comment from " + pid + ": " + text);
		return new JsonObject { ["result"] = "true" }.ToJsonString();
	}

	static string error(string s) { return new JsonObject { ["error"] = s }.ToJsonString(); }

	// A match is running for a player until that player has sent its result.
	static bool running(Player p) { return p.game != null && !p.game.done.Contains(p); }

	// TLoadPvP compares result with the string "true"; game tells a running match to reconnect.
	string login(Player p)
	{
		queue.Remove(p);
		p.team = null;
		p.qSince = -1;
		return new JsonObject {
			["result"] = "true", ["win"] = p.win, ["lost"] = p.lost, ["turn_timer"] = turnTimer,
			["q_time"] = queueWaits.Count == 0 ? 0 : (int)queueWaits.Average(), ["game"] = running(p)
		}.ToJsonString();
	}

	// Entering carries the team (first post only, then repeats without it); leave=1 leaves.
	string q(Player p, Dictionary<string, string> f)
	{
		p.qSeen = now();
		if (f.ContainsKey("leave")) { queue.Remove(p); p.team = null; p.qSince = -1; }
		else if (!running(p)) {
			if (f.ContainsKey("team"))
				p.team = f["team"];
			// A player that stopped repeating its post (host closed) is not matched; its next repeat
			// brings it back.
			queue.RemoveAll(w => now() - w.qSeen > 15);
			if (p.team != null && !queue.Contains(p)) { queue.Add(p); if (p.qSince < 0) p.qSince = now(); }
			if (queue.Count >= 2) match(queue[0], queue[1]);
		}
		return new JsonObject { ["game"] = running(p) }.ToJsonString();
	}

	void match(Player a, Player b)
	{
		queue.Remove(a);
		queue.Remove(b);
		queueWaits.Add((int)(now() - a.qSince));
		queueWaits.Add((int)(now() - b.qSince));
		a.qSince = b.qSince = -1;
		a.game = b.game = new Match {
			map = maps[random.Next(maps.Length)], p1 = a, p2 = b, team1 = a.team, team2 = b.team, last = now()
		};
		a.team = b.team = null;
	}

	string game(Player p, Dictionary<string, string> f)
	{
		Match g = p.game;
		string cmd = f["cmd"];
		if (cmd == "move") {
			int n = int.Parse(f["turn_num"]);
			string turn = f["turn"];
			if (g == null) return new JsonObject { ["turn"] = -1 }.ToJsonString();
			// turn_num -1: the sender's result ($win / $lost), counted once.
			if (n == -1) {
				if (g.done.Add(p)) {
					if (turn == "$win") p.win++;
					else if (turn == "$lost") p.lost++;
				}
				return new JsonObject { ["turn"] = g.moves.Count }.ToJsonString();
			}
			// A place already taken by another move (the server's wait came first): -1 sends the client to
			// the menu, and its next login reconnects with the server's moves.
			if (n < g.moves.Count)
				return new JsonObject { ["turn"] = g.moves[n] == turn ? n : -1 }.ToJsonString();
			// Places skipped are waits the sender's own turn timer performed (those are not sent).
			while (g.moves.Count < n) g.moves.Add(wait);
			g.moves.Add(turn);
			g.last = now();
			return new JsonObject { ["turn"] = n }.ToJsonString();
		}
		if (g == null) return error("no game");
		if (cmd == "connect") {
			g.last = now();
			return new JsonObject {
				["map"] = g.map, ["team1"] = JsonNode.Parse(g.team1), ["team2"] = JsonNode.Parse(g.team2),
				["myteam"] = g.p1 == p ? 1 : 2, ["game"] = string.Join(separator, g.moves)
			}.ToJsonString();
		}
		// cmd "turns"
		if (g.done.Count == 0 && now() - g.last >= turnTimer + waitGrace) {
			g.moves.Add(wait);
			g.last = now();
		}
		int from = int.Parse(f["from"]);
		// The receiver's turn (and its own timer) begins once these moves are shown.
		if (from < g.moves.Count) g.last = now();
		return new JsonObject { ["turns"] = string.Join(separator, g.moves.Skip(from)) }.ToJsonString();
	}

	static int setting(string[] args, int i, string env, int none)
	{
		int v;
		if (args.Length > i && int.TryParse(args[i], out v)) return v;
		if (int.TryParse(Environment.GetEnvironmentVariable(env), out v)) return v;
		return none;
	}

	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0].StartsWith("-")) {
			Console.WriteLine("GameServer [port] [turn_timer] [wait_grace]   (env GAME_SERVER_PORT=8080, GAME_SERVER_TURN_TIMER=40, GAME_SERVER_WAIT_GRACE=5)");
			return;
		}
		var s = new GameServer(setting(args, 0, "GAME_SERVER_PORT", 8080), setting(args, 1, "GAME_SERVER_TURN_TIMER", 40),
			setting(args, 2, "GAME_SERVER_WAIT_GRACE", 5)).start();
		Console.WriteLine("game server stand-in on http://127.0.0.1:" + s.port + "/ (turn timer " + s.turnTimer + " s)");
		Thread.Sleep(Timeout.Infinite);
	}
}
