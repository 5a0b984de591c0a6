/*
 * Casts the pet's own "death" spell on a living pet before running the default death handling for
 * the hunter.
 */
using UnityEngine;

[System.Serializable]
public class Hiit_hunter_death : DefaultDeath {

	public Hiit_hunter_death () : base (){
	
	}

	public override void perform (){
		var pet = Hiit_hunter_pet.getPet (caster);

		if (!pet.info.dead) SpellBook.Cast (pet.info.spellbook.Get("death"),pet,pet);

		base.perform ();
	}
}
