/*
 * Makes a melee attack that applies ASpider_vamp before the default hit, and offers a heal effect
 * sized by heal_value.
 */
using UnityEngine;

[System.Serializable]
public class Npc_poison_vamp_attack : DefaultMeeleAttack {
	public int heal_value;

	public Npc_poison_vamp_attack () : base (){

	}

	public override TEffect effects (int id){
		switch(id){
		case 0:
			return new TEffect().setup(1,true,Stat.hp,this);
		case 99:
			// Id 99 heals hp by heal_value. perform never applies it directly.
			return new TEffect().setup(1,heal_value,false,Stat.hp,this);
		}

		return base.effects (id);
	}

	public override void perform (){
		// The aura is applied before base.perform, so it is already on when the hit lands.
		applyAura ("ASpider_vamp");

		base.perform ();
	}
}
