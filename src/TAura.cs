/*
 * A status effect placed on one npc by a spell: it carries stat buffs, can block spell types and
 * schools, counts down a length in turns and may be used up by charges. The constructor sets
 * defaults and then calls the parameterless setup hook, so a subclass sets its own fields there.
 * The three-argument setup later binds spell, target and data and then calls prepare. The owning
 * aura system calls apply, remove, applyBuff, removeBuff, the tick hooks and the affect, aftercast
 * and removed hooks, which here do nothing or return false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class TAura
{
	[NonSerialized]
	private static SpellType[] all_types = (SpellType[])(System.Enum.GetValues(typeof(SpellType)));

	[NonSerialized]
	private static SpellSchool[] all_school = (SpellSchool[])(System.Enum.GetValues(typeof(SpellSchool)));

	public TNpc target;

	public TBuff[] buffs;

	public TSpell spell;

	public SpellPriority priority;

	public bool debuff;

	public TNpc tickNpc;

	public bool negated;

	public SpellType[] blockType;

	public SpellSchool[] blockSchool;

	public bool visible;

	public bool consumable;

	/// <summary>
	/// Charges left; consume takes one per call and cancels the aura at 0 or below.
	/// </summary>
	public int consumable_charge;

	/// <summary>
	/// Turns left: the aura system subtracts one on each matching tick and removes the aura at 0 or
	/// below, -1 never counts down, and Add ignores an aura whose length is 0.
	/// </summary>
	public int length;

	public Dictionary<string, string> spells_replace;

	public Dictionary<string, object> data;

	public SpellApplyMode applyMode;

	/// <summary>
	/// A new copy is only added while fewer than this many copies are already in the stack.
	/// </summary>
	public int maxStack;

	/// <summary>
	/// stackOf reads this from the SpellBook template; when false, copies from every caster form
	/// one stack.
	/// </summary>
	public bool stackPerCaster;

	public bool useSpellIcon;

	public TAura()
	{
		buffs = new TBuff[0];
		priority = SpellPriority.standart;
		blockType = new SpellType[0];
		blockSchool = new SpellSchool[0];
		visible = true;
		consumable_charge = 1;
		length = 1;
		spells_replace = new Dictionary<string, string>();
		applyMode = SpellApplyMode.replace;
		maxStack = 1;
		stackPerCaster = true;
		useSpellIcon = true;
		// The hook runs after the defaults, so an override can overwrite any of them.
		setup();
	}

	public virtual  string id()
	{
		// The concrete class name is the id used for stacking and for icon lookup.
		return GetType().Name;
	}

	public virtual  bool isBlocking(SpellType s)
	{
		foreach (var blocked in blockType)
		{
			if (s == blocked)
			{
				return true;
			}
		}
		return false;
	}

	public virtual  bool isBlocking(SpellSchool s)
	{
		foreach (var blocked in blockSchool)
		{
			if (s == blocked)
			{
				return true;
			}
		}
		return false;
	}

	public virtual  void blockAll()
	{
		// Every type except system and every school except sys_death are blocked, so those two
		// stay usable.
		var types = all_types.ToList<SpellType>();
		types.Remove(SpellType.system);
		blockType = types.ToArray();
		var schools = all_school.ToList<SpellSchool>();
		schools.Remove(SpellSchool.sys_death);
		blockSchool = schools.ToArray();
	}

	public virtual  void cancel()
	{
		// Going through the aura system also removes the buffs and runs remove(); it does nothing
		// if the aura is not on the target.
		target.info.stats.auraSystem.Remove(this);
	}

	public virtual  int stackOf()
	{
		// This counts copies from this aura's caster, or from any caster if the template's
		// stackPerCaster is false; once added, this aura is one of them.
		return target.info.stats.auraSystem.stackOf(id(), spell.caster).Length;
	}

	public virtual  TSpellIcon icon()
	{
		if (useSpellIcon)
		{
			return spell.icon();
		}
		else
		{
			return TUIWindows.instance().res.auraIcon(id());
		}
	}

	public virtual  void applyBuff()
	{
		foreach (var buff in buffs)
		{
			// Buffs are indexed by the Stat enum's integer value; removeBuff takes away the same
			// objects.
			target.info.stats.stat[(int)buff.stat].add(buff);
		}
	}

	public virtual  void removeBuff()
	{
		foreach (var buff in buffs)
		{
			target.info.stats.stat[(int)buff.stat].remove(buff);
		}
	}

	public virtual  bool affect(TEffect e, bool isCaster)
	{
		// Returning true makes the aura system list this aura as affected.
		return false;
	}

	public virtual  bool affect(TSpell s, bool isCaster)
	{
		return false;
	}

	public virtual  bool affect(TAura a, bool isCaster)
	{
		return false;
	}

	/// <summary>
	/// Returning true makes the aura system call consume on this aura.
	/// </summary>
	public virtual  bool aftercast(TEffect e, bool isCaster)
	{
		return false;
	}

	public virtual  bool aftercast(TSpell s, bool isCaster)
	{
		return false;
	}

	public virtual  bool aftercast(TAura a, bool isCaster)
	{
		return false;
	}

	/// <summary>
	/// This is asked of each remaining aura after another one is removed; true makes it consume a
	/// charge.
	/// </summary>
	public virtual  bool removed(TAura a)
	{
		return false;
	}

	public virtual  void consume(TSpell s)
	{
		if (consumable)
		{
			// Example: with 2 charges, the first call leaves 1 and the second leaves 0 and
			// cancels.
			consumable_charge -= 1;
			if (consumable_charge <= 0)
			{
				cancel();
			}
		}
	}

	public virtual  void setup(TSpell spell, TNpc target, Dictionary<string, object> data)
	{
		this.target = target;
		// Duration counts on the caster's turns, not the target's.
		tickNpc = spell.caster;
		this.spell = spell;
		this.data = data;
		prepare();
	}

	public virtual  void setup()
	{
	}

	public virtual  void prepare()
	{
	}

	public virtual  void apply()
	{
	}

	public virtual  void remove()
	{
	}

	public virtual  void beginTick()
	{
	}

	public virtual  void endTick()
	{
	}
}
