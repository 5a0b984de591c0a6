// Rules of the game's own classes the battle rests on, on a field the game builds itself
// (a trial battle started from the menu).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	static TField battle()
	{
		Play.start();
		Play.run("click Canvas/main_menu/trial", "frames 5");
		// Obstacles fall on random cells: this seed leaves free hexes round the middle of the field.
		UnityEngine.Random.InitState(2);
		Play.run("click Canvas/trial/play", "frames 30");
		Assert.True(Battle.started, "no battle:\n" + Play.show());
		return BattleMap.field;
	}

	static TNpc me() { return Battle.player().current(); }

	static TNpc enemy() { return Battle.players.First(p => p != Battle.player()).heroes[0]; }

	[Fact]
	public void hexNeighboursRangeAndDirectionAgreeWithTheWorldLayout()
	{
		TField f = battle();
		Assert.Equal((11, 7), (f.width, f.height));
		foreach (TCell c in f.cells) {
			Assert.Same(c, f.cellAt(c.position));
			for (int d = 0; d < 6; d++) {
				TCell n = c.neighbor(d);
				if (n == null)
					continue;
				Assert.Equal(1, c.range(n));
				Assert.Equal(d, c.direction(n));
				Assert.Same(c, n.neighbor(d + 3));
				// Direction d lies d*60 degrees counter-clockwise from +x, seen from above.
				Vector3 v = n.position - c.position;
				double deg = Math.Atan2(v.z, v.x) * 180 / Math.PI;
				Assert.Equal(d, ((int)Math.Round(deg / 60) + 6) % 6);
			}
		}
		Assert.Equal(2, Enumerable.Range(0, 6).Count(d => f.cell(0, 0).neighbor(d) != null));
		Assert.Equal(3, Enumerable.Range(0, 6).Count(d => f.cell(10, 0).neighbor(d) != null));
		Assert.Equal(10, f.cell(0, 3).range(f.cell(10, 3)));
		Assert.Equal(13, f.cell(0, 0).range(f.cell(10, 6)));
		Assert.Equal(0, f.cell(0, 3).direction(f.cell(10, 3)));
		Assert.Equal(3, f.cell(10, 3).direction(f.cell(0, 3)));
	}

	[Fact]
	public void movementGoesAroundBlockedCellsWithinTheUnitsSpeed()
	{
		TField f = battle();
		// A cell with all 18 hexes within two steps on the field and free.
		TCell c = f.cells.Cast<TCell>().FirstOrDefault(x => f.cells.Cast<TCell>().Count(y => x.range(y) <= 2 && !y.blocked()) == 19);
		Assert.True(c != null, "no free middle:\n" + Play.show());
		TCell far = c.neighbor(3).neighbor(3);
		Assert.True(c.selector().select(S.moveRange, 2).have(far));
		for (int d = 1; d < 6; d++)
			c.neighbor(d).block();
		// Behind the wall two hexes away is seven steps round it: out of reach in three, found without a limit.
		TCellSelector s = c.selector().select(S.moveRange, 3);
		Assert.False(s.have(far));
		Assert.True(s.have(c.neighbor(0).neighbor(1)));
		Assert.All(s.data.Where(x => x != c), x => Assert.False(x.blocked()));
		TCellSelector all = c.selector();
		int steps = 0;
		for (TCell x = far; x != c; x = all.pathPrevious(x), steps++)
			Assert.Equal(1, x.range(all.pathPrevious(x)));
		Assert.Equal(7, steps);
		Assert.Null(c.selector().pathPrevious(c.neighbor(1)));
		Assert.True(all.select(S.moveRange, S.eq, 7).have(far));

		// A unit walks as far as its speed and never onto a taken cell.
		TNpc n = me();
		TCellSelector m = new TNpcSelector(n).movable();
		int speed = n.info.stats.stat[(int)Stat.speed].max();
		Assert.NotEmpty(m.select(S.moveRange, S.eq, speed).data);
		Assert.All(m.data.Where(x => x != n.info.position), x => Assert.False(x.blocked()));
	}

	[Fact]
	public void statsFollowTheEnumAndDamageLosesTheResistanceRoundedHalfToEven()
	{
		battle();
		TNpc n = me(), t = enemy();
		TNpcDefalts d = t.npcStats;
		int[] want = { d.baseHp, d.baseSpeed, d.basePower, d.baseCounterattack, d.baseArmor, d.baseResistance, 0 };
		Stat[] all = (Stat[])Enum.GetValues(typeof(Stat));
		Assert.Equal(all.Length, t.info.stats.stat.Length);
		Assert.All(all, s => Assert.Equal(want[(int)s], t.info.stats.stat[(int)s].max()));

		TSpell spell = SpellBook.GetSpell(n.info.spellbook.Get("attack"), n, t);
		t.info.stats.stat[(int)Stat.resist_phys].Set(50);
		t.info.stats.stat[(int)Stat.resist_magic].Set(25);
		Func<SpellSchool, bool, int> hit = (school, damage) => {
			TEffect e = new TEffect().setup(1, 13, damage, Stat.hp, spell).setSchool(school);
			e.setTarget(t);
			return e.value();
		};
		Assert.Equal(6, hit(SpellSchool.phys, true));        // 13 - 50% = 6.5, half to even
		Assert.Equal(10, hit(SpellSchool.fire, true));       // 13 - 25% = 9.75
		Assert.Equal(13, hit(SpellSchool.sys_other, true));  // no resistance
		Assert.Equal(13, hit(SpellSchool.phys, false));      // a heal is not resisted
		TEffect m = new TEffect().setup(1.5, 20, true, Stat.hp, spell).setSchool(SpellSchool.fire);
		m.mod(0.2);
		m.modDirect(3);
		m.setTarget(t);
		Assert.Equal(29, m.value());                         // 30 + 6 + 3 = 39, less 25% = 29.25
		m.mod(-3);
		Assert.Equal(0, m.value());

		// A healer's pick: the lowest share of hp (70 of 130 is below 66 of 120), whatever the max.
		List<TNpc> team = Battle.player().heroes;
		TNpc knight = team.First(h => h.sysname() == "npc_heavy_armor_knight"), swordsman = team.First(h => h.sysname() == "npc_heavy_armor_swordsman");
		knight.info.stats.stat[(int)Stat.hp].damage(knight.info.stats.stat[(int)Stat.hp].max() - 70);
		swordsman.info.stats.stat[(int)Stat.hp].damage(swordsman.info.stats.stat[(int)Stat.hp].max() - 66);
		Assert.Same(knight, new TNpcSelector(n).fill(team.ToArray()).low(S.hpPercent));
	}

	[Fact]
	public void cellIdsNeverMeetUnitIdsSoAnActionFindsItsTarget()
	{
		TField f = battle();
		List<int> units = Battle.players.SelectMany(p => p.heroes).Select(h => h.info.id).ToList();
		List<int> cells = f.cells.Cast<TCell>().Select(c => c.id).ToList();
		Assert.Equal(77, cells.Distinct().Count());
		Assert.DoesNotContain(0, cells);
		Assert.Empty(cells.Intersect(units));
		Assert.All(f.cells.Cast<TCell>(), c => Assert.Same(c, TCell.find(c.id)));

		TNpc n = me(), t = enemy();
		TCell to = f.cell(5, 3);
		TFieldAction a = new TFieldAction(new TFieldAction("move", n, to, to).toString());
		Assert.Equal(("move", n.info.id, to.id, to.id), (a.Spell, a.Caster, a.Target, a.Position));
		Assert.Null(a.target());
		Assert.Same(to, TCell.find(a.Target));
		a = new TFieldAction(new TFieldAction("attack", n, t, null).toString());
		Assert.Same(t, a.target());
		Assert.Equal(0, a.Position);
		Assert.Same(n, new TFieldAction("wait|" + n.info.id + "|0|0").target());
	}

	[Fact]
	public void aSavedBattleParsesBackToTheSameTextAndOrders()
	{
		TField f = battle();
		string saved = Game.mode.toJSON().ToString();
		// Read back, the fight is no longer the live one and leaves out its (still empty) action log.
		Assert.Equal(saved.Replace("\"saveGame\":\"\",", ""), TGameMode.fromJSON(new JSONObject(saved)).toJSON().ToString());

		JSONObject right = new JSONObject(saved)["fight"]["players"].list[1];
		TBattleOrder order = TBattleOrder.fromJSON(right);
		Assert.False(order.isLeft);
		Assert.Equal(right.ToString(), order.toJSON().ToString());
		// The right side is saved as seen from its own edge and stands mirrored on the field.
		foreach (JSONObject u in right["units"].list) {
			TNpc n = f.cell(10 - (int)u["x"].n, (int)u["y"].n).npc();
			Assert.Equal(u["Npc"].str, n.sysname());
		}
	}
}
