/*
 * Each turn it attacks the enemy with the lowest hp from where the NPC stands, never moving; if
 * there is no enemy it waits.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_range_lowhp:TAI
{
	
	public override void go()
	{
		var t = npc.selector().select(S.enemy).low(S.hp);
		if(t != null)
		{
			Battle.actions.perform(
				new TFieldAction(npc.info.spellbook.Get("attack"), npc, t, null)
			    );
		}else
			skipTurn();
	}
}
