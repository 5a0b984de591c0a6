/*
 * One damage or healing amount that a spell applies to a target's stat, worked out by value() from
 * power, a coefficient and modifiers. A setup overload must run first to set the coefficient,
 * power, stat, spell and school. mod and modDirect add up proportional and flat changes, and the
 * virtual hooks let a subclass add its own terms or reshape the result.
 */
using System;
using UnityEngine;
[Serializable]
public class TEffect
{
	public bool isDamage;

	public TSpell spell;

	public Stat stat;

	double fcoif;

	double fmod;

	int fmodDir;

	int fpower;

	public bool negated;

	public TNpc target;

	public SpellSchool school;

	public TEffect()
	{
		isDamage = true;
	}

	public virtual  bool isSystem()
	{
		return TSpellHelper.isSystem(school);
	}

	public virtual  int value()
	{
		// Example: power 20 and coefficient 1.5 give base 30; fmod 0.2 and fmodDir 5 add 30*0.2+5
		// = 11, so the total is 41 before the custom terms.
		float result = baseValue() + calcCoif(baseValue()) + customCoif() * baseValue();
		result += calcCustom(baseValue());
		if (isDamage && target != null)
		{
			var resist = (int)TSpellHelper.resist(school);
			if (resist >= 0)
			{
				// Defence takes resist percent of the running total. Example: 41 with resist 25
				// loses 10.25, which leaves 30.75, rounded to 31.
				result -= calcDefence(result, target.info.stats.stat[resist].value());
			}
		}
		result = Mathf.RoundToInt(calcResult(result));
		// Negative results become 0.
		return (int)(result <= 0 ? 0 : result);
	}

	public virtual  void setPower(int p)
	{
		fpower = p;
	}

	public virtual  TEffect setSchool(SpellSchool school)
	{
		this.school = school;
		return this;
	}

	public virtual  float baseValue()
	{
		return (float)(power() * fcoif);
	}

	public virtual  float calcCoif(float f)
	{
		return (float)(f * fmod + fmodDir);
	}

	public virtual  float customCoif()
	{
		return 0;
	}

	public virtual  float calcDefence(float f, int resist)
	{
		return f * (resist / 100f);
	}

	public virtual  float calcCustom(float f)
	{
		return 0;
	}

	public virtual  float calcResult(float f)
	{
		return f;
	}

	protected virtual  int power()
	{
		// A power of -1, set by the first setup overload, falls back to the spell's power when
		// value() runs.
		return fpower >= 0 ? fpower : spell.power;
	}

	public virtual  void mod(double value)
	{
		fmod += value;
	}

	public virtual  void prepare()
	{
	}

	public virtual  void modDirect(int value)
	{
		fmodDir += value;
	}

	public virtual  void setTarget(TNpc target)
	{
		this.target = target;
		// prepare runs once the target is known.
		prepare();
	}

	public virtual  TEffect setup(double coif, bool isDamage, Stat stat, TSpell spell)
	{
		this.isDamage = isDamage;
		this.spell = spell;
		this.stat = stat;
		fcoif = coif;
		fpower = -1;
		this.school = spell.school;
		return this;
	}

	public virtual  TEffect setup(double coif, int power, bool isDamage, Stat stat, TSpell spell)
	{
		this.isDamage = isDamage;
		this.spell = spell;
		this.stat = stat;
		fcoif = coif;
		fpower = power;
		this.school = spell.school;
		return this;
	}
}
