/*
 * Makes the hunter's battle trance, a self-cast that heals and buffs the caster, and its pet when
 * the pet is alive. prepare fixes a three-turn cooldown and self targeting. perform picks the
 * strong or weak version by checking whether the pet is alive and in the caster's line of sight.
 * Each version applies an aura and one heal effect.
 */
using UnityEngine;

[System.Serializable]
public class Hiit_hunter_battle_trance : TSpell {

    [System.NonSerialized]
	public static float base_heal = 0.83f;
    [System.NonSerialized]
	public static int base_power = 10;

    [System.NonSerialized]
	public static float bonus_heal = 1.66f;
    [System.NonSerialized]
	public static int bonus_power  = 20;

	public Hiit_hunter_battle_trance (){
		
	}

	public override void prepare (){
		type = SpellType.action;
		school = SpellSchool.phys;
		
		nextTurn = true;
		
		Cooldown = 3;
		
		castingAnimation = Anim.Spell;
		
		targets_select = SpellTargets.self;
	}
		
	/// <summary>
	/// Ids 0 and 1 are the hp heals and ids 2 and 3 the power values, which use the overload with
	/// an extra leading 1. Any other id gives null.
	/// </summary>
	public override TEffect effects (int id){
		switch (id){
		case 0:
			return new TEffect().setup(base_heal,false,Stat.hp,this);
		case 1:
			return new TEffect().setup(bonus_heal,false,Stat.hp,this);
		case 2:
			return new TEffect().setup(1,base_power,false,Stat.power,this);
		case 3:
			return new TEffect().setup(1,bonus_power,false,Stat.power,this);
		}
		
		return null;
	}
	
	public override TNpcSelector targets (){
		var pet = Hiit_hunter_pet.getPet (caster);
		
		// The caster is always included; the pet is added only while alive.
		var sel = new TNpcSelector (caster).add (caster);
		if (!pet.info.dead) {
			sel.add (pet);
		}
		
		return sel;
	}
		
	public override void perform (){
		var pet = Hiit_hunter_pet.getPet (caster);
		
		// Both conditions are needed for the strong branch, so a living pet out of sight gives the
		// weak result.
		if (!pet.info.dead && caster.selector().los(pet)) {
			applyAura ("AHiit_hunter_battle_trance_strong");
			
			// Effect 1 heals by bonus_heal (1.66), twice the base_heal of 0.83 used in the weak
			// branch.
			applyEffect(1);
		} else {
			applyAura ("AHiit_hunter_battle_trance_weak");
			
			applyEffect(0);
		}
	}
}
