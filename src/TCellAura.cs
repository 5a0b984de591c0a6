/*
 * An area aura tied to a cell that keeps the list of npcs inside it. sys_add and sys_remove update
 * that list and then call the enter and leave hooks, which do nothing here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class TCellAura
{
	public List<TNpc> npcs;

	public TCell cell;

	public TSpell spell;

	public TNpc tickNpc;

	public int length;

	public int radius;

	public TCellAura()
	{
		npcs = new List<TNpc>();
		length = 1;
	}

	public virtual  void enter(TNpc n)
	{
	}

	public virtual  void leave(TNpc n)
	{
	}

	public virtual  void tick()
	{
	}

	public virtual  void prepare()
	{
	}

	public virtual  void sys_add(TNpc n)
	{
		npcs.Add(n);
		enter(n);
	}

	public virtual  void sys_remove(TNpc n)
	{
		npcs.Remove(n);
		leave(n);
	}

	public virtual  void setup(TSpell spell, TCell cell)
	{
		this.cell = cell;
		tickNpc = spell.caster;
		// prepare runs after cell and tickNpc are set, so an override can read them.
		prepare();
	}
}
