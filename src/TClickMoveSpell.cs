/*
 * Picks where the caster stands before a movable spell is cast. Cells from which the spell reaches
 * the target are marked autoattack, and clicking one performs the spell with that cell as the
 * position.
 */
using System.Collections.Generic;

[System.Serializable]
public class TClickMoveSpell : TClickAction {
	public System.Object target;
	public TClickMoveSpell(TSpell s, TCell target, TSpellButton button):base(s, button){
		this.target = target;
		spell.setup(spell.caster, target);
		var cells = actor.selector().castableFrom(spell, target);
		var eff_auto = effects(CellEffects.autoattack);
		foreach (TCell c in cells.data)
			eff_auto.Add(c);
	}
	
	public TClickMoveSpell(TSpell s, TNpc target, TSpellButton button):base(s, button){
		this.target = target;
		spell.setup(actor, target);
		TCell[] cells = actor.selector().castableFrom(spell, target).data;
		var eff_auto = effects(CellEffects.autoattack);
		// The actor is moved onto each candidate cell in turn so getDisplayEffects works out the
		// effects as if cast from there. Each effect is re-tagged to that cell, and the original
		// position is restored after the loop.
		var ap_cell = actor.info.position;
		var spell_ef = new List<TDisplayEffect>();
		foreach (TCell c in cells){
			eff_auto.Add(c);
			actor.info.position = c;
			var tmp_spell_ef = getDisplayEffects();
			foreach(TDisplayEffect ef in tmp_spell_ef){
				ef.cell = c;
				spell_ef.Add(ef);
			}
		}
		actor.info.position = ap_cell;
		displayEffects = mergeDisplayEffects(spell_ef).ToArray();
	}
	
	public override void click(TCell cell){
			perform (spell.id(), actor, target, cell);
	}
}
