/*
 * Makes an enemy spell that restores 1.5 to hp on a chosen friendly unit at range -1.
 */
using UnityEngine;

//Спелл хила

[System.Serializable]
public class Npc_heal : TSpell {

	public Npc_heal () : base (){
	
	}

	public override void prepare (){
		type = SpellType.spell;
		school = SpellSchool.shadow;
		
		castingAnimation = Anim.Spell;
		
		//Дистанция заклинания
		range = -1;
		
		//А кого можно лечить?
		targets_select = SpellTargets.friends;
	}
	
	public override TEffect effects (int id){
		// Every id returns this effect, and the false flag sets it apart from the damage effects
		// that pass true.
		return new TEffect().setup(1.5f,false,Stat.hp,this);
	}
		
	public override void perform (){
		applyEffect(0);
	}
}
