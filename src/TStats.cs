/*
 * Keeps one npc's stats and aura system and routes spells, effects and auras through them. The
 * Cast methods let the caster's auras modify what goes out. The Recive methods let the target's
 * auras react first; unless the item is negated they then apply damage, healing or the aura, count
 * hp statistics, and run aftercast on the caster's auras before the target's. statUpdate is the
 * stat callback: it queues hp display actions and casts death when hp reaches 0.
 */
using System;
using System.Linq;
using UnityEngine;
[Serializable]
public class TStats
{
	private TNpc npc;

	public TAuraSystem auraSystem;

	public TStat[] stat;

	public TStats(int[] baseStats, TNpc npc)
	{
		// Each stat sits at its enum integer value, so baseStats needs an entry for every Stat
		// value.
		var stats = (Stat[])(System.Enum.GetValues(typeof(Stat)));
		stat = new TStat[stats.Length];
		this.npc = npc;
		foreach (var s in stats)
		{
			stat[(int)s] = new TStat(s, baseStats[(int)s], statUpdate);
		}
		auraSystem = new TAuraSystem(npc);
	}

	public virtual  void refill()
	{
		foreach (var s in stat)
		{
			if (s.autoRefill)
			{
				s.refil();
			}
		}
	}

	public virtual  TAura[] Cast(TSpell s)
	{
		return auraSystem.applySpell(s, true);
	}

	public virtual  TAura[] Cast(TEffect e)
	{
		return auraSystem.applyEffect(e, true);
	}

	public virtual  TAura[] Recive(TEffect e)
	{
		// The target's auras see the effect first; if it is negated, no stat changes and no
		// aftercast runs.
		var affected = auraSystem.applyEffect(e, false);
		if (e.negated)
		{
			return affected;
		}
		int amount;
		if (e.isDamage)
		{
			// Statistics count the amount the stat returns here, not e.value().
			amount = stat[(int)e.stat].damage(e.value());
		}
		else
		{
			amount = stat[(int)e.stat].heal(e.value());
		}
		// Heroic spells change stats but are left out of the caster's statistics; only hp is
		// counted, as TStatistic.count has it (a counterattack's spent point is no damage done).
		if (!e.spell.heroic && e.stat == Stat.hp)
		{
			if (e.isDamage)
			{
				e.spell.caster.info.statistic.countDamage(amount);
			}
			else
			{
				e.spell.caster.info.statistic.countHeal(amount);
			}
		}
		// The caster's aftercast runs before the target's.
		e.spell.caster.info.stats.auraSystem.aftercast(e, true);
		auraSystem.aftercast(e, false);
		return affected;
	}

	public virtual  TAura[] Cast(TAura a)
	{
		return auraSystem.applyAura(a, true);
	}

	public virtual  TAura[] Recive(TAura a)
	{
		var affected = auraSystem.applyAura(a, false);
		if (a.negated)
		{
			return affected;
		}
		// Add can still drop the aura, for a zero length or a full stack, but aftercast runs in
		// either case.
		auraSystem.Add(a);
		a.spell.caster.info.stats.auraSystem.aftercast(a, true);
		auraSystem.aftercast(a, false);
		return affected;
	}

	public virtual  void statUpdate(Stat stat, int value, bool isDamage)
	{
		if (stat == Stat.hp)
		{
			// The queued update carries hp as it stands after the change.
			Battle.playSystem.add(new TA_HpUpdate().Set("npc", npc).Set("value", this.stat[(int)Stat.hp].value()).Set("isDamage", isDamage));
			var text = new TA_CombatText();
			text.Set("npc", npc);
			text.Set("text", value.ToString());
			text.Set("color", ((!isDamage) ? Config.TextColor.heal.ToString() : Config.TextColor.damage.ToString()));
			Battle.playSystem.add(text);
		}
		// The dead flag keeps death from being cast twice.
		if (stat == Stat.hp && this.stat[(int)Stat.hp].value() == 0 && !npc.info.dead)
		{
			SpellBook.Cast(npc.info.spellbook.Get("death"), npc, null, null);
		}
	}
}
