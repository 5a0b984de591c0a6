/*
 * Makes a melee attack that strikes every enemy within its range at 1x instead of a single target.
 */
using UnityEngine;

[System.Serializable]
public class Npc_cleave_attack : DefaultMeeleAttack {

	public Npc_cleave_attack () : base (){
	
	}

	public override TEffect effects (int id){
		switch(id){
		case 0:
			return new TEffect().setup(1,true,Stat.hp,this);
		}
		
		// Every id other than 0 keeps the default melee attack behaviour.
		return base.effects (id);
	}
	
	public override TNpcSelector targets (){
		return caster.selector().select(S.range,range).select(S.enemy);
	}
}
