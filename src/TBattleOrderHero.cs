/*
 * Describes one unit of a line-up by its NPC prefab name and an optional grid position, and
 * converts it to and from JSON. A null position means none was chosen; the line-up assigns one
 * when the unit is added. npc, prefab and cell resolve the entry to the prefab, its TNpc component
 * and the live battle map cell.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TBattleOrderHero
{
	public TPoint				position;
	public string				Npc;//prefab name

	public TBattleOrderHero(string Npc, TPoint position) {
		this.Npc = Npc;
		// The point is copied so a clone never shares it; mirroring a clone's x then leaves the
		// original untouched.
		if(position != null)
			this.position = new TPoint(position.x, position.y);
		else
			this.position = null;
	}

	public TBattleOrderHero(JSONObject j) {
		this.Npc = j["Npc"].str;
		// Only x is checked, so y must be present whenever x is.
		if (j.HasField ("x"))
			this.position = new TPoint ((int)j ["x"].n, (int)j ["y"].n);
		else
			this.position = null;
	}

	public TBattleOrderHero(TNpc npc) {
		this.Npc = npc.sysname ();
		this.position = null;
	}

	public virtual TCell cell() {
		// Throws when position is null.
		return BattleMap.field.cells [position.x, position.y];
	}

	public virtual JSONObject toJSON()
	{				     
		JSONObject ret = new JSONObject (JSONObject.Type.OBJECT);
		if (position != null) {
			ret.AddField ("x", position.x);
			ret.AddField ("y", position.y);
		}
		ret.AddField ("Npc", this.Npc);
		return ret;
	}


	public virtual TNpc npc() { 
		return (TNpc)TNpc.prefab(Npc).GetComponent(typeof(TNpc));
	}

	public virtual GameObject prefab() {
		return TNpc.prefab (Npc);
	}

	public virtual TBattleOrderHero clone() {
		return new TBattleOrderHero (Npc, position);
	}
}
