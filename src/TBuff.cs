/*
 * Pairs an amount, power, with the stat it changes and the aura that granted it.
 */
using System;
using UnityEngine;
[Serializable]
public class TBuff
{
	public int power;

	public TAura owner;

	public Stat stat;

	public TBuff(int power, Stat stat, TAura owner)
	{
		this.power = power;
		this.stat = stat;
		this.owner = owner;
	}
}
