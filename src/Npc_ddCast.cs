/*
 * Makes a shadow spell that deals 1.25 to hp. Its range is -1, and it has no custom targeting.
 */
using UnityEngine;

[System.Serializable]
public class Npc_ddCast : TSpell {

	public Npc_ddCast () : base (){
	
	}

	public override void prepare (){
		type = SpellType.spell;
		school = SpellSchool.shadow;

		castingAnimation = Anim.Spell;

		//Дистанция заклинания
		range = -1;
	}

	public override TEffect effects (int id){
		// Every id gives this effect, so perform's id 0 always resolves here.
		return new TEffect().setup(1.25f,true,Stat.hp,this);
	}

	public override void perform (){
		applyEffect(0);
	}
}
