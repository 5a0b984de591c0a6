/*
 * Casts only the first spell in the NPC's spellbook and picks its target by the spell's targeting
 * kind: itself, the friend lowest in hp percent, or the enemy lowest in hp. Any other kind, or a
 * search that finds nobody, ends in skipTurn.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_spell1:TAI
{
	
	public override void go()
	{
		var spell =  SpellBook.GetSpell(npc.info.spellbook.Get(0));
		TNpc t = null;
		// Self spells need no search, so they are cast at once.
		if(spell.targets_select == SpellTargets.self)
		{
			Battle.actions.perform(new TFieldAction(npc.info.spellbook.Get(0), npc, npc, null));
			return;
		}
		if(spell.targets_select == SpellTargets.friends)
		{
			t = npc.selector().select(S.friend).low(S.hpPercent);
			if(t != null)
			{
				Battle.actions.perform(new TFieldAction(npc.info.spellbook.Get(0), npc, t, null));
				return;
			}
		}
		if(spell.targets_select == SpellTargets.enemy)
		{
			t = npc.selector().select(S.enemy).low(S.hp);
			if(t != null)
			{
				Battle.actions.perform(new TFieldAction(npc.info.spellbook.Get(0), npc, t, null));
				return;
			}
		}
		skipTurn();		
	}
}
