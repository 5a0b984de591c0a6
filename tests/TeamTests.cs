// Team editor: the four team tabs, the unit picker, saving a swap, the edited team in hotseat.
using System;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TeamTests
{
	/// <summary>
	/// The first unit card has no suffix, and later ones are card#2, card#3 and so on.
	/// </summary>
	const string list = "Canvas/battleorder_list/", card = "Canvas/edit_unit/scroll/place/unit_card(Clone)";

	/// <summary>On the team screen: opens the tab, edits the slot, taps the n-th card (1-based) and saves.</summary>
	static void edit(int tab, int slot, int n)
	{
		// n=1 clicks the bare card and n=8 clicks card#8. The ten frames after a tab click let the
		// icon fade finish before the slot is opened.
		Play.run("click " + list + "tab_" + tab, "frames 10", "click " + list + "units/" + slot, "frames 2",
			"click " + card + (n > 1 ? "#" + n : ""), "click Canvas/edit_unit/save", "frames 10");
	}

	static string unit(string screen, int slot)
	{
		// Returns the image name of the slot's icon, or an empty string when the slot is not in
		// the dump.
		return Regex.Match(screen, "units/" + slot + "  image (\\w+)").Groups[1].Value;
	}

	[Fact]
	public void stepsThroughTabsEachWithItsUnitsAndNumeral()
	{
		Play.start();
		Play.run("click Canvas/main_menu/team", "frames 5");
		// Tab 0 is left as it is; tabs 1, 2 and 3 get cards 7, 8 and 9 in slot 0, which are the
		// witch, the hunter and the wizard below.
		edit(1, 0, 7);
		edit(2, 0, 8);
		edit(3, 0, 9);
		string[] numerals = { "I", "II", "III", "IV" };
		string[] first = { "npc_heavy_armor_knight", "npc_hiit_witch", "npc_hiit_hunter", "npc_brotherhood_wizard" };
		for (int i = 0; i < 4; i++) {
			string screen = Play.run("click " + list + "tab_" + i, "frames 15", "show");
			Assert.Contains("team_num  \"" + numerals[i] + "\"", screen);
			Assert.Equal(first[i], unit(screen, 0));
			Assert.Equal("npc_heavy_armor_mace", unit(screen, 1));
			// Clicking a tab also makes its settings current, with an id equal to the tab index.
			Assert.Equal(i, Settings.current().id);
		}
		Play.noErrors();
	}

	[Fact]
	public void pickerListsTwelveUnitsAndSaveSwaps()
	{
		Play.start();
		string screen = Play.run("click Canvas/main_menu/team", "frames 5", "click " + list + "units/1", "frames 2", "show");
		// The optional #n group counts the bare first card together with card#2 to card#12.
		Assert.Equal(12, Regex.Matches(screen, "unit_card\\(Clone\\)(#\\d+)?  image 150x230").Count);
		// The unit already in the slot, the mace here, is shown as a disabled card.
		Assert.Contains(card + "#2  image 150x230  [disabled]", screen);
		Assert.Contains("edit_unit/name  \"Knight with Mace\"", screen);
		Assert.Contains(card + "#8/stats/hp/text  \"90\"", screen);
		Assert.Contains(card + "#8/stats/armor/text  \"15%\"", screen);
		Assert.Contains(card + "#8/spells/2  image spell_Hiit_hunter_battle_trance", screen);
		// the archer of slot 3 goes to slot 1, the mace to slot 3
		screen = Play.run("click " + card + "#4", "click Canvas/edit_unit/save", "frames 10", "show");
		Assert.Equal("npc_bowman", unit(screen, 1));
		Assert.Equal("npc_heavy_armor_mace", unit(screen, 3));
		Assert.Equal("npc_heavy_armor_knight", unit(screen, 0));
		// The saved battle order is changed too, not only the icons.
		Assert.Equal("npc_heavy_armor_mace", Settings.current().getBattleorder().getHeroes()[3].Npc);
		Play.noErrors();
	}

	[Fact]
	public void hotseatFieldsTheEditedUnitInItsSlot()
	{
		var server = new GameServer(0).start();
		try {
			Play.start(server: "http://127.0.0.1:" + server.port + "/");
			Play.run("click Canvas/main_menu/team", "frames 5");
			edit(0, 0, 8);
			Play.run("click " + list + "back");
			DateTime end = DateTime.Now.AddSeconds(20);
			// Polls until Game.pvp is set, giving up after 20 seconds; the arena clicks follow
			// either way.
			while (Game.pvp == null && DateTime.Now < end) {
				Play.run("frames 3");
				Thread.Sleep(10);
			}
			Play.run("click Canvas/main_menu/arena", "frames 3", "click Canvas/arena/right", "click Canvas/arena/right", "frames 3");
			Assert.Contains("hotseat/team1/text  \"I\"", Play.show());
			string screen = Play.run("click Canvas/arena/hotseat/play", "frames 60", "show");
			TNpc hunter = GameObject.Find("npc_hiit_hunter(Clone)").GetComponent(typeof(TNpc)) as TNpc;
			Assert.Equal(2, hunter.info.position.x);
			Assert.Equal(3, hunter.info.position.y);
			Assert.Contains("cells/2_3  sprite cell_nextTurn", screen);
			Assert.Contains("spell_bar(Clone)/0/image  image spell_Hiit_hunter_command", screen);
			Assert.Contains("npc_hiit_hunter_pet(Clone)", screen);
			Play.noErrors();
		} finally {
			// as leaving the fight for the menu does (Game.toMenu), so later tests find no battle running
			Battle.finish();
			server.stop();
		}
	}

	[Fact]
	public void tabFadesBackCancelsAndAnEditedSlotIsPreselected()
	{
		Play.start();
		Play.run("click Canvas/main_menu/team", "frames 5");
		edit(1, 2, 10);
		UIMenuButtons menu = GameObject.Find("Canvas").GetComponent(typeof(UIMenuButtons)) as UIMenuButtons;
		// the icons fade out on the old team before they change
		string screen = Play.run("click " + list + "tab_0", "frames 1", "show");
		Assert.Equal("npc_shadow_wizard", unit(screen, 2));
		// One frame after the tab switch the old unit is still drawn, partly faded.
		Assert.True(menu.units[2].color.a < 1);
		screen = Play.run("frames 15", "show");
		Assert.Equal("npc_medium_armor_spearman", unit(screen, 2));
		// Fifteen frames later the new team's icon is fully opaque.
		Assert.Equal(1f, menu.units[2].color.a);
		// back leaves the team as it was; the saved unit is the one preselected
		screen = Play.run("click " + list + "tab_1", "frames 15", "click " + list + "units/2", "frames 2", "show");
		// Card #10, the shadow wizard saved into this slot earlier, is the preselected one.
		Assert.Contains(card + "#10  image 150x230  [disabled]", screen);
		// Picking card 3 and then leaving with back does not save, so slot 2 keeps the shadow
		// wizard.
		screen = Play.run("click " + card + "#3", "click Canvas/edit_unit/back", "frames 10", "show");
		Assert.Equal("npc_shadow_wizard", unit(screen, 2));
		Play.noErrors();
	}

	[Fact]
	public void cardTooltipsOpenOnPressAndCloseOnRelease()
	{
		Play.start();
		Play.run("click Canvas/main_menu/team", "frames 5", "click " + list + "units/0", "frames 2");
		string screen = Play.run("press " + card + "#8/spells/0", "frames 2", "show");
		Assert.Contains("tooltip_spell(Clone)/name  \"Command\"", screen);
		Assert.DoesNotContain("tooltip_spell", Play.run("release " + card + "#8/spells/0", "frames 2", "show"));
		screen = Play.run("press " + card + "#8/q_mark", "frames 2", "show");
		Assert.Contains("tooltip_npc_desc(Clone)/desc  \"If hunter is killed his pet will die too", screen);
		Assert.DoesNotContain("npc_desc", Play.run("release " + card + "#8/q_mark", "frames 2", "show"));
		// a unit with no description has no question mark
		Assert.DoesNotContain(card + "/q_mark", screen);
		// every spell shown on a card has its text
		for (int n = 1; n <= 12; n++)
			for (int s = 0; s < 3; s++) {
				string icon = card + (n > 1 ? "#" + n : "") + "/spells/" + s;
				if (Play.show().Contains(icon + "  image"))
					Assert.DoesNotContain("#Locale error#", Play.run("press " + icon, "frames 2", "show", "release " + icon, "frames 2"));
			}
		Play.noErrors();
	}
}
