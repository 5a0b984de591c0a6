/*
 * Makes a melee hit that builds spider stun stacks on the target and turns them into a full stun.
 */
using UnityEngine;

[System.Serializable]
public class Npc_poison_stun_attack : DefaultMeeleAttack {

	public Npc_poison_stun_attack () : base (){
	
	}

	public override TEffect effects (int id){
		switch(id){
		case 0:
			return new TEffect().setup(1,true,Stat.hp,this);
		}
		
		return base.effects (id);
	}

	public override void perform (){
		// The hit runs first so the stack count below is read after the attack.
		base.perform ();


		var auras = (target as TNpc).info.stats.auraSystem.stackOf("ASpider_stun");

		// With zero or one stacks another is added. On the third hit, with two stacks present, all
		// are removed and AStun replaces them.
		if (auras.Length <= 1){
			applyAura ("ASpider_stun");
		} else {
			foreach(var aura in auras) (target as TNpc).info.stats.auraSystem.Remove(aura);
			
			applyAura ("AStun");
		}
	}
}
