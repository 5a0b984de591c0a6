/*
 * The base NPC AI. setup binds the NPC, and sys_go runs one turn. By default it attacks the first
 * target it can hit, moves toward the first target if it cannot, and waits otherwise. Subclasses
 * change the target list or replace go, and find maps each AI mode to one of them.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class TAI
{
	public TNpc npc;
	public Hashtable data;
	
	public TAI()
	{
		data = new Hashtable();
	}
	
	public virtual void sys_go()
	{
		// The global turn counter is noted before acting. If the same NPC is still current in the
		// same global turn after go, skipTurn is called so the NPC does not keep the turn.
		int gl = Battle.turn.global();
		if(npc.info.canTurn())
			go();
		//double turn fix
		if(Battle.turn.player().current()==npc && Battle.turn.global()==gl)
			skipTurn();
	}
	
	public static TAI find(AImodes id)
	{
		switch(id)
		{
			case AImodes.meele_close: 
				// meele_close maps to a class with no overrides, so it gets the base behavior; an
				// unlisted mode returns null.
				return new AI_meele_range();
			
			case AImodes.range_lowHP:
				return new AI_range_lowhp();

			case AImodes.meele_lowArmor:
				return new AI_meele_armor();

			case AImodes.selfcast_spell1:
				return new AI_spell1();

			default:
				return null;
		}
	}
	
	public virtual void  skipTurn()
	{
		Debug.LogWarning("skipTurn!");
		Battle.actions.perform(new TFieldAction(npc.info.spellbook.Get("wait"), npc, npc, null));
	}
	
	public virtual TNpcSelector targets(){
		return npc.selector().select(S.enemy).sort(S.range);
	}
	
	public virtual void go()
	{
		var targets = this.targets();
		if(targets.empty())
		{
			skipTurn();
			return;
		}
		TCell pos;
		TCellSelector cs;		
	
		//attacking if it possible
		foreach(var t in targets.data)
		{
			var attack = npc.info.spellbook.Get("attack");
			// castableFrom gives the cells from which the attack reaches t, and a random one of
			// them is used as the cast position.
			cs = npc.selector().castableFrom(SpellBook.GetSpell(attack, npc, t), t);
			if(!cs.empty()){
				Battle.actions.perform(new TFieldAction(attack, npc, t, cs.random()));
				return;
			}
		}
		
		//moving closer to target
		foreach(var t in targets.data)
		{
			cs=t.info.position.selector();
			// From the NPC's movable cells, seen through the target's position selector, it takes
			// the one lowest in S.range. If that is the current cell, the next target is tried.
			pos = cs.fill(npc.selector().movable()).low(S.range);
			if(pos!=npc.info.position)
			{
				Battle.actions.perform(new TFieldAction(npc.info.spellbook.Get("move"), npc, pos, null));
				return;
			}
		}
		
		skipTurn();
	}	
	
	public virtual void  prepare()
	{
		data[("last target")] = null;
	}
	
	public virtual void  setup(TNpc npc)
	{
		this.npc = npc;
		// prepare runs after npc is set, so overrides may use it.
		prepare();
	}
}
