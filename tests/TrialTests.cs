/*
 * Drives the trial mode end to end through taps on the screen. openFight starts a fresh run with a
 * fixed random seed and presses Play; idle runs frames while Battle.sleep() holds; act picks a tap
 * from the cells that Play.show lists. endScreen repeats act until the battle stops, then waits
 * for the end screen. The strength helpers sum the str values from TTrialMode.npcs for a team or a
 * battle order, optionally counting only ranged entries, and the tests compare these sums with the
 * level shown on loading.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TrialTests
{
	/// <summary>A fresh player opens the trial screen and presses Play; the screen is the loading screen.</summary>
	internal static string openFight(string prefs = null, int seed = 7)
	{
		Play.start(prefs);
		// The seed is set before Play is pressed, so a given seed picks the same map, obstacles
		// and teams on every run.
		UnityEngine.Random.InitState(seed);
		Game.pve = new TPvE(); // a new process reads the best score again
		Play.until("Trial");
		return Play.run("click Canvas/main_menu/trial", "frames 3", "click Canvas/trial/play", "frames 1", "show");
	}

	/// <summary>Runs frames until the human may act or the fight is over.</summary>
	internal static void idle()
	{
		Play.until("exit_button");
		// The cap of 2000 rounds (6000 frames) stops a battle that never wakes from hanging the
		// test.
		for (int i = 0; i < 2000 && Battle.started && Battle.sleep(); i++)
			Play.run("frames 3");
	}

	static TNpc[] units(int side)
	{
		return Battle.players[side].heroes.Where(n => !n.info.dead).ToArray();
	}

	/// <summary>One human turn as typed taps: attack a highlighted enemy, else walk towards the nearest one, else wait.</summary>
	internal static void act()
	{
		int done = Battle.actions.count();
		var tapped = new System.Collections.Generic.List<string>();
		// At most four taps are tried; the loop stops once a new action is logged or the battle
		// ends.
		for (int tries = 0; tries < 4 && Battle.actions.count() == done && Battle.started; tries++) {
			Vector3 enemy = units(1).First().info.position.position;
			// Takes each field cell's sprite name and its world x and z, drops nextTurn cells,
			// puts autoattack cells first, then the rest by x plus z distance to the first living
			// enemy; for example, a cell at x 2, z 3 with the enemy at x 4, z 3 scores 2.
			string tap = Regex.Matches(Play.show(), @"gameField/cells/\S+  sprite cell_(\w+)  at \(([-\d.]+), [-\d.]+, ([-\d.]+)\)")
				.Where(m => m.Groups[1].Value != "nextTurn")
				.OrderBy(m => m.Groups[1].Value == "autoattack" ? 0 : 1)
				.ThenBy(m => Math.Abs(float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) - enemy.x) + Math.Abs(float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) - enemy.z))
				.Select(m => "tap " + m.Groups[2].Value + " " + m.Groups[3].Value).FirstOrDefault(t => !tapped.Contains(t));
			tapped.Add(tap);
			// Once every listed cell has been tapped, FirstOrDefault gives null and the fourth
			// spell-bar button is clicked instead.
			Play.run(tap ?? "click Main_Canvas/spell_bar(Clone)/4");
		}
		idle();
	}

	static string endScreen()
	{
		for (int t = 0; t < 60 && Battle.started; t++)
			act();
		return Play.until("screen_endGame(Clone)/next");
	}

	static float strength(TNpc[] team, bool rangedOnly = false)
	{
		// First throws if a unit's sysname has no entry in TTrialMode.npcs.
		return team.Select(n => TTrialMode.npcs.First(l => l.npc == n.sysname())).Where(l => !rangedOnly || l.range).Sum(l => l.str);
	}

	static float strength(TBattleOrder o, bool rangedOnly = false)
	{
		return o.getHeroes().Select(h => TTrialMode.npcs.First(l => l.npc == h.Npc)).Where(l => !rangedOnly || l.range).Sum(l => l.str);
	}

	[Fact]
	public void fightIsAgainstTrialUnitsOnTheRightAndTheyActAlone()
	{
		string load = openFight(null, 3); // a team with a caster
		Assert.Contains("load_canvas/background/tip", load);
		Assert.Contains("Level: <b>1</b>", load);
		idle();
		Assert.Contains(Battle.fight.map.name(), TTrialMode.maps);
		Assert.InRange(Battle.fight.obstacles.Count, 1, 3);
		Assert.All(Battle.fight.obstacles, o => Assert.True(BattleMap.field.cells[o.point.x, o.point.y].blocked()));
		float left = units(0).Max(n => n.info.position.position.x);
		Assert.All(units(1), n => { Assert.StartsWith("npc_trial_", n.sysname()); Assert.True(n.info.position.position.x > left); });
		var kinds = new System.Collections.Generic.List<string>();
		// The AI's action kinds are rebuilt from the whole log after each wait, for up to 20
		// rounds, until three distinct kinds appear.
		for (int t = 0; t < 20 && kinds.Distinct().Count() < 3; t++) {
			Play.run("click Main_Canvas/spell_bar(Clone)/4");
			idle();
			kinds = Battle.actions.log.Where(a => a.caster().info.owner.AI == AITypes.AI).Select(a => {
				TSpellBook b = a.caster().info.spellbook;
				// Kinds come from comparing the spell with the caster's own spellbook entries;
				// anything else counts as a cast.
				return a.Spell == b.Get("move") ? "move" : a.Spell == b.Get("attack") ? "attack" : a.Spell == b.Get("wait") ? "wait" : "cast";
			}).ToList();
		}
		Assert.Contains("move", kinds);
		Assert.Contains("attack", kinds);
		Assert.Contains("cast", kinds);
		Play.noErrors();
	}

	[Fact]
	public void winStartsAStrongerLevelAndALossKeepsTheBestScore()
	{
		openFight();
		idle();
		// With every enemy at 1 hp, the human's attacks end the fight within endScreen's turn
		// limit.
		foreach (TNpc n in units(1))
			n.info.stats.stat[(int)Stat.hp].Set(1);
		Assert.Contains("\"Victory\"", endScreen());
		Play.run("click Main_Canvas/screen_endGame(Clone)/next", "frames 1");
		Assert.Contains("Level: <b>2</b>", Play.until("load_canvas/background/progress"));
		idle();
		Assert.Equal(1, Game.pve.score);
		Assert.True(strength(units(1)) >= 5.5f - 0.5f);

		foreach (TNpc n in units(0))
			n.info.stats.stat[(int)Stat.hp].Set(1);
		Assert.Contains("\"Defeat\"", endScreen());
		Play.run("click Main_Canvas/screen_endGame(Clone)/next");
		Play.until("Canvas/main_menu/trial");
		// After the loss, the best score both shown and stored is the level reached by the earlier
		// win.
		Assert.Contains("Canvas/trial/score  \"Best difficulty level: <b>1</b>\"", Play.run("click Canvas/main_menu/trial", "frames 3", "show"));
		Assert.Equal("1", Settings.Get("best_pve"));
		Play.noErrors();
	}

	[Fact]
	public void enemyStrengthAndRangedShareFollowTheLevel()
	{
		Play.start();
		Settings.Set("best_pve", "15"); // a returning player starts five levels below the best: level 10
		Assert.Contains("Level: <b>11</b>", openFight(Play.prefs));
		idle();
		Assert.InRange(strength(units(1)), 10 - 0.5f, 10 + 0.2f);
		Assert.InRange(strength(units(1), true), 0, 10 * TTrialMode.range_units_limt);
		Play.noErrors();
	}
}
