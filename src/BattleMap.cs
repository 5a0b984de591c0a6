using System;
using UnityEngine;

/// <summary>
/// The field of the current battle and what a tap on it does: the current click action, its cell
/// highlights and effect preview, and the actions it performs.
/// </summary>
public static class BattleMap {
	[NonSerialized]
	public static TField field;
	[NonSerialized]
	public static TCellAuras auras;
	[NonSerialized]
	static TClickAction fcurrent;

	/// <summary>
	/// Builds the field for the map and drops what the previous battle left.
	/// </summary>
	public static void create(TBattleMap map) {
		fcurrent = null;
		field.create(map);
	}

	public static void onClick(TClickAction a) {
		fcurrent = a;
		Battle.updateField();
	}

	/// <summary>
	/// A tap on cell c. A tap outside every highlight of a chosen spell (or of a unit under control)
	/// cancels it.
	/// </summary>
	public static void click(TCell c) {
		TClickAction a = fcurrent;
		if (a == null)
			return;
		if (a.suitable(c)) {
			a.sys_click(c);
			return;
		}
		a.cancel();
		if (fcurrent == a && (a.GetType() != typeof(TClickDefault) || a.control_spell != null))
			clearSelect();
	}

	/// <summary>
	/// Performs the action. If the unit that had the turn is still on turn afterwards (a spell that
	/// does not end the turn), its default selection and the spell bar are built anew.
	/// </summary>
	public static void perform(TFieldAction a) {
		TNpc before = Battle.player().current();
		Battle.actions.perform(a);
		if (!Battle.started || Battle.ended())
			return;
		TNpc n = Battle.player().current();
		if (n == before && n.info.owner.AI == AITypes.Player && !n.info.dead) {
			onClick(new TClickDefault(n, null));
			Battle.playSystem.add(
				new TA_UpdateUI().Set("npc", n)
				.Set("player", Battle.viewPlayer())
			);
		}
	}

	/// <summary>
	/// Starts targeting with a spell from the bar. A spell that hands control to another unit
	/// gives that unit's default selection; a self-targeted spell is cast at once.
	/// </summary>
	public static void selectFor(TSpell s, TSpellButton b) {
		if (fcurrent != null && fcurrent.button != null && fcurrent.button != b)
			fcurrent.button.setBtnActive(false);
		if (s.control_npc != null)
			onClick(new TClickDefault(s.control_npc, b).setControlSpell(s));
		else if (s.targets_select == SpellTargets.self)
			perform(new TFieldAction(s.id(), s.caster, s.caster, null));
		else
			onClick(new TClickSpell(s, b));
	}

	/// <summary>
	/// Second step of a movable spell: choose the cell to cast from. A control spell carries over.
	/// </summary>
	public static void selectFor(TSpell s, TNpc t, TSpellButton b) {
		fselectCell(new TClickMoveSpell(s, t, b));
	}

	public static void selectFor(TSpell s, TCell t, TSpellButton b) {
		fselectCell(new TClickMoveSpell(s, t, b));
	}

	static void fselectCell(TClickAction a) {
		if (fcurrent != null)
			fcurrent.setOnClick(a);
		else
			onClick(a);
	}

	/// <summary>
	/// Cancels targeting: the button goes off and the unit on turn gets its default selection.
	/// </summary>
	public static void clearSelect() {
		if (fcurrent != null && fcurrent.button != null)
			fcurrent.button.setBtnActive(false);
		TNpc n = Battle.started ? Battle.player().current() : null;
		if (n != null && !n.info.dead && n.info.owner.AI == AITypes.Player)
			onClick(new TClickDefault(n, null));
		else
			onClick(null);
	}

	public static void clearFieldEffects() {
		if (field != null)
			field.clearHighlights();
		if (Battle.UI != null)
			Battle.UI.effectsPreview.hide();
	}

	/// <summary>
	/// Highlights the cells of the current click action, kind by kind in CellEffects order (a later
	/// kind wins on a shared cell), after marking the acting unit's cell as nextTurn, and shows the
	/// action's effect preview.
	/// </summary>
	public static void updateFieldEffects(TPlayer p) {
		TClickAction a = fcurrent;
		if (a == null || field == null)
			return;
		if (a.actor != null && !a.actor.info.dead && a.actor.info.position != null)
			a.actor.info.position.highlight(Config.cellEffect(CellEffects.nextTurn));
		foreach (CellEffects kind in (CellEffects[])Enum.GetValues(typeof(CellEffects))) {
			TCellEffect e = Config.cellEffect(kind);
			if (e == null)
				continue;
			foreach (TCell c in a.effects(kind))
				c.highlight(e);
		}
		if (Battle.UI != null)
			Battle.UI.effectsPreview.show(a.displayEffects);
	}
}
