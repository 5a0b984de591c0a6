/*
 * Click handling for aiming a spell. Spells that target friends, other friends or enemies mark the
 * cell of each hero that passes checkFor as castableFriend or castableEnemy; all other spells mark
 * every passing field cell as castable. A click sets up the spell. Movable spells are then passed
 * to BattleMap.selectFor to choose a standing cell, and others perform at once.
 */
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class TClickSpell : TClickAction {
	
	public TClickSpell(TSpell spell, TSpellButton button):base(spell, button){
		if (spell.targets_select == SpellTargets.friends ||
			spell.targets_select == SpellTargets.otherFriends ||
			spell.targets_select == SpellTargets.enemy){
			fillTargets();
		}else{
			fillCells();
		}
	}
	
	public override bool click(TNpc npc){
		if (spell.targets_select == SpellTargets.friends ||
			spell.targets_select == SpellTargets.otherFriends ||
			spell.targets_select == SpellTargets.enemy){
			
			spell.setup(actor, npc);
			// When the caster targets itself, no standing cell is chosen and the spell performs
			// immediately.
			if (spell.movable && npc != spell.caster)
				BattleMap.selectFor(spell, npc, button);
			else
				perform(spell.id(), actor, spell.target, null);
			// Returning true stops sys_click from also calling click(TCell).
			return true;
		}
		return false;
	}
	
	public override void click(TCell cell){
		if (spell.targets_select == SpellTargets.cell ||
			spell.targets_select == SpellTargets.emptyCell
		){
			spell.setup(spell.caster, cell);
			if (spell.movable)
				BattleMap.selectFor(spell, cell, button);
			else
				perform(spell.id(), spell.caster, spell.target, null);
		}
	}
	
	public virtual void fillTargets(){
		List<TNpc> lst = new List<TNpc>();
		var spell_ef = new List<TDisplayEffect>();
		foreach (TPlayer pl in Battle.players)
			foreach (TNpc n in pl.heroes)
				if (spell.checkFor(n, null)){
					lst.Add(n);
					// setup runs for each candidate so that getDisplayEffects reflects that hero
					// as the target. The spell is left set up on the last candidate.
					spell.setup(spell.caster, n);
					spell_ef.AddRange(getDisplayEffects());
				}
		displayEffects = mergeDisplayEffects(spell_ef).ToArray();
		var c_e = effects(CellEffects.castableEnemy);
		var c_f = effects(CellEffects.castableFriend);
		// Each hero goes into the friend or enemy list depending on whether the actor's owner
		// counts the hero's owner as a friend.
		foreach (TNpc n in lst)
			if (actor.info.owner.friend(n.info.owner))
				c_f.Add(n.info.position);
			else
				c_e.Add(n.info.position);
	}
	
	public virtual void fillCells(){
		List<TCell> lst = new List<TCell>();
		for (int i = 0; i < BattleMap.field.width; i++)
			for (int j = 0; j < BattleMap.field.height; j++)
				if (spell.checkFor(BattleMap.field.cells[i,j], null))
					lst.Add(BattleMap.field.cells[i,j]);
		var castable = effects(CellEffects.castable);
		foreach (TCell c in lst)
			castable.Add(c);
	}
}
