/*
 * Makes a death handler that explodes with poison damage at twice the scale on everyone adjacent
 * before the default death runs.
 */
using UnityEngine;

[System.Serializable]
public class Npc_deathExplode : DefaultDeath {

	public Npc_deathExplode () : base (){
	
	}

	public override TEffect effects (int id){
		switch(id){
		case 0:
			return new TEffect().setup(2,true,Stat.hp,this).setSchool(SpellSchool.poison);
		}
		
		return base.effects (id);
	}
	
	public override void perform (){
		// No enemy filter is applied, so allies within one cell take the hit too. Only the caster
		// is removed.
		applyEffect (0,caster.selector ().select (S.range,1).removeSelf ().data);
		
		base.perform();
	}
}
