/*
 * Battle state of one unit: stats, spellbook, cooldowns, owner, cell, facing and a log of cast
 * spells. Cell changes go through updateCellTo, which unblocks the old cell, blocks the new one
 * and tells BattleMap.auras. Facing and death are queued as actions on Battle.playSystem, so
 * visuals play in order. die also checks whether the battle has ended.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;

[System.SerializableAttribute]
public class TNpcInfo
{
	public TNpc npc;
	public bool dead;
	public int[] spells;
	[HideInInspector]
	public TCell position;
	[HideInInspector]
	public TStats stats;
	public int id;
	public TPlayer owner;
	public TSpellBook spellbook;
	public TCooldowns cooldowns;
	public int direction;
	public List<TSpell> spell_log;
	public TStatistic statistic;
	public bool haveTurn;
	public TNpcInfo(TNpc npc, TNpcDefalts stats)
	{
		spell_log = new List<TSpell>();
		statistic = new TStatistic();
		haveTurn = true;
		this.npc = npc;
		// The stats order is hp, speed, power, counterattack, armor, resistance, then a trailing
		// 0.
		this.stats = new TStats(new int[] {stats.baseHp,stats.baseSpeed,stats.basePower,stats.baseCounterattack,stats.baseArmor,stats.baseResistance,0}, npc);
		cooldowns = new TCooldowns(npc);
		// The spellbook is the aura system's own, so entries set here are what auraSystem sees.
		spellbook = this.stats.auraSystem.spellbook;
		spellbook.Set("attack",stats.attack);
		spellbook.Set("move",stats.move);
		spellbook.Set("death",stats.death);
		spellbook.Set("counterattack",stats.counterattack);
		spellbook.Set("wait",stats.wait);
		spellbook.Add(stats.spells);
	}
	public virtual LookSide[] lookSides()
	{
		return TNpcSelector.lookSides(direction);
	}
	public virtual TNpc lastTarget()
	{
		// Scans newest first; only targets whose exact runtime type is TNpc count.
		for(int i = spell_log.Count-1; i>=0; i--)
		{
			if(spell_log[i].target != null && spell_log[i].target.GetType() == typeof(TNpc))
			{
				return (TNpc)(spell_log[i].target);
			}
		}
		return null;
	}
	public virtual TSpell lastCast(string s)
	{
		for(int i = spell_log.Count-1; i>=0; i--)
		{
			if(spell_log[i].id()==(s))
			{
				return spell_log[i];
			}
		}
		return null;
	}
	public virtual void updateCellTo(TCell c)
	{
		// The unit turns toward the new cell only when it already had a cell, so a first placement
		// keeps its facing. A null c leaves it off the map.
		if(position != null)
			position.unblock();
		if(c!=null && position != null)
			faceTo(c);
		position=c;
		if(c!=null)
		{
			c.block();
			BattleMap.auras.moved(npc);
		}
	}
	public virtual void faceTo(int d)
	{
		direction=d;
		Battle.playSystem.add(new TA_Rotate().Set("npc",npc).Set("direction",d));
	}
	public virtual void faceTo(TCell c)
	{
		// Facing one's own cell changes nothing.
		if((c==position))
			return;
		faceTo(position.direction(c));
	}
	public virtual void faceTo(TNpc n)
	{
		faceTo(position.direction(n.info.position));
	}
	public virtual void teleport(TCell c)
	{
		updateCellTo(c);
	}
	public virtual bool canTurn()
	{
		return stats.auraSystem.available(spellbook.Get("wait"));
	}
	public virtual void die()
	{
		// Repeat calls are ignored, so the death action is queued once.
		if(dead)
			return;
		dead=true;
		Battle.playSystem.add(new TA_Death().Set("npc",npc));
		if(position!=null)
			position.unblock();
		if(Battle.ended())
			Battle.end(Battle.winner());
	}
	public virtual void move(TCell c)
	{
		// The move action is queued before the cell changes, so the logical position is updated at
		// once.
		Battle.playSystem.add(new TA_Move().Set("npc",npc).Set("target",c));
		updateCellTo(c);
	}
}
