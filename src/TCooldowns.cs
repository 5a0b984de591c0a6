/*
 * Tracks spell cooldowns in turns for one npc. use starts or lengthens a cooldown, tick counts
 * them all down and drops finished ones, and cooldown reads the turns left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class TSpellCD
{
	public int cooldown;

	public string spell;

	public TSpellCD(string spell, int cooldown)
	{
		this.spell = spell;
		this.cooldown = cooldown;
	}
}
[Serializable]
public class TCooldowns
{
	public List<TSpellCD> cooldowns;

	public TNpc owner;

	public TCooldowns(TNpc owner)
	{
		cooldowns = new List<TSpellCD>();
		this.owner = owner;
	}

	public virtual  void use(TSpell spell)
	{
		// A spell with no cooldown leaves the list unchanged.
		if (spell.Cooldown <= 0)
		{
			return;
		}
		var length = spell.Cooldown;
		TSpellCD replaced = null;
		foreach (var entry in cooldowns)
		{
			if (entry.spell == spell.id())
			{
				// Only a longer cooldown replaces the entry. Example: with 2 turns left, a new 3
				// replaces it, while a new 2 keeps the old entry.
				if (length > entry.cooldown)
				{
					replaced = entry;
					break;
				}
				else
				{
					return;
				}
			}
		}
		if (replaced != null)
		{
			cooldowns.Remove(replaced);
		}
		cooldowns.Add(new TSpellCD(spell.id(), length));
	}

	public virtual  void tick()
	{
		var expired = new List<TSpellCD>();
		foreach (var entry in cooldowns)
		{
			entry.cooldown -= 1;
			if (entry.cooldown <= 0)
			{
				expired.Add(entry);
			}
		}
		// Removal happens after the loop because a list cannot change during foreach.
		foreach (var entry in expired)
		{
			cooldowns.Remove(entry);
		}
	}

	public virtual  int cooldown(string id)
	{
		foreach (var entry in cooldowns)
		{
			if (entry.spell == id)
			{
				return entry.cooldown;
			}
		}
		// 0 means no cooldown is running.
		return 0;
	}
}
