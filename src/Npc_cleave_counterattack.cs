/*
 * Makes a counterattack that hits every enemy within its range at 0.33 to hp. All other effect ids
 * fall back to the default counterattack.
 */
using UnityEngine;

[System.Serializable]
public class Npc_cleave_counterattack : DefaultCounterattack {

	public Npc_cleave_counterattack () : base (){
	
	}

	public override TEffect effects (int id){
		switch(id){
		case 0:
			return new TEffect().setup(0.33f,true,Stat.hp,this);
		}
		
		return base.effects (id);
	}
	
	public override TNpcSelector targets (){
		return caster.selector().select(S.range,range).select(S.enemy);
	}
}
