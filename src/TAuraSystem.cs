/*
 * Holds the auras on one npc and runs them through combat: it adds them by apply mode, removes
 * them with their buffs, ticks their durations, and asks each aura in priority order to react to
 * spells, effects and other auras. each() is the common walk: it visits auras grouped by
 * SpellPriority and stops when the callback returns false. The apply methods use that stop once
 * the incoming item is negated. Removal and aftercast first collect the reacting auras and only
 * then call consume, so the list is not changed during the walk. Adding or removing an aura queues
 * a display update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class TAuraSystem
{
	public TSpellBook spellbook;

	public List<TAura> auras;

	public TNpc owner;

	public TAuraSystem(TNpc n)
	{
		auras = new List<TAura>();
		owner = n;
		spellbook = new TSpellBook(this);
	}

	public virtual  void tick(TNpc n, bool beginTurn)
	{
		// A copy is walked because Remove changes the list inside the loop.
		foreach (var aura in auras.ToArray())
		{
			if (aura.length != -1)
			{
				// Only ticks for the aura's tickNpc count it down; a null tickNpc counts on every
				// call. An aura with length 1 runs its tick hook and is then removed on the first
				// matching tick.
				if (aura.tickNpc == n || aura.tickNpc == null)
				{
					aura.length -= 1;
					if (beginTurn)
					{
						aura.beginTick();
					}
					else
					{
						aura.endTick();
					}
					if (aura.length <= 0)
					{
						Remove(aura);
					}
				}
			}
		}
	}

	public virtual  void updateUI()
	{
		var action = new TA_Update_AuraDisplay();
		action.Set("npc", owner);
		Battle.playSystem.add(action);
	}

	public virtual  void Remove(TAura a)
	{
		// Unknown auras are ignored, so removing the same aura twice does nothing the second time.
		if (auras.IndexOf(a) < 0)
		{
			return;
		}
		auras.Remove(a);
		a.removeBuff();
		a.remove();
		var reacting = new List<TAura>();
		// The removed aura is already out of the list, so it is not asked about itself.
		each(other =>
		{
			if (other.removed(a))
			{
				reacting.Add(other);
			}
			return true;
		});
		foreach (var aura in reacting)
		{
			aura.consume(a.spell);
		}
		updateUI();
	}

	public virtual  void fAdd(TAura a)
	{
		auras.Add(a);
		a.apply();
		updateUI();
	}

	/// <summary>
	/// Visible buffs come first, then visible debuffs, each group in list order.
	/// </summary>
	public virtual  List<TAura> getAurasForDisplay()
	{
		var result = new List<TAura>();
		foreach (var aura in auras)
		{
			if (aura.visible && !aura.debuff)
			{
				result.Add(aura);
			}
		}
		foreach (var aura in auras)
		{
			if (aura.visible && aura.debuff)
			{
				result.Add(aura);
			}
		}
		return result;
	}

	public virtual  void Add(TAura a)
	{
		// A zero length drops the aura; an applyMode other than these three also adds nothing.
		if (a.length == 0)
		{
			return;
		}
		var mode = a.applyMode;
		if (mode == SpellApplyMode.replace)
		{
			add_replace(a);
		}
		else if (mode == SpellApplyMode.free)
		{
			add_free(a);
		}
		else if (mode == SpellApplyMode.stack)
		{
			add_stackOf(a);
		}
	}

	public virtual  bool available(TSpell s)
	{
		foreach (var aura in auras)
		{
			if (aura.isBlocking(s.school) || aura.isBlocking(s.type))
			{
				return false;
			}
		}
		return true;
	}

	public virtual  bool available(SpellType t)
	{
		foreach (var aura in auras)
		{
			if (aura.isBlocking(t))
			{
				return false;
			}
		}
		return true;
	}

	public virtual  bool available(SpellSchool s)
	{
		foreach (var aura in auras)
		{
			if (aura.isBlocking(s))
			{
				return false;
			}
		}
		return true;
	}

	public virtual  bool available(string s)
	{
		return available(SpellBook.GetSpell(s));
	}

	private void add_replace(TAura aura)
	{
		// Every matching copy is removed, with its buffs undone, before the new one goes on.
		foreach (var existing in stackOf(aura.id(), aura.spell.caster))
		{
			Remove(existing);
		}
		fAdd(aura);
		aura.applyBuff();
	}

	private void add_free(TAura a)
	{
		fAdd(a);
		a.applyBuff();
	}

	private void add_stackOf(TAura aura)
	{
		// Existing copies get the new aura's length. Example: with maxStack 3 and 3 copies, all
		// three are refreshed and the new one is dropped.
		var stack = stackOf(aura.id(), aura.spell.caster);
		foreach (var existing in stack)
		{
			existing.length = aura.length;
		}
		if (aura.maxStack > stack.Length)
		{
			fAdd(aura);
			aura.applyBuff();
		}
	}

	public virtual  bool have(TAura a, TNpc caster)
	{
		return have(a.id(), caster);
	}

	public virtual  bool have(string id, TNpc caster)
	{
		return stackOf(id, caster).Length > 0;
	}

	public virtual  TAura[] stackOf(string aura, TNpc caster)
	{
		var result = new List<TAura>();
		var template = SpellBook.GetAura(aura);
		foreach (var existing in auras)
		{
			if (existing.id() == aura)
			{
				// A null caster matches copies from all casters. The template is only read when
				// the caster is given and differs.
				if (caster == null || existing.spell.caster == caster || !template.stackPerCaster)
				{
					result.Add(existing);
				}
			}
		}
		return result.ToArray();
	}

	public virtual  TAura[] stackOf(string aura)
	{
		return stackOf(aura, null);
	}

	public virtual  void each(Func<TAura, bool> f)
	{
		// Groups run in ascending enum value, and within a group in list order.
		var priorities = (SpellPriority[])Enum.GetValues(typeof(SpellPriority));
		foreach (var priority in priorities)
		{
			// A copy is walked because callbacks may add or remove auras.
			foreach (var aura in auras.ToArray())
			{
				if (aura.priority == priority && !f(aura))
				{
					return;
				}
			}
		}
	}

	public virtual  TAura[] applySpell(TSpell s, bool isCaster)
	{
		var affected = new List<TAura>();
		each(aura =>
		{
			if (aura.affect(s, isCaster))
			{
				affected.Add(aura);
			}
			// Once an aura negates the spell, the walk stops and auras after it never see it.
			return !s.negated;
		});
		return affected.ToArray();
	}

	public virtual  TAura[] aftercast(TSpell s, bool isCaster)
	{
		var triggered = new List<TAura>();
		each(aura =>
		{
			if (aura.aftercast(s, isCaster))
			{
				triggered.Add(aura);
			}
			return true;
		});
		foreach (var aura in triggered)
		{
			aura.consume(s);
		}
		return null;
	}

	public virtual  TAura[] applyEffect(TEffect e, bool isCaster)
	{
		var affected = new List<TAura>();
		each(aura =>
		{
			if (aura.affect(e, isCaster))
			{
				affected.Add(aura);
			}
			return !e.negated;
		});
		return affected.ToArray();
	}

	public virtual  TAura[] aftercast(TEffect e, bool isCaster)
	{
		var triggered = new List<TAura>();
		each(aura =>
		{
			if (aura.aftercast(e, isCaster))
			{
				triggered.Add(aura);
			}
			return true;
		});
		foreach (var aura in triggered)
		{
			aura.consume(e.spell);
		}
		return null;
	}

	public virtual  TAura[] applyAura(TAura au, bool isCaster)
	{
		var affected = new List<TAura>();
		each(aura =>
		{
			if (aura.affect(au, isCaster))
			{
				affected.Add(aura);
			}
			return !au.negated;
		});
		return affected.ToArray();
	}

	public virtual  void aftercast(TAura au, bool isCaster)
	{
		var triggered = new List<TAura>();
		each(aura =>
		{
			if (aura.aftercast(au, isCaster))
			{
				triggered.Add(aura);
			}
			return true;
		});
		foreach (var aura in triggered)
		{
			aura.consume(au.spell);
		}
	}
}
