/*
 * Base spell: configuration fields, target validation, the casting sequence and the application of
 * effects and auras. setup binds caster, target and power, then calls the prepare and setup hooks.
 * sys_check requires a living caster and aura availability, then tests range, reachability for
 * movable spells, and target faction or cell rules. Cast may first run the caster's move spell.
 * fCastNpc spends the cooldown, rechecks, collects counterattackers, queues animation and effect,
 * runs perform, lets the counterattacks run, then calls end. finish may advance the turn and then
 * notifies every aura system involved.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class TSpell
{
	public TNpc caster;

	public object target;

	public int power;

	public bool negated;

	public Anim castingAnimation = Anim.Spell;

	/// <summary>
	/// When false, finish does not advance the turn unless the caster has died.
	/// </summary>
	public bool nextTurn = true;

	public SpellType type = SpellType.meele;

	public SpellSchool school = SpellSchool.phys;

	public TNpc control_npc;

	public int Cooldown;

	/// <summary>
	/// When set, each target whose counterattack passes its check strikes the caster after perform.
	/// </summary>
	public bool counterattackable;

	/// <summary>
	/// Heroic spells take the fCastHero path, which skips movement, the recheck and counterattacks,
	/// and they never advance the turn in finish.
	/// </summary>
	public bool heroic;

	/// <summary>
	/// Movable spells add the caster's speed to range and may cast a move spell to the chosen cell
	/// first.
	/// </summary>
	public bool movable;

	public bool showEffect = true;

	/// <summary>
	/// A negative range disables the distance test in both target-specific sys_check overloads.
	/// </summary>
	public int range = 1;

	/// <summary>
	/// Above zero, targets() selects every NPC within this radius of the target instead of the
	/// target alone.
	/// </summary>
	public int radius;

	/// <summary>
	/// A negative value is a sentinel: setup copies targets_select into it after prepare.
	/// </summary>
	public SpellTargets targets_result = (SpellTargets)(-1);

	public SpellTargets targets_select = SpellTargets.enemy;

	public virtual string id()
	{
		return GetType().Name;
	}

	public virtual void perform()
	{
	}

	public virtual void prepare()
	{
	}

	public virtual void precast()
	{
	}

	public virtual TLocaleString fillTooltip(TLocaleString s)
	{
		return s.format("length", 1);
	}

	public virtual TLocaleString fillName(TLocaleString s)
	{
		return s;
	}

	/// <summary>
	/// Each effect placeholder is filled only when its key exists, because the base effects returns
	/// null. "e" takes effects(0), and "e1" and "e2" take effects(1) and effects(2).
	/// </summary>
	public virtual string tooltip()
	{
		TLocaleString t = Lang.spell(id()).Get("desc");
		t.format("range", range);
		t.format("radius", radius);
		if (t.haveKey("e"))
		{
			t.format("e", effects(0).value());
		}
		string result = t.value();
		
		for (int i = 1; i < 3; i++)
		{
			if (t.haveKey("e"+i))
			{
				t.format("e"+i, effects(i).value());
			}
		}
		return fillTooltip(t).value();
	}

	public virtual string name()
	{
		return fillName(Lang.spell(id()).Get("name")).value();
	}

	public virtual TEffect effects(int id)
	{
		return null;
	}

	public virtual int cooldown()
	{
		// Without a bound caster there is no cooldown table, so the result is 0.
		return (!(caster == null)) ? caster.info.cooldowns.cooldown(id()) : 0;
	}

	public virtual bool check(TCell c)
	{
		return true;
	}

	public virtual bool available()
	{
		return true;
	}

	public virtual TAura[] stackOf(string a)
	{
		return caster.info.stats.auraSystem.stackOf(a, caster);
	}

	public virtual bool sys_available()
	{
		// The aura system can veto the spell first; the subclass available hook runs only if it
		// allows the spell.
		bool result = caster.info.stats.auraSystem.available(this);
		if (result)
		{
			result = this.available();
		}
		return result;
	}

	/// <summary>
	/// Dispatch compares exact runtime types, so subclasses of TNpc or TCell fail. An NPC target
	/// that fails its check then meets the TCell test, which is false for it, so the result stays
	/// false.
	/// </summary>
	public virtual bool sys_check(TCell c)
	{
		bool result;
		if (caster == null || caster.info.dead || target == null)
		{
			result = false;
		}
		else if (!sys_available())
		{
			result = false;
		}
		else
		{
			result = (target.GetType() == typeof(TNpc));
			if (result)
			{
				result = (this.sys_check(caster, target as TNpc, c));
			}
			if (!result)
			{
				result = (target.GetType() == typeof(TCell));
				if (result)
				{
					result = (this.sys_check(caster, target as TCell, c));
				}
			}
		}
		return result;
	}

	public virtual bool sys_check(TNpc caster, TNpc target, TCell fromCell)
	{
		bool result;
		if (caster == null || target == null || target.info.dead)
		{
			result = false;
		}
		else
		{
			bool a = false;
			// A null fromCell means the caster casts from where it stands.
			if (fromCell == null)
			{
				fromCell = caster.info.position;
			}
			// Movable spells extend reach by the speed stat, e.g. range 1 with speed 3 reaches 4
			// cells.
			int reach = range + ((!movable) ? 0 : caster.info.stats.stat[(int)Stat.speed].value());
			if (range > -1 && fromCell.range(target.info.position) > reach)
			{
				result = false;
			}
			else if (movable && new TNpcSelector(caster).castableFrom(this, target).empty())
			{
				result = false;
			}
			else
			{
				// Any targets_select value other than these four leaves a false, so cell-targeting
				// spells reject NPC targets here.
				if (targets_select == SpellTargets.self)
				{
					a = (caster == target);
				}
				else if (targets_select == SpellTargets.friends)
				{
					a = target.info.owner.friend(caster.info.owner);
				}
				else if (targets_select == SpellTargets.otherFriends)
				{
					// Like friends, but excludes the caster itself.
					bool f = target.info.owner.friend(caster.info.owner);
					if (f)
					{
						f = (caster != target);
					}
					a = f;
				}
				else if (targets_select == SpellTargets.enemy)
				{
					a = !target.info.owner.friend(caster.info.owner);
				}
				result = (a && check(fromCell));
			}
		}
		return result;
	}

	public virtual bool sys_check(TNpc caster, TCell target, TCell fromCell)
	{
		bool result;
		if (caster == null || target == null)
		{
			result = false;
		}
		else
		{
			bool a = false;
			if (fromCell == null)
			{
				fromCell = caster.info.position;
			}
			int reach = range + ((!movable) ? 0 : caster.info.stats.stat[(int)Stat.speed].value());
			if (range > -1 && fromCell.range(target) > reach)
			{
				result = false;
			}
			else if (movable && new TNpcSelector(caster).castableFrom(this, target).empty())
			{
				result = false;
			}
			else
			{
				// Only the cell and emptyCell modes accept a cell target; the others leave a
				// false.
				if (targets_select == SpellTargets.cell)
				{
					a = true;
				}
				else if (targets_select == SpellTargets.emptyCell)
				{
					// For a movable spell, the cell the cast starts from counts as empty even
					// though the caster stands on it.
					bool f = movable;
					if (f)
					{
						f = target == fromCell;
					}
					if (!f)
					{
						f = (target.npc() == null);
					}
					a = f;
				}
				result = (a && check(fromCell));
			}
		}
		return result;
	}

	/// <summary>
	/// Tests another target without rebinding the spell; the bound target is restored before
	/// returning.
	/// </summary>
	public virtual bool checkFor(object target, TCell c)
	{
		object bound = this.target;
		this.target = target;
		bool result = sys_check(c);
		this.target = bound;
		return result;
	}

	public virtual TSpellIcon icon()
	{
		return TUIWindows.instance().res.spellIcon(id());
	}

	private void fCastNpc(TCell start_cell, TCell move_to)
	{
		// The cooldown and the consumed auras are spent before the recheck, so they stay spent
		// even when the cast stops there.
		caster.info.cooldowns.use(this);
		fconsume(caster.info.stats.Cast(this));
		// Rechecked from the caster's current cell because the move cast beforehand may have
		// changed position or state. A failed recheck ends here; Cast runs finish after it.
		if (negated || !sys_check(null))
		{
			return;
		}
		else
		{
			List<TNpc> counterattackers = new List<TNpc>();
			if (counterattackable)
			{
				// Counterattackers are chosen before perform. SpellBook.Cast checks each one
				// again, so a target that perform kills does not strike back.
				targets().each(n =>
				{
					TSpell counter = SpellBook.GetSpell(n.info.spellbook.Get("counterattack"), n, caster);
					if (counter.sys_check(null))
					{
						counterattackers.Add(n);
						n.info.faceTo(caster);
					}
				});
			}
			// Faces the target cell, or the target NPC's current position.
			caster.info.faceTo((target.GetType() != typeof(TNpc)) ? (target as TCell) : (target as TNpc).info.position);
			if (castingAnimation != Anim.None)
			{
				TA_Animation tA_Animation = new TA_Animation();
				tA_Animation.Set("npc", caster);
				tA_Animation.Set("animation", castingAnimation.ToString());
				Battle.playSystem.add(tA_Animation);
			}
			if (showEffect && icon() != null)
			{
				TA_Effect tA_Effect = new TA_Effect();
				tA_Effect.Set("target", target);
				tA_Effect.Set("icon", icon());
				Battle.playSystem.add(tA_Effect);
			}
			perform();
			foreach (TNpc tNpc in counterattackers)
			{
				SpellBook.Cast(tNpc.info.spellbook.Get("counterattack"), tNpc, caster, null);
			}
			end();
		}
	}

	public virtual void end()
	{
	}

	private void fCastHero()
	{
		// Hero casts mark the owner's hero as having cast and use the hero's cooldown table, not
		// the caster's.
		caster.info.owner.hero.casted = true;
		caster.info.owner.hero.cooldowns.use(this);
		perform();
		end();
	}

	public virtual void Cast(TCell cell)
	{
		precast();
		if (heroic)
		{
			fCastHero();
		}
		else
		{
			// The start cell is captured before the optional move changes the caster's position.
			TCell position = caster.info.position;
			if (movable && cell != null && cell != caster.info.position)
			{
				TSpell spell = SpellBook.GetSpell(caster.info.spellbook.Get("move"), caster, cell);
				// Keeps the move's own finish from advancing the turn, so the turn ends only after
				// this spell.
				spell.nextTurn = false;
				SpellBook.Cast(spell, caster, cell, null);
			}
			caster.info.spell_log.Add(this);
			fCastNpc(position, cell);
		}
		// Also reached after a failed recheck in fCastNpc, so finish runs once for every cast.
		finish();
	}

	public virtual void applyEffect(int id)
	{
		applyEffect(id, targets().data);
	}

	/// <summary>
	/// Each target gets a fresh effects(id) instance. Auras that trigger on the caster side are
	/// collected without duplicates, so an aura triggered by two targets is consumed once. Effects
	/// that no aura negated are then received by their targets, and the auras returned are consumed
	/// as well.
	/// </summary>
	public virtual void applyEffect(int id, TNpc[] targets)
	{
		List<TAura> list = new List<TAura>();
		List<TEffect> list2 = new List<TEffect>();
		foreach (TNpc tNpc in targets)
		{
			TEffect tEffect = effects(id);
			tEffect.setTarget(tNpc);
			TAura[] a = caster.info.stats.Cast(tEffect);
			foreach (TAura item in a)
			{
				if (list.IndexOf(item) < 0)
				{
					list.Add(item);
				}
			}
			list2.Add(tEffect);
		}
		fconsume(list.ToArray());
		foreach (TEffect tEffect in list2)
		{
			if (!tEffect.negated)
			{
				fconsume(tEffect.target.info.stats.Recive(tEffect));
			}
		}
	}

	public virtual TEffect dispalyEffect()
	{
		return effects(0);
	}

	/// <summary>
	/// Runs each display effect through the caster's aura system and then the target's. Only
	/// effects negated by neither become display entries, and no effect yields an empty array.
	/// </summary>
	public virtual TDisplayEffect[] getDisplayEffects()
	{
		TDisplayEffect[] result;
		if (dispalyEffect() == null)
        {
            result = new TDisplayEffect[0];
        }
        else
        {
            List<TEffect> list = new List<TEffect>();
            List<TEffect> list2 = new List<TEffect>();
            foreach (TNpc tNpc in this.targets().data)
            {
                TEffect tEffect = this.dispalyEffect();
                tEffect.setTarget(tNpc);
                caster.info.stats.auraSystem.applyEffect(tEffect, true);
                if (!tEffect.negated)
                {
                    list.Add(tEffect);
                }
            }
            foreach (TEffect tEffect in list)
            {
                tEffect.target.info.stats.auraSystem.applyEffect(tEffect, false);
                if (tEffect.negated)
                {
                    list2.Add(tEffect);
                }
            }
            foreach (TEffect tEffect in list2)
            {
            	list.Remove(tEffect);
            }
            result = new TDisplayEffect[list.Count];
            for (int j = 0; j < list.Count; j++)
            {
                result[j] = new TDisplayEffect(list[j]);
            }
        }
        return result;
	}

	/// <summary>
	/// With a null target the caster alone is selected. A cell target selects its occupant, or an
	/// empty selection for an empty cell. Other target types give null.
	/// </summary>
	public virtual TNpcSelector targets()
	{
		TNpcSelector result;
		if (RuntimeServices.EqualityOperator(target, null))
		{
			result = new TNpcSelector(caster).fill(new TNpc[]
			{
				caster
			});
		}
		else
		{
			if (radius > 0)
			{
				if (target.GetType() == typeof(TNpc))
				{
					result = (target as TNpc).selector().select(S.range, radius).select(targets_result);
					return result;
				}
				if (target.GetType() == typeof(TCell))
				{
					result = (target as TCell).selector().select(S.range, radius).toNpcs(caster).select(targets_result);
					return result;
				}
			}
			if (target.GetType() == typeof(TNpc))
			{
				result = new TNpcSelector(caster).fill(new TNpc[]
				{
					target as TNpc
				});
			}
			else if (target.GetType() == typeof(TCell))
			{
				TNpc n = (target as TCell).npc();
				result = ((!(n == null)) ? new TNpcSelector(caster).fill(new TNpc[]
				{
					n
				}) : new TNpcSelector(caster));
			}
			else
			{
				result = null;
			}
		}
		return result;
	}

	public virtual TAura[] applyAura(string id)
	{
		return applyAura(id, targets().data, null);
	}

	public virtual TAura[] applyAura(string id, TNpc[] targets)
	{
		return applyAura(id, targets, null);
	}

	/// <summary>
	/// Each target gets a new aura from SpellBook.GetAura, set up with this spell and aura_data.
	/// Caster-side auras are consumed once after all targets. The list is then reused to collect
	/// the auras that were not negated and were received, and only those are returned.
	/// </summary>
	public virtual TAura[] applyAura(string id, TNpc[] targets, Dictionary<string, object> aura_data)
	{
		List<TAura> list = new List<TAura>();
		List<TAura> list2 = new List<TAura>();
		foreach (TNpc tNpc in targets)
		{
			TAura aura = SpellBook.GetAura(id);
			aura.setup(this, tNpc, aura_data);
			TAura[] a = caster.info.stats.Cast(aura);
			foreach (TAura item in a)
			{
				if (list.IndexOf(item) < 0)
				{
					list.Add(item);
				}
			}
			list2.Add(aura);
		}
		fconsume(list.ToArray());
		list.Clear();
		foreach (TAura tAura in list2)
		{
			if (!tAura.negated)
			{
				fconsume(tAura.target.info.stats.Recive(tAura));
				list.Add(tAura);
			}
		}
		return list.ToArray();
	}

	private void finish()
	{
		// The turn advances only for the side's current NPC, and only when nextTurn is set or the
		// caster died during the cast.
		if (!heroic && (nextTurn || caster.info.dead) && caster == Battle.player().current())
		{
			Battle.turn.nextTurn();
		}
		caster.info.stats.auraSystem.aftercast(this, true);
		foreach (TNpc tNpc in targets().data)
		{
			tNpc.info.stats.auraSystem.aftercast(this, false);
		}
	}

	private void fconsume(TAura[] auras)
	{
		foreach (TAura tAura in auras)
		{
			tAura.consume(this);
		}
	}

	public virtual TSpell setup(TNpc caster, object target, int power)
	{
		this.caster = caster;
		// A null target falls back to the caster, so targets() then selects the caster.
		this.target = ((!RuntimeServices.EqualityOperator(target, null)) ? target : caster);
		this.power = power;
		// prepare runs before the sentinel test, so it can set targets_select and have
		// targets_result follow it.
		prepare();
		if (targets_result < (SpellTargets)0)
		{
			targets_result = targets_select;
		}
		// The subclass setup hook runs last, after caster, target, power and targets_result are
		// set.
		setup();
		return this;
	}

	public virtual void setup(TNpcDefalts n)
	{
		power = n.basePower;
	}

	public virtual void setup()
	{
	}

	public virtual TSpell setup(TNpc caster, object target)
	{
		// Power defaults to the caster's power stat.
		setup(caster, target, caster.info.stats.stat[(int)Stat.power].value());
		return this;
	}
}
