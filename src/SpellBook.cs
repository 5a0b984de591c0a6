using System;
using Boo.Lang.Runtime;

public static class SpellBook
{
	public static TSpell GetSpell(string s)
	{
		Type type = global::System.Type.GetType(s);
		object obj = Activator.CreateInstance(type);
		if (!(obj is TSpell))
		{
			obj = RuntimeServices.Coerce(obj, typeof(TSpell));
		}
		TSpell tSpell = (TSpell)obj;
		// prepare runs here and again in setup, so it must be safe to call twice.
		tSpell.prepare();
		return tSpell;
	}

	public static TSpell GetSpell(string spell, TNpc caster, object target)
	{
		TSpell spell2 = GetSpell(spell);
		TSpell result;
		if (RuntimeServices.EqualityOperator(spell2, null))
		{
			result = null;
		}
		else
		{
			spell2.setup(caster, target);
			result = spell2;
		}
		return result;
	}

	public static TSpell GetSpell(string spell, TNpc caster)
	{
		return GetSpell(spell, caster, null);
	}

	public static bool Check(string spell, TNpc caster, object target, TCell fromCell)
	{
		TSpell spell2 = GetSpell(spell, caster, target);
		return (!RuntimeServices.EqualityOperator(spell2, null)) ? spell2.sys_check(fromCell) : false;
	}

	public static TSpell Cast(string spell, TNpc caster, object target, TCell moveTo = null)
	{
		TSpell spell2 = GetSpell(spell, caster, target);
		TSpell result;
		if (RuntimeServices.EqualityOperator(spell2, null))
		{
			result = null;
		}
		else
		{
			// The spell is returned even when the check fails, so a non-null result does not mean
			// it was cast.
			if (spell2.sys_check(moveTo))
			{
				spell2.Cast(moveTo);
			}
			result = spell2;
		}
		return result;
	}

	public static TSpell Cast(TSpell spell, TNpc caster, object target, TCell moveTo)
	{
		// Reuses the given instance, so its fields, such as nextTurn set by the caller, carry into
		// the cast.
		spell.setup(caster, target);
		if (spell.sys_check(moveTo))
		{
			spell.Cast(moveTo);
		}
		return spell;
	}

	public static TAura GetAura(string s)
	{
		Type type = global::System.Type.GetType(s);
		object obj = Activator.CreateInstance(type);
		if (!(obj is TAura))
		{
			obj = RuntimeServices.Coerce(obj, typeof(TAura));
		}
		return (TAura)obj;
	}
}
