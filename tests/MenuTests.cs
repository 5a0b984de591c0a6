// The menu scene: its screens, languages, the arena's login and the feedback comment.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>Runs the game against an in-process server stand-in on a free port, then stops it.</summary>
	static void withServer(Action<GameServer> play, string lang = "en_US.UTF-8", Action<GameServer> before = null)
	{
		// The server is started before the game so its port is known when the URL is built, and
		// the try/finally stops it even when an assertion inside play throws.
		GameServer server = new GameServer(0).start();
		try {
			// before runs once the server is up but before Play.start, so any data it seeds, such
			// as the player record in the arena test, is already there when the game begins.
			before?.Invoke(server);
			Play.start(lang: lang, server: "http://127.0.0.1:" + server.port + "/");
			play(server);
		} finally {
			server.stop();
		}
	}

	/// <summary>
	/// The trailing newline makes this match only the arena button with nothing after its size; the
	/// locked button's line goes on with "  [disabled]" and so never matches, which lets Play.until
	/// wait for the login to finish.
	/// </summary>
	const string unlocked = "Canvas/main_menu/arena  image 300x60\n";

	static string screen(params string[] commands)
	{
		// All commands run before the single show, so the returned dump is the state after the
		// last one.
		Play.run(commands);
		return Play.show();
	}

	[Fact]
	public void everyScreenOpensAndGoesBackByButtonsAndEscape()
	{
		withServer(s => {
			Play.until(unlocked);
			Assert.Contains("Canvas/trial/play/text  \"Play\"", screen("click Canvas/main_menu/trial"));
			// With no score recorded, the trial screen has no Best line at all.
			Assert.DoesNotContain("Best", Play.show());
			Assert.Contains("Canvas/about_trial/title", screen("click Canvas/trial/about"));
			Assert.Contains("Canvas/trial/play", screen("click Canvas/about_trial/back"));
			Assert.Contains("Canvas/main_menu/team", screen("key Escape"));
			// Game.pve is shared by every test in the process, so the old score is kept and
			// written back in finally, even if the assertion fails.
			int was = Game.pve.score;
			Game.pve.setScore(4);
			try {
				Assert.Contains("Canvas/trial/score  \"Best difficulty level: <b>4</b>\"", screen("click Canvas/main_menu/trial"));
			} finally {
				Game.pve.score = was;
			}
			Assert.Contains("Canvas/main_menu/team", screen("click Canvas/trial/back"));
			Assert.Contains("Canvas/arena/page_title  \"Quick online game\"", screen("click Canvas/main_menu/arena"));
			// The arena pages form a ring: left goes from Quick online game to Hot seat to Create
			// game, and right goes back the same way.
			Assert.Contains("Canvas/arena/page_title  \"Hot seat\"", screen("click Canvas/arena/left"));
			Assert.Contains("Canvas/arena/hotseat/team2/text  \"II\"", Play.show());
			Assert.Contains("Canvas/arena/page_title  \"Create game\"", screen("click Canvas/arena/left"));
			Assert.Contains("Canvas/arena/page_title  \"Hot seat\"", screen("click Canvas/arena/right"));
			Assert.Contains("Canvas/about_arena/title", screen("click Canvas/arena/about"));
			// Escape on the arena's about page returns to the arena rather than to the main menu.
			Assert.Contains("Canvas/arena/back", screen("key Escape"));
			Assert.Contains("Canvas/battleorder_list/team_num  \"I\"", screen("click Canvas/arena/back", "click Canvas/main_menu/team"));
			Assert.Contains("Canvas/about_team/title", screen("click Canvas/battleorder_list/about"));
			Assert.Contains("Canvas/battleorder_list/back", screen("click Canvas/about_team/back"));
			Assert.Contains("Canvas/main_menu/team", screen("click Canvas/battleorder_list/back"));
			Assert.Contains("Canvas/response/InputField", screen("click Canvas/main_menu/response"));
			Assert.Contains("Canvas/main_menu/team", screen("click Canvas/response/back"));
			// Checked first so that the assertion below shows it was this Escape, and no earlier
			// step, that set the quit flag.
			Assert.False(Engine.quit);
			Play.run("key Escape");
			Assert.True(Engine.quit, "Escape on the main menu quits");
		});
		// Runs after the server has stopped, so it also covers anything logged while leaving the
		// screens.
		Play.noErrors();
	}

	[Fact]
	public void escapeOnTheFirstMainMenuQuits()
	{
		// Right after start, before any screen has been opened, Escape on the main menu quits at
		// once.
		Play.start();
		Play.run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void russianLangGivesRussianMenuTextsOtherwiseEnglish()
	{
		// Only the lang string changes between the two starts: ru_RU gives Russian texts, while a
		// locale with no translation, de_DE here, falls back to English.
		Play.start(lang: "ru_RU.UTF-8");
		string ru = Play.show();
		Assert.Contains("Canvas/main_menu/trial/text  \"Испытание\"", ru);
		Assert.Contains("Canvas/main_menu/team/text  \"Отряд\"", ru);
		Play.start(lang: "de_DE.UTF-8");
		Assert.Contains("Canvas/main_menu/trial/text  \"Trial\"", Play.show());
	}

	[Fact]
	public void arenaIsLockedWithoutServerAndShowsStatsAfterLogin()
	{
		Play.start();
		// Frames and real time pass first, so the lock is still checked after the game has had
		// time to reach a server, not only at its first frame.
		Play.run("frames 30");
		Thread.Sleep(200);
		string locked = screen("frames 10", "click Canvas/main_menu/arena");
		// Clicking the disabled button leaves the main menu showing, and its load indicator is
		// still present.
		Assert.Contains("Canvas/main_menu/arena  image 300x60  [disabled]", locked);
		Assert.Contains("Canvas/main_menu/arena/load", locked);
		// The seeded record is keyed by this SHA-1, and the arena screen below shows its 3 wins
		// and 1 defeat, which proves the game logged in under this id.
		string pid = TNet.sha1("test-device-1");
		withServer(s => {
			string open = Play.until(unlocked);
			Assert.DoesNotContain("[disabled]", open);
			Assert.DoesNotContain("arena/load", open);
			Assert.Contains("Canvas/arena/pvp/q_winLost  \"Wins <b>3</b> - <b>1</b> Defeats\"", screen("click Canvas/main_menu/arena"));
		}, before: s => s.players[pid] = new GameServer.Player { pid = pid, win = 3, lost = 1 });
		Play.noErrors();
	}

	[Fact]
	public void feedbackTextIsSentAsCommentAndKept()
	{
		withServer(s => {
			// Typing goes into the input field, and send takes the player straight back to the
			// main menu without waiting for the server.
			Play.run("click Canvas/main_menu/response", "type Canvas/response/InputField Nice game, more maps please", "click Canvas/response/send");
			Assert.Contains("Canvas/main_menu/team", Play.show());
			// The comment reaches the server asynchronously, so the test polls up to 200 times
			// with 2 frames and 10 ms each, and stops as soon as one comment has arrived.
			for (int i = 0; i < 200 && s.comments.Count == 0; i++) {
				Play.run("frames 2");
				Thread.Sleep(10);
			}
			// Exactly one comment is stored, carrying the typed text unchanged.
			Assert.Equal(new[] { "Nice game, more maps please" }, s.comments);
		});
		Play.noErrors();
	}

	[Fact]
	public void backFromUnitEditingReturnsToTheListAndThenToTheMainMenu()
	{
		Play.start();
		Assert.Contains("Canvas/edit_unit/save", screen("click Canvas/main_menu/team", "click Canvas/battleorder_list/units/2"));
		// Escape from the unit editor goes back to the team list only, and a second Escape is
		// needed to reach the main menu.
		Assert.Contains("Canvas/battleorder_list/back", screen("key Escape"));
		Assert.Contains("Canvas/edit_unit/back", screen("click Canvas/battleorder_list/units/0"));
		Assert.Contains("Canvas/battleorder_list/back", screen("click Canvas/edit_unit/back"));
		Assert.Contains("Canvas/main_menu/team", screen("key Escape"));
		Play.noErrors();
	}

	[Fact]
	public void arenaTeamNumeralsWrapAndReopeningResetsPageAndTeams()
	{
		withServer(s => {
			Play.until(unlocked);
			// Two clicks to the right from Quick online game pass Create game and land on Hot
			// seat.
			Play.run("click Canvas/main_menu/arena", "click Canvas/arena/right", "click Canvas/arena/right");
			for (int i = 0; i < 3; i++)
				Play.run("click Canvas/arena/hotseat/team2");
			string hot = Play.show();
			Assert.Contains("Canvas/arena/hotseat/team1/text  \"I\"", hot);
			Assert.Contains("Canvas/arena/hotseat/team2/text  \"I\"", hot);
			Assert.Contains("Canvas/arena/page_title  \"Quick online game\"", screen("click Canvas/arena/right"));
			string again = screen("click Canvas/arena/left", "click Canvas/arena/hotseat/team1", "click Canvas/arena/back", "click Canvas/main_menu/arena");
			Assert.Contains("Canvas/arena/page_title  \"Quick online game\"", again);
			Assert.Contains("Canvas/arena/hotseat/team1/text  \"I\"", screen("click Canvas/arena/left"));
			Assert.Contains("Canvas/arena/hotseat/team2/text  \"II\"", Play.show());
		});
		Play.noErrors();
	}
}
