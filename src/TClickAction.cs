/*
 * Holds one pending spell click: a list of eligible cells for each highlight kind, the display
 * effects, and the spell, actor and button involved. The constructor gives every CellEffects value
 * an empty list and activates the button, and subclass constructors then fill those lists.
 * sys_click cancels when the cell is in none of the lists. Otherwise it deactivates the button and
 * tries the NPC handler before the cell handler. perform sends the optional control spell to
 * BattleMap and then the chosen spell.
 */
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class TClickAction {
	
	// ячейки с ключем перечисляющим подсветку
	private Dictionary<CellEffects, System.Object> cells = new Dictionary<CellEffects, System.Object>();
	public TDisplayEffect[] displayEffects = new TDisplayEffect[0];
	
	public TNpc actor;
	public TSpellButton button;
	public TSpell spell;
	
	/// <summary>
	/// When set, perform first casts this spell with its caster as both caster and target.
	/// setOnClick passes it on to the next click action.
	/// </summary>
	public TSpell control_spell;
	
	public TClickAction(TNpc npc, TSpell spell, TSpellButton button){
		this.actor = npc;
		this.spell = spell;
		this.button = button;
		prepare();
	}
	
	public TClickAction(TSpell spell, TSpellButton button){
		this.actor = spell.caster;
		this.spell = spell;
		this.button = button;
		prepare();
	}
	
	public virtual void perform(string spell, TNpc caster, System.Object target, TCell position){
		if (control_spell != null)
			BattleMap.perform(
				new TFieldAction(
					control_spell.id(), 
					control_spell.caster,
					control_spell.caster,
					null
				)
			);
		BattleMap.perform(
			new TFieldAction(spell, caster, target, position)
		);
	}
	
	public virtual void setOnClick(TClickAction a){
		BattleMap.onClick(a.setControlSpell(control_spell));
	}
	
	public virtual TClickAction setControlSpell(TSpell spell){
		control_spell = spell;
		return this;
	}
	
	/// <summary>
	/// Effects that land on the same cell are merged into one entry. For example, two effects on
	/// cell A and one on B give a two-item list.
	/// </summary>
	public virtual List<TDisplayEffect> getDisplayEffects(){
		Dictionary<TCell, TDisplayEffect> d = new Dictionary<TCell, TDisplayEffect>();
		var spell_ef = spell.getDisplayEffects();
		foreach (var e in spell_ef)
			if (d.ContainsKey(e.cell))
				d[e.cell].merge(e);
			else
				d[e.cell] = e;
		return d.Values.ToList();
	}
	
	public virtual List<TDisplayEffect> mergeDisplayEffects(List<TDisplayEffect> effects){
		Dictionary<TCell, TDisplayEffect> d = new Dictionary<TCell, TDisplayEffect>();
		foreach (var e in effects){
			if (d.ContainsKey(e.cell)){
				d[e.cell].merge(e);
				continue;
			}else{
				d[e.cell] = e;
				continue;
			}
		}
		return d.Values.ToList();
	}
	
	/// <summary>
	/// A cell is suitable if it appears in any highlight list.
	/// </summary>
	public virtual bool suitable(TCell c){
		foreach (KeyValuePair<CellEffects, object> pair in cells)
			if ((pair.Value as List<TCell>).IndexOf(c) >= 0) return true;
		return false;
	}
				
	public virtual bool suitable(TCell c, CellEffects ce){
		return (cells[ce] as List<TCell>).IndexOf(c) >= 0;
	}
	
	public virtual List<TCell> effects(CellEffects e){
		return cells[e] as List<TCell>;
	}
	
	public virtual void sys_click(TCell c){
		if (!suitable(c)){
			cancel();
			return;
		}
		if (button != null)
			button.setBtnActive(false);
		var handled = false;
		// If the NPC handler returns true, the cell handler is skipped. An empty cell goes
		// straight to the cell handler.
		if (c.npc() != null)
			handled = click(c.npc());
		if (handled == false)
			click(c);
	}
	
	public virtual bool click(TNpc npc){
		return false;
	}
	
	public virtual void click(TCell cell){}
	
	public virtual void cancel(){}
	
	/// <summary>
	/// Every enum value must get a list here. effects() and suitable(c, ce) index cells directly
	/// and would throw KeyNotFoundException for a missing key.
	/// </summary>
	private void prepare(){
		CellEffects[] v = (CellEffects[])System.Enum.GetValues(typeof(CellEffects));
		foreach (CellEffects e in v)
			cells[e] = new List<TCell>();
		if (button != null)
			button.setBtnActive(true);
	}
	
	
	
}
