/*
 * Makes the hunter's guard stance and holds the shared damage multipliers that the two guard
 * attack spells read.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Hiit_hunter_guard : TSpell {

    [System.NonSerialized]
	public static float dmg_strong = 1.6f;
	 [System.NonSerialized]public static float dmg_weak = 0.8f;

	public Hiit_hunter_guard (){
	
	}

	public override void prepare (){
		type = SpellType.action;
		school = SpellSchool.phys;
		
		movable = true;
		
		Cooldown = 3;
		range = 0;
		
		castingAnimation = Anim.None;
		
		targets_select = SpellTargets.emptyCell;
	}

	/// <summary>
	/// Id 0 is the weak hit, id 1 the strong one (the tooltip's "increase to %e1%"); any other id
	/// gives null.
	/// </summary>
	public override TEffect effects (int id){
		switch(id){
		case 0:
			return new TEffect().setup(dmg_weak,true,Stat.hp,this);
		case 1:
			return new TEffect().setup(dmg_strong,true,Stat.hp,this);
		}
		
		return null;
	}
	
	public override TNpcSelector targets (){
		return caster.selector().select(S.enemy);
	}
	
	public override void perform (){
		var aura_data = new Dictionary<string,object> ();
		
		// True only when no enemy stands within two cells of the caster when it is cast. The flag
		// is stored for the aura under the key "strong".
		aura_data ["strong"] = caster.selector().select(S.range, 2).select(S.enemy).empty();

		// The aura goes on every enemy that targets() returns, not on the caster, and each copy
		// carries the same data dictionary.
		applyAura ("AHiit_hunter_guard",targets().data,aura_data);
	}
}
