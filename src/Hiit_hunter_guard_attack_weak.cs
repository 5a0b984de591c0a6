/*
 * Makes a two-cell attack that deals Hiit_hunter_guard.dmg_weak to hp, cannot be counterattacked
 * and does not end the turn.
 */
using UnityEngine;

[System.Serializable]
public class Hiit_hunter_guard_attack_weak : TSpell {
	public Hiit_hunter_guard_attack_weak () : base (){
	
	}
	
	public override void prepare (){
		castingAnimation = Anim.Attack;
		
		counterattackable = false;
		nextTurn = false;
		
		range = 2;
	}
	
	public override TEffect effects (int id){
		// Every id gives the same effect, so editing dmg_weak changes this hit and guard's effect
		// id 0 together.
		return new TEffect().setup(Hiit_hunter_guard.dmg_weak,true,Stat.hp,this);
	}
	
	public override void perform (){
		applyEffect(0);
	}
}
