/*
 * Checks that a trial fight saved mid-battle comes back after a restart with the same field,
 * action count and saved text, and that it is not resumed if it was left through the exit dialog
 * or saved under a different Config.version. Each test builds a fight with the TrialTests helpers,
 * then restarts by passing Play.prefs to Play.start and inspects what the restarted game shows.
 * The field helper flattens the live battle into one string, so a single before-and-after
 * comparison catches any change in cells, hp, obstacles or turn.
 */
using System.Linq;
using Xunit;

public class SaveTests
{
	/// <summary>The field as the game holds it: map, obstacles, every unit with its cell and hp, the turn.</summary>
	static string field()
	{
		var units = Battle.players.SelectMany(p => p.heroes).Select(n => n.sysname() + "@" + n.info.position.x + "," + n.info.position.y + " hp " + n.info.stats.stat[(int)Stat.hp].value() + (n.info.dead ? " dead" : ""));
		// Each obstacle also records whether its cell is blocked, so a restore that loses the
		// blocking changes the string.
		var obstacles = Battle.fight.obstacles.Select(o => o.item.name + "@" + o.point.x + "," + o.point.y + BattleMap.field.cells[o.point.x, o.point.y].blocked());
		return Battle.fight.map.name() + "\n" + string.Join(" ", obstacles) + "\n" + string.Join("\n", units)
			+ "\nturn " + Battle.turn.global() + "/" + Battle.turn.current() + " " + Battle.player().current().info.id;
	}

	[Fact]
	public void aFightLeftInTheMiddleComesBackAndGoesOn()
	{
		TrialTests.openFight();
		TrialTests.idle();
		for (int t = 0; t < 3; t++)
			TrialTests.act();
		int done = Battle.actions.count();
		// At least one logged action must come from an AI-owned caster, so the save also holds
		// enemy turns.
		Assert.Contains(Battle.actions.log, a => a.caster().info.owner.AI == AITypes.AI);
		string before = field();
		// The saved text is read before the restart, and Game.mode.toJSON() must reproduce it
		// exactly afterwards.
		string saved = Settings.Get("saveGame");

		Play.start(Play.prefs); // quit and start again
		Assert.Contains("Level: <b>1</b>", Play.until("load_canvas/background/progress"));
		TrialTests.idle();
		Assert.Equal(before, field());
		Assert.Equal(done, Battle.actions.count());
		Assert.Equal(saved, Game.mode.toJSON().ToString()); // mode data, map, teams, obstacles and log come back whole
		// One more human turn must add actions, which shows that the loaded fight still runs.
		TrialTests.act();
		Assert.True(Battle.actions.count() > done);
		Play.noErrors();
	}

	[Fact]
	public void aFightLeftThroughTheExitDialogIsNotResumed()
	{
		TrialTests.openFight();
		TrialTests.idle();
		TrialTests.act();
		Play.run("click Main_Canvas/exit_button(Clone)", "frames 2", "click Main_Canvas/dialog(Clone)/y");
		Play.until("Canvas/main_menu/trial");

		Play.start(Play.prefs);
		string screen = Play.run("frames 30", "show");
		Assert.Contains("Canvas/main_menu/trial", screen);
		Assert.DoesNotContain("load_canvas/background", screen);
		// A confirmed exit also leaves nothing to resume.
		Assert.False(Settings.hasSavedGame());
		Play.noErrors();
	}

	[Fact]
	public void aSaveFromAnotherVersionIsIgnored()
	{
		int version = Config.version;
		try {
			// The fight is played while the version is one lower, so its save differs in version
			// from the restarted run; finally restores the value even if setup throws.
			Config.version = version - 1;
			TrialTests.openFight();
			TrialTests.idle();
			TrialTests.act();
		} finally {
			Config.version = version;
		}
		Play.start(Play.prefs);
		string screen = Play.run("frames 30", "show");
		Assert.Contains("Canvas/main_menu/trial", screen);
		Assert.DoesNotContain("load_canvas/background", screen);
		Play.noErrors();
	}
}
