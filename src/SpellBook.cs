/*
 * Builds spells and auras from type names by reflection, then checks and casts them. A name is
 * resolved with Type.GetType and instantiated, the spell is prepared, and then setup binds it to a
 * caster and target. Check and Cast each build a fresh bound instance. Cast calls the spell's own
 * Cast only when sys_check passes, and returns the instance either way.
 */
using System;

public static class SpellBook
{
	public static TSpell GetSpell(string s)
	{
		Type type = Type.GetType(s);
		TSpell tSpell = (TSpell)Activator.CreateInstance(type);
		tSpell.prepare();
		return tSpell;
	}

	public static TSpell GetSpell(string spell, TNpc caster, object target)
	{
		TSpell instance = GetSpell(spell);
		TSpell result;
		if (instance == null)
		{
			result = null;
		}
		else
		{
			instance.setup(caster, target);
			result = instance;
		}
		return result;
	}

	public static TSpell GetSpell(string spell, TNpc caster)
	{
		// A null target becomes the caster inside setup, so this yields a self-targeted spell.
		return GetSpell(spell, caster, null);
	}

	public static bool Check(string spell, TNpc caster, object target, TCell fromCell)
	{
		TSpell instance = GetSpell(spell, caster, target);
		return (instance != null) ? instance.sys_check(fromCell) : false;
	}

	public static TSpell Cast(string spell, TNpc caster, object target, TCell moveTo = null)
	{
		TSpell instance = GetSpell(spell, caster, target);
		TSpell result;
		if (instance == null)
		{
			result = null;
		}
		else
		{
			if (instance.sys_check(moveTo))
			{
				instance.Cast(moveTo);
			}
			result = instance;
		}
		return result;
	}

	public static TSpell Cast(TSpell spell, TNpc caster, object target, TCell moveTo)
	{
		spell.setup(caster, target);
		if (spell.sys_check(moveTo))
		{
			spell.Cast(moveTo);
		}
		return spell;
	}

	public static TAura GetAura(string s)
	{
		Type type = Type.GetType(s);
		return (TAura)Activator.CreateInstance(type);
	}
}
