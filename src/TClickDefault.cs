using System.Collections.Generic;

/// <summary>
/// The default selection of a human unit on turn: the cells it can walk to (movable) and the
/// enemies its attack can reach (autoattack, none while the attack is on cooldown), with the
/// attack's effect preview on them. A tap on a move cell walks there; a tap on such an enemy
/// attacks it, at once when it is in reach from where the unit stands, otherwise by asking for
/// the cell to attack from.
/// </summary>
[System.Serializable]
public class TClickDefault : TClickAction {

	public TClickDefault(TNpc npc, TSpellButton button) : base(npc, SpellBook.GetSpell(npc.info.spellbook.Get("attack"), npc), button) {
		var move = effects(CellEffects.movable);
		foreach (TCell c in npc.selector().movable().data)
			if (c != npc.info.position)
				move.Add(c);

		var attack = effects(CellEffects.autoattack);
		var spell_ef = new List<TDisplayEffect>();
		foreach (TPlayer p in Battle.players)
			foreach (TNpc n in p.heroes)
				if (!n.info.dead && !n.info.owner.friend(npc.info.owner) && spell.cooldown() <= 0 && spell.checkFor(n, null)) {
					attack.Add(n.info.position);
					spell.setup(npc, n);
					spell_ef.AddRange(getDisplayEffects());
				}
		spell.setup(npc, null);
		displayEffects = mergeDisplayEffects(spell_ef).ToArray();
	}

	public override bool click(TNpc npc) {
		if (!suitable(npc.info.position, CellEffects.autoattack))
			return false;
		spell.setup(actor, npc);
		if (spell.movable && spell.range >= 0 && actor.info.position.range(npc.info.position) > spell.range)
			BattleMap.selectFor(spell, npc, button);
		else
			perform(spell.id(), actor, npc, null);
		return true;
	}

	public override void click(TCell cell) {
		if (suitable(cell, CellEffects.movable))
			perform(actor.info.spellbook.Get("move"), actor, cell, null);
	}
}
