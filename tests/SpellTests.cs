/*
 * Sets up a two-team hotseat battle from a short placement string, saves both teams into the first
 * two settings slots and starts it through the menu's hotseat entry, then drives turns with text
 * commands and reads unit state straight from the battle objects. fight has to run first, because
 * play, the stat readers and tip all look up units in Battle.players of the battle in progress.
 * Every step ends in settle, which runs frames until the play system is no longer on hold, so each
 * assertion sees the state after animations and turn changes. Units are found by their sysname
 * with the npc_ prefix, and now() strips that prefix again.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each team unit's kit in a hotseat fight of teams saved as the team editor saves them, cast
// from the spell bar with taps on the field; stats read as "hp speed power counterattack armor resist".
public class SpellTests
{
	// Teams I and II ("unit@x,y ..."; the right team's x is mirrored on the field), started by the
	// arena screen's hotseat Play. Units take turns in the listed order, left and right by turns.
	static void fight(string left, string right)
	{
		// Every fight restarts the game, so no units, cooldowns or auras carry over from an
		// earlier test.
		Play.start();
		string[] teams = { left, right };
		for (int i = 0; i < 2; i++) {
			// Slots 0 and 1 of Settings.list() are overwritten with the given teams, replacing
			// whatever was saved in them before.
			TSettings t = Settings.list()[i];
			// Both sides are set to AITypes.Player, so every turn, the enemy's too, waits for
			// taps.
			TBattleOrder o = new TBattleOrder().setup(AITypes.Player, t.gethero(), true);
			foreach (string u in teams[i].Split(' ')) {
				// Splitting on both '@' and ',' turns "bowman@4,4" into ["bowman", "4", "4"], so a
				// unit name must not contain either character.
				string[] p = u.Split('@', ',');
				o.add(new TBattleOrderHero("npc_" + p[0], new TPoint(int.Parse(p[1]), int.Parse(p[2]))));
			}
			t.save(o);
		}
		((UIMenuButtons)GameObject.Find("Canvas").GetComponent(typeof(UIMenuButtons))).playHotseat();
		Play.until("spell_bar");
		settle();
	}

	// "bar N" clicks spell bar slot N (4 is wait), "tap UNIT" and "cell X Y" tap the field; after each
	// the animations play out, as a player waits for them.
	static void play(params string[] steps)
	{
		foreach (string s in steps) {
			string[] w = s.Split(' ');
			if (w[0] == "bar")
				Play.run("click Main_Canvas/spell_bar(Clone)/" + w[1]);
			else {
				// tap resolves to the cell under the named unit, while cell takes grid X Y; in
				// both cases the tap is sent at that cell's world position x and z.
				TCell c = w[0] == "tap" ? U(w[1]).info.position : BattleMap.field.cells[int.Parse(w[1]), int.Parse(w[2])];
				// InvariantCulture keeps the decimal point a '.' even when a test has started the
				// game in another locale.
				Play.run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", c.position.x, c.position.z));
			}
			settle();
		}
	}

	static void settle()
	{
		// The loop is capped at 100 rounds of 5 frames, so a hold that never ends cannot hang the
		// test; the 5 extra frames afterwards let the screen catch up once the hold is over.
		for (int i = 0; i < 100 && Battle.playSystem.onHold(); i++)
			Play.run("frames 5");
		Play.run("frames 5");
	}

	/// <summary>
	/// First throws if no unit has the name. The lookup also finds units that have died, which the
	/// tests rely on when they check info.dead.
	/// </summary>
	static TNpc U(string name) { return Battle.players.SelectMany(p => p.heroes).First(n => n.sysname() == "npc_" + name); }
	static string now() { return Battle.player().current().sysname().Substring(4); }
	/// <summary>
	/// Only the first six stats are compared, joined with single spaces in list order.
	/// </summary>
	static string st(string u) { return string.Join(" ", U(u).info.stats.stat.Take(6).Select(s => s.value())); }
	static int hp(string u) { return U(u).info.stats.stat[0].value(); }
	/// <summary>
	/// Counts the stacks of the given aura id, so 0 means the aura is absent or has worn off.
	/// </summary>
	static int auras(string u, string id) { return U(u).info.stats.auraSystem.stackOf(id).Length; }
	static string at(string u) { return U(u).info.position.x + "," + U(u).info.position.y; }

	// The numbers of the spell tooltip shown on a long press of bar slot N.
	static string tip(int slot)
	{
		// The 20 frames give the tooltip time to open before show captures it; the release
		// afterwards closes it again, so later steps do not see it.
		string s = Play.run("press Main_Canvas/spell_bar(Clone)/" + slot, "frames 20", "show");
		Play.run("release Main_Canvas/spell_bar(Clone)/" + slot);
		// Since .* stops at the end of a line, only the desc line of the tooltip is kept, and its
		// bold numbers are returned in order, for example "45 3".
		s = Regex.Match(s, "tooltip_spell\\(Clone\\)/desc .*").Value;
		return string.Join(" ", Regex.Matches(s, "<b>(\\d+)</b>").Select(m => m.Groups[1].Value));
	}

	[Fact]
	public void knightChargesThreatensAndSlams()
	{
		fight("heavy_armor_knight@5,3", "heavy_armor_mace@4,3 bowman@4,4");
		Assert.Equal("45 3", tip(2));
		play("bar 0");
		Assert.Equal("130 6 45 1 50 10", st("heavy_armor_knight"));
		play("bar 1");
		// The product is 1 only when the mace and the bowman each carry exactly one stack of the
		// threat.
		Assert.Equal(1, auras("heavy_armor_mace", "AKnight_Threat") * auras("bowman", "AKnight_Threat"));
		Assert.Contains("npc_heavy_armor_mace(Clone)/npc_canvas(Clone)/aura_bar(Clone)#2/aura_display_img", Play.show());
		play("bar 2", "tap heavy_armor_mace", "cell 5 3");
		Assert.Equal("98 1 45 1 30 10", st("heavy_armor_mace"));
		Assert.Contains("combat_text(Clone)  \"32\"", Play.show());
		// A second tap, after the first strike, puts the mace at 19 hp.
		play("cell 7 3");
		Assert.Equal(19, hp("heavy_armor_mace"));
		play("bar 4");
		Assert.Equal("heavy_armor_knight", now());
		// After the wait the turn comes back to the knight, now with speed 4 and armor 30, where
		// it had 6 and 50 after bar 0.
		Assert.Equal("130 4 45 1 30 10", st("heavy_armor_knight"));
		Assert.Equal("19 4 45 1 30 10", st("heavy_armor_mace"));
		// Exactly one aura icon line is left on the whole screen.
		Assert.Single(Play.show().Split('\n'), l => l.Contains("aura_display_img"));
		Play.noErrors();
	}

	[Fact]
	public void maceSuppressesStrikesAndStuns()
	{
		fight("heavy_armor_mace@5,3", "heavy_armor_knight@4,3 bowman@4,4");
		// bar 2 acts on both enemies at once, with no target tap.
		play("bar 2");
		Assert.Equal("98 3 30 0 30 10", st("heavy_armor_knight"));
		Assert.Equal("40 4 35 0 10 10", st("bowman"));
		play("bar 0", "tap heavy_armor_knight", "cell 5 3");
		Assert.Equal("66 3 30 0 5 10", st("heavy_armor_knight"));
		// Two waits pass the turn round, and by then the knight's stats read differently from just
		// after the strike.
		play("bar 4", "bar 4");
		Assert.Equal("66 4 45 1 40 25", st("heavy_armor_knight"));
		play("bar 1", "tap heavy_armor_knight", "cell 5 3");
		Assert.Equal(12, hp("heavy_armor_knight"));
		// After the stun strike the next turn belongs to the bowman, and the knight holds no AStun
		// stack when it is checked.
		Assert.Equal("bowman", now());
		Assert.Equal(0, auras("heavy_armor_knight", "AStun"));
		Play.noErrors();
	}

	[Fact]
	public void swordsmanStandsSwipesAndExecutes()
	{
		fight("heavy_armor_swordsman@5,3", "heavy_armor_knight@4,3 bowman@4,4");
		play("bar 2");
		Assert.Equal("120 4 50 2 46 10", st("heavy_armor_swordsman"));
		// One swipe aimed at the bowman also wounds the knight standing next to it.
		play("bar 0", "tap bowman");
		Assert.Equal(95, hp("heavy_armor_knight"));
		Assert.Equal(35, hp("bowman"));
		play("bar 4", "bar 4");
		Assert.Equal("103 4 50 1 25 10", st("heavy_armor_swordsman"));
		play("bar 1", "tap heavy_armor_knight", "cell 5 3");
		// Choosing cell 5 3 moves the knight to 7,3.
		Assert.Equal("7,3", at("heavy_armor_knight"));
		Play.noErrors();
	}

	[Fact]
	public void warriorShoutsForTwoTurnsAndKeepsHisTurn()
	{
		fight("medium_armor_knight@5,3 bowman@4,3 heavy_armor_mace@3,3", "heavy_armor_knight@4,3");
		play("bar 2", "tap medium_armor_knight");
		Assert.Equal("110 5 70 1 20 10", st("medium_armor_knight"));
		Assert.Equal("80 6 50 1 10 10", st("bowman"));
		play("bar 0", "tap heavy_armor_knight");
		Assert.Equal(81, hp("heavy_armor_knight"));
		// The attack does not end the warrior's turn, so bar 1 follows straight on.
		Assert.Equal("medium_armor_knight", now());
		play("bar 1", "tap medium_armor_knight");
		Assert.Equal(110, hp("medium_armor_knight"));
		// After four waits the shout's power of 70 still holds; after four more the power of both
		// allies has dropped back to 50.
		play("bar 4", "bar 4", "bar 4", "bar 4");
		Assert.Equal(70, U("medium_armor_knight").info.stats.stat[2].value());
		play("bar 4", "bar 4", "bar 4", "bar 4");
		Assert.Equal("medium_armor_knight", now());
		Assert.Equal("110 5 50 1 20 10", st("medium_armor_knight"));
		Assert.Equal("80 5 50 1 20 25", st("bowman"));
		Play.noErrors();
	}

	[Fact]
	public void spearmanReturnsSilencesAndMarches()
	{
		fight("medium_armor_spearman@5,3 bowman@3,2", "hiit_witch@4,3 heavy_armor_mace@2,4");
		// A move to 4,3, then a silence on the witch with cell 6 4, leaves the spearman standing
		// at 4,3.
		play("bar 0", "cell 4 3", "bar 1", "tap hiit_witch", "cell 6 4");
		Assert.Equal("4,3", at("medium_armor_spearman"));
		Assert.Equal(32, hp("hiit_witch"));
		Assert.Equal("hiit_witch", now());
		string bar = Play.show();
		// While silenced, the witch finds all three of her spell slots disabled.
		for (int i = 0; i < 3; i++)
			Assert.Contains("spell_bar(Clone)/" + i + "  [disabled]", bar);
		play("bar 4");
		Assert.Equal(0, auras("hiit_witch", "ASilence"));
		play("bar 4", "bar 4", "bar 0", "cell 3 3", "bar 2", "tap bowman");
		Assert.Equal("3,3", at("bowman"));
		Play.noErrors();
	}

	[Fact]
	public void bowmanSignalsBurnsAndShootsWorseBesideAnEnemy()
	{
		fight("bowman@3,3 heavy_armor_knight@4,2", "brotherhood_wizard@4,3 heavy_armor_mace@4,4");
		play("bar 2");
		Assert.Equal(63, U("heavy_armor_knight").info.stats.stat[2].value());
		play("bar 1", "tap brotherhood_wizard");
		Assert.Equal("15 4 40 1 5 25", st("brotherhood_wizard"));
		// After bar 1, slot 0 of the next unit's bar is disabled.
		Assert.Contains("spell_bar(Clone)/0  [disabled]", Play.show());
		play("bar 4");
		Assert.Equal("15 4 40 1 45 40", st("brotherhood_wizard"));
		play("bar 4", "bar 4");
		// Three turns of the burn kill the wizard, and the knight's power is back from 63 to 45.
		Assert.True(U("brotherhood_wizard").info.dead);
		Assert.Equal(45, U("heavy_armor_knight").info.stats.stat[2].value());
		// The mace is shot with an enemy standing beside the bowman, which leaves it at 108 hp.
		play("bar 0", "tap heavy_armor_mace", "cell 5 4");
		Assert.Equal(108, hp("heavy_armor_mace"));
		Play.noErrors();
	}

	[Fact]
	public void witchBurnsWeakensFrightensAndShields()
	{
		fight("hiit_witch@3,3 heavy_armor_knight@5,3", "heavy_armor_mace@4,3 bowman@4,4");
		play("bar 2", "tap heavy_armor_mace", "tap heavy_armor_mace");
		Assert.Equal("86 4 33 1 30 10", st("heavy_armor_mace"));
		play("bar 4", "tap heavy_armor_mace");
		Assert.Equal(40, hp("heavy_armor_mace"));
		Assert.Equal(58, hp("bowman"));
		Assert.Equal(100, hp("heavy_armor_knight"));
		Assert.Equal(80, hp("hiit_witch"));
		play("bar 4", "bar 0", "tap bowman");
		Assert.Equal(18, hp("bowman"));
		// The frightened bowman is moved away to 8,4.
		Assert.Equal("8,4", at("bowman"));
		play("bar 4", "bar 4", "bar 4", "bar 1", "tap heavy_armor_knight");
		// After bar 1, the knight's resist reads 45 and the witch's own reads 35.
		Assert.Equal(45, U("heavy_armor_knight").info.stats.stat[5].value());
		Assert.Equal(35, U("hiit_witch").info.stats.stat[5].value());
		Play.noErrors();
	}

	[Fact]
	public void wizardStrikesTwiceStormsAndShrugsOffAStun()
	{
		// One cell off the centre, so the storm leaves the mace alive after the attack too.
		fight("brotherhood_wizard@4,3", "heavy_armor_mace@5,3 bowman@5,4");
		play("bar 0", "tap brotherhood_wizard", "bar 1");
		Assert.Equal(94, hp("heavy_armor_mace"));
		Assert.Equal(44, hp("bowman"));
		// The chain attack hits once a turn (its cooldown): a second tap is refused, no attack cell lit.
		play("tap heavy_armor_mace");
		Assert.Equal(76, hp("heavy_armor_mace"));
		play("tap heavy_armor_mace");
		Assert.Equal(76, hp("heavy_armor_mace"));
		Assert.DoesNotContain("cell_autoattack", Play.show());
		play("bar 2");
		Assert.Equal(16, hp("heavy_armor_mace"));
		Assert.True(U("bowman").info.dead);
		play("bar 1", "tap brotherhood_wizard", "cell 5 3");
		// The sum is 0 only when the wizard carries neither the stun nor the thunder armor.
		Assert.Equal(0, auras("brotherhood_wizard", "AStun") + auras("brotherhood_wizard", "ABrotherhood_thunder_armor"));
		Assert.True(U("heavy_armor_mace").info.dead);
		Play.until("Victory");
		Play.noErrors();
	}

	[Fact]
	public void araneskhiMarksStackAndFeedPrayerAndRush()
	{
		fight("medium_armor_araneshi@3,3 heavy_armor_knight@5,3 heavy_armor_araneskhi@5,5", "heavy_armor_mace@4,3 bowman@4,4");
		play("bar 0", "tap heavy_armor_knight", "bar 1", "tap heavy_armor_mace");
		Assert.Equal(70, U("heavy_armor_knight").info.stats.stat[2].value());
		Assert.Equal(110, hp("heavy_armor_mace"));
		Assert.Equal("4 10", tip(4));
		play("bar 4");
		Assert.Equal(106, hp("heavy_armor_mace"));
		Assert.Equal(20, U("heavy_armor_knight").info.stats.stat[5].value());
		play("bar 4", "tap heavy_armor_mace");
		Assert.Equal(64, hp("heavy_armor_mace"));
		// Two attacks leave two stacks of the mark on the mace.
		Assert.Equal(2, auras("heavy_armor_mace", "AAraneskhi_Mark"));
		play("bar 1", "tap heavy_armor_araneskhi", "tap bowman");
		// The mark on the bowman starts a separate count, so it holds one stack.
		Assert.Equal("118 5 55 1 30 50", st("heavy_armor_araneskhi"));
		Assert.Equal(1, auras("bowman", "AAraneskhi_Mark"));
		play("bar 4", "bar 4");
		Assert.Equal(57, hp("heavy_armor_mace"));
		Play.noErrors();
	}

	[Fact]
	public void hunterCommandsTrancesGuardsAndTakesHisWolfAlong()
	{
		fight("hiit_hunter@4,3 shadow_wizard@0,0", "heavy_armor_mace@2,2 bowman@2,4");
		// The wolf is not in the team string; it appears one cell away from the hunter when the
		// fight starts.
		Assert.Equal(1, U("hiit_hunter").info.position.range(U("hiit_hunter_pet").info.position));
		Assert.Contains("npc_hiit_hunter_pet(Clone) (model)  sprite wolf", Play.show());
		Assert.Equal("36 72", tip(1));
		play("bar 0", "cell 4 4");
		Assert.Equal("4,4", at("hiit_hunter_pet"));
		play("bar 2");
		Assert.Equal(65, U("hiit_hunter").info.stats.stat[2].value());
		Assert.Equal(55, U("hiit_hunter_pet").info.stats.stat[2].value());
		play("bar 4", "bar 4", "bar 1", "tap hiit_hunter");
		Assert.Equal(5, hp("hiit_hunter"));
		// cell 4 3 is tapped twice and cell 6 3 once; between those taps the pet's power drops to
		// 35.
		play("bar 1", "cell 4 3", "cell 4 3");
		Assert.Equal(35, U("hiit_hunter_pet").info.stats.stat[2].value());
		play("cell 6 3");
		Assert.Equal(80, hp("heavy_armor_mace"));
		play("bar 4");
		// The hunter and his pet are both dead after the wait.
		Assert.True(U("hiit_hunter").info.dead && U("hiit_hunter_pet").info.dead);
		Play.noErrors();
	}

	[Fact]
	public void spellsOnInvalidTargetsAreRefusedAndTheTurnStays()
	{
		fight("medium_armor_knight@5,3 bowman@1,1", "heavy_armor_mace@4,3");
		// cd is kept by reference, so it can be read after the refused casts to show that none of
		// them started a cooldown.
		TCooldowns cd = U("medium_armor_knight").info.cooldowns;
		play("bar 1", "tap bowman", "bar 2", "tap heavy_armor_mace");
		// BattleMap.perform is called directly with First Aid on the distant bowman, and this call
		// is refused as well.
		BattleMap.perform(new TFieldAction("Warrior_FirstAid", U("medium_armor_knight"), U("bowman"), null));
		Assert.Equal(0, cd.cooldown("Warrior_FirstAid") + cd.cooldown("Warrior_Shout"));
		Assert.Equal(0, auras("heavy_armor_mace", "AWarrior_Shout_friend"));
		// A second bar 0 is refused: the aura keeps one stack, slot 0 turns disabled and the turn
		// stays with the warrior.
		play("bar 0", "bar 0");
		Assert.Equal(1, auras("medium_armor_knight", "AWarrior_SecondWind"));
		Assert.Contains("spell_bar(Clone)/0  [disabled]", Play.show());
		Assert.Equal("medium_armor_knight", now());
		Play.noErrors();
	}
}
