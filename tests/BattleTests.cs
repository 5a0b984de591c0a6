// A hotseat battle from the arena screen through to the end screen, played by taps and clicks.
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	const string bar = "Main_Canvas/spell_bar(Clone)/";

	/// <summary>Starts a hotseat battle from the arena's hotseat page (teams I and II)
	/// and hands back that page as shown before play. The arena needs the login answer, so a server
	/// stand-in runs on a free port (a fixed one clashes when two checkouts run the tests at once).</summary>
	static string hotseat()
	{
		GameServer server = new GameServer(0).start();
		try {
			Play.start(server: "http://127.0.0.1:" + server.port + "/");
			Play.until("main_menu/arena  image 300x60\n");
			Play.run("click Canvas/main_menu/arena", "frames 5", "click Canvas/arena/left", "frames 5");
			string arena = Play.show();
			Play.run("click Canvas/arena/hotseat/play");
			Play.until("spell_DefaultWait");
			return arena;
		} finally {
			server.stop();
		}
	}

	static TNpc unit(int side, string name)
	{
		return Battle.players[side].heroes.First(n => n.sysname() == name);
	}

	static void act(params string[] lines)
	{
		Play.run(lines);
		Play.run("frames 150");
	}

	static int hp(TNpc n)
	{
		return n.info.stats.stat[(int)Stat.hp].value();
	}

	/// <summary>Every unit of the right side but last drops to 0 hp (and dies), last to 1.</summary>
	static TNpc leaveOnly(TNpc last)
	{
		foreach (TNpc n in Battle.players[1].heroes)
			n.info.stats.stat[(int)Stat.hp].damage(n == last ? hp(n) - 1 : hp(n));
		Play.run("frames 60");
		return last;
	}

	[Fact]
	public void hotseatFromTheArenaPlacesBothTeamsAndHighlightsTheFirstUnit()
	{
		string arena = hotseat();
		Assert.Contains("hotseat/team1/text  \"I\"", arena);
		Assert.Contains("hotseat/team2/text  \"II\"", arena);
		string screen = Play.show();
		Assert.Equal(2, Battle.players.Count);
		Assert.All(Battle.players[0].heroes, n => Assert.True(n.info.position.x < 5));
		Assert.All(Battle.players[1].heroes, n => Assert.True(n.info.position.x > 5));
		Assert.Equal(6, Battle.players[1].heroes.Count);
		Assert.Contains("gameField/cells/2_3  sprite cell_nextTurn", screen);
		Assert.Contains("gameField/cells/6_3  sprite cell_movable", screen);
		Assert.DoesNotContain("gameField/cells/7_3  sprite", screen);
		Assert.Contains(bar + "0/image  image spell_Knight_Charge", screen);
		Play.noErrors();
	}

	[Fact]
	public void sidesMoveAttackCastAndWaitInTurn()
	{
		hotseat();
		TNpc knight = unit(0, "npc_heavy_armor_knight"), enemy = unit(1, "npc_heavy_armor_knight");
		act("tap -0.33 0");
		Assert.Equal((4, 3), (knight.info.position.x, knight.info.position.y));
		// The enemy knight is out of reach where it stands: the tap asks for the cell to attack from.
		Play.run("tap -0.33 0", "frames 5");
		Assert.Contains("gameField/cells/5_3  sprite cell_autoattack", Play.show());
		act("tap 0.11 0");
		Assert.True(hp(knight) < knight.info.stats.stat[0].max());
		Assert.True(hp(enemy) < enemy.info.stats.stat[0].max(), "the counterattack landed");
		// The mace's self-targeted spell is cast at once, leaves it on turn and shows its cooldown.
		act("click " + bar + "2");
		Assert.Contains(bar + "2/cd  \"3\"", Play.show());
		// A chosen spell is cancelled by a tap outside its highlights.
		Play.run("click " + bar + "0", "frames 5");
		Assert.Contains(bar + "0/active", Play.show());
		Play.run("tap -2.31 1.13", "frames 5");
		string screen = Play.show();
		Assert.DoesNotContain(bar + "0/active", screen);
		Assert.Contains("cell_movable", screen);
		// A unit with more spells than buttons still gets the wait button.
		unit(1, "npc_heavy_armor_mace").info.spellbook.Add("Knight_Swipe");
		act("click " + bar + "4");
		Assert.Equal(unit(1, "npc_heavy_armor_mace"), Battle.player().current());
		Assert.Contains(bar + "4/image  image spell_DefaultWait", Play.show());
		Play.noErrors();
	}

	[Fact]
	public void aLongPressShowsTheTooltipAndReleaseHidesIt()
	{
		hotseat();
		Play.run("press npc_bowman(Clone)#2", "frames 20");
		string screen = Play.show();
		Assert.Contains("tooltip_npc(Clone)/name  \"Archer\"", screen);
		Assert.Contains("tooltip_npc(Clone)/stats/hp/text  \"80/80\"", screen);
		Play.run("release npc_bowman(Clone)#2", "frames 5");
		Assert.DoesNotContain("tooltip_npc", Play.show());
		Play.run("press " + bar + "0", "frames 20");
		Assert.Contains("tooltip_spell(Clone)/name  \"Charge\"", Play.show());
		Play.run("release " + bar + "0", "frames 5");
		screen = Play.show();
		Assert.DoesNotContain("tooltip_spell", screen);
		Assert.DoesNotContain(bar + "0/active", screen);
		Play.noErrors();
	}

	[Fact]
	public void whenOneSideHasNoUnitLeftTheEndScreenShowsTheWinnerAndLeadsToTheMenu()
	{
		hotseat();
		// Speeds the fight up: every enemy but the mace drops to 0 hp (and dies), the mace to 1.
		TNpc last = leaveOnly(unit(1, "npc_heavy_armor_mace"));
		act("click " + bar + "4");
		// The dead knight's turn is passed over.
		Assert.Equal(unit(0, "npc_heavy_armor_mace"), Battle.player().current());
		act("click " + bar + "4");
		act("click " + bar + "4");
		act("click " + bar + "4");
		Assert.Equal(unit(0, "npc_bowman"), Battle.player().current());
		act("tap 1.43 -0.75");
		Assert.True(last.info.dead);
		string screen = Play.show();
		Assert.Contains("screen_endGame(Clone)/title  \"Victory\"", screen);
		Assert.Contains("bg/left/end_npc_l(Clone)/icon  image npc_bowman", screen);
		Assert.Contains("bg/left/end_npc_l(Clone)/progress_filler/text  \"1\"", screen);
		Assert.Contains("bg/right/end_npc_r(Clone)#6/icon", screen);
		act("click Main_Canvas/screen_endGame(Clone)/next");
		Assert.Contains("Canvas/main_menu/trial", Play.show());
		Play.noErrors();
	}

	[Fact]
	public void theExitDialogKeepsPlayingOnNoAndLeavesOnYes()
	{
		hotseat();
		Play.run("click Main_Canvas/exit_button(Clone)", "frames 5");
		Assert.Contains("dialog(Clone)/text  \"Quit game?\"", Play.show());
		Play.run("click Main_Canvas/dialog(Clone)/n", "frames 5");
		Assert.DoesNotContain("dialog(Clone)", Play.show());
		act("tap -0.33 0");
		Assert.Equal(unit(1, "npc_heavy_armor_knight"), Battle.player().current());
		Play.run("click Main_Canvas/exit_button(Clone)", "frames 5", "click Main_Canvas/dialog(Clone)/y", "frames 30");
		Assert.Contains("Canvas/main_menu/trial", Play.show());
		Assert.False(Battle.active());
		Play.noErrors();
	}

	[Fact]
	public void aChosenSpellOrAttackFallsBackToTheDefaultAndAnUnusableButtonChoosesNothing()
	{
		hotseat();
		Play.run("click " + bar + "2", "frames 5");
		Assert.Contains(bar + "2/active", Play.show());
		Play.run("click " + bar + "2", "frames 5");
		Assert.DoesNotContain(bar + "2/active", Play.show());
		// A tap on a cell with no highlight leaves the unit on turn with its default selection.
		act("tap 2.31 -1.13");
		Assert.Equal(unit(0, "npc_heavy_armor_knight"), Battle.player().current());
		act("tap -0.33 0");
		Play.run("tap -0.33 0", "frames 5", "tap -2.31 1.13", "frames 5");
		string screen = Play.show();
		Assert.DoesNotContain("5_3  sprite cell_autoattack", screen);
		Assert.Contains("8_3  sprite cell_nextTurn", screen);
		act("tap 0.11 0", "frames 150", "click " + bar + "2");
		Play.run("click " + bar + "2", "frames 5");
		screen = Play.show();
		Assert.Contains(bar + "2/cd  \"3\"", screen);
		Assert.DoesNotContain(bar + "2/active", screen);
		Play.noErrors();
	}

	[Fact]
	public void aFightEndedByTheLosersOwnAttackCountsOnlyDamageDone()
	{
		hotseat();
		TNpc last = leaveOnly(unit(1, "npc_heavy_armor_knight"));
		act("tap -0.33 0");
		act("tap -0.33 0", "frames 5", "tap 0.11 0");
		string screen = Play.show();
		// The knight's counterattack did 1 hp (its spent point is no damage).
		Assert.Contains("bg/left/end_npc_l(Clone)/progress_filler/text  \"1\"", screen);
		Assert.Contains("bg/right/end_npc_r(Clone)/progress_filler/text  \"32\"", screen);
		Play.noErrors();
	}
}
