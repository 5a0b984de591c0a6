/*
 * Totals damage and healing dealt, read as "damage|heal".
 */
using System;
using UnityScript.Lang;

[System.SerializableAttribute]
public class TStatistic
{
	public int damage;
	public int heal;
	public virtual string Get()
	{
		return damage.ToString() + "|" + heal.ToString();
	}
	public virtual void countHeal(int i)
	{
		heal+=i;
	}
	public virtual void countDamage(int i)
	{
		damage+=i;
	}
	public virtual void count(TEffect e)
	{
		// Effects of heroic spells are not counted; only hp effects count, as damage or heal by
		// isDamage.
		if(e.spell.heroic)
			return;
		if(e.stat==Stat.hp)
			if(e.isDamage)
				damage+=e.value(); else
				heal+=e.value();
	}
}
