/*
 * Makes the counterattack form of the vampiric spider attack: 0.33 to hp, with ASpider_vamp
 * applied before the default counterattack.
 */
using UnityEngine;

[System.Serializable]
public class Npc_poison_vamp_counterattack : DefaultCounterattack {
	public int heal_value;
	
	public Npc_poison_vamp_counterattack () : base (){
	
	}

	public override TEffect effects (int id){
		switch(id){
		case 0:
			return new TEffect().setup(0.33f,true,Stat.hp,this);
		case 99:
			// Id 99 is a heal sized by heal_value. Like the attack version, perform does not apply
			// it itself.
			return new TEffect().setup(1,heal_value,false,Stat.hp,this);
		}
		
		return base.effects (id);
	}

	public override void perform (){
		applyAura ("ASpider_vamp");

		base.perform ();
	}
}
