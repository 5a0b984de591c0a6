/*
 * Makes a fire spell that deals 0.425 to the hp of every enemy of the caster.
 */
using UnityEngine;

// damage to all enemies

[System.Serializable]
public class Npc_aoe : TSpell {

	public Npc_aoe () : base (){
	
	}

	public override void prepare (){
		type = SpellType.spell;
		school = SpellSchool.fire;

		castingAnimation = Anim.Spell;

		//Дистанция заклинания
		range = -1;

		// Selection is self, but targets() below chooses the enemies, so no manual choice is made.
		targets_select = SpellTargets.self;
	}

	public override TNpcSelector targets (){
		return caster.selector().select(S.enemy);
	}

	public override TEffect effects (int id){
		// Every id returns the same effect.
		return new TEffect().setup(0.425f,true,Stat.hp,this);
	}

	public override void perform (){
		applyEffect(0);
	}
}
