/*
 * Makes a 0.33 counterattack that adds one ASpider_stun each time. Unlike the attack version, it
 * never converts stacks into AStun.
 */
using UnityEngine;

[System.Serializable]
public class Npc_poison_stun_counterattack : DefaultCounterattack {

	public Npc_poison_stun_counterattack () : base (){
	
	}

	public override TEffect effects (int id){
		switch(id){
		case 0:
			return new TEffect().setup(0.33f,true,Stat.hp,this);
		}
		
		return base.effects (id);
	}
	
	public override void perform (){
		base.perform ();

		applyAura ("ASpider_stun");
	}
}
