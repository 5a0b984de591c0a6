/*
 * Takes a snapshot of one effect's value, target stat and damage flag at a cell for display; merge
 * folds a matching snapshot into this one.
 */
using System;
using UnityEngine;
[Serializable]
public class TDisplayEffect
{
	TEffect effect;

	public TCell cell;

	public int value;

	public bool isDamage;

	public TStat stat;

	public bool approx;

	public TDisplayEffect(TEffect effect)
	{
		this.effect = effect;
		cell = effect.target.info.position;
		setup(effect);
	}

	public TDisplayEffect(TEffect effect, TCell position)
	{
		this.effect = effect;
		cell = position;
		setup(effect);
	}

	public virtual  bool merge(TDisplayEffect e)
	{
		// Only a snapshot of the same kind, stat and cell, from a different effect with a
		// different value, is merged; the result is the integer mean. Example: 10 and 15 give 12.
		if (e.isDamage != isDamage || e.stat != stat || cell != e.cell || effect == e.effect || e.value == value)
		{
			return false;
		}
		approx = true;
		value = (value + e.value) / 2;
		return true;
	}

	void setup(TEffect e)
	{
		value = e.value();
		stat = e.target.info.stats.stat[(int)e.stat];
		isDamage = e.isDamage;
	}
}
