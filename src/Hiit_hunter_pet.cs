/*
 * Makes the passive that attaches the pet aura, and the lookup other hunter spells use to reach
 * the pet through it.
 */
using UnityEngine;

[System.Serializable]
public class Hiit_hunter_pet : PassiveSpell {

	public Hiit_hunter_pet () : base (){
	
	}

	public static TNpc getPet (TNpc n){
		// Needs the aura on n. An empty stack makes the index throw, and only the first stacked
		// aura's pet is read.
		return ((n.info.stats.auraSystem.stackOf("AHiit_hunter_pet") [0]) as AHiit_hunter_pet).pet;
	}
	
	public override void perform (){
		applyAura ("AHiit_hunter_pet");
	}
}
