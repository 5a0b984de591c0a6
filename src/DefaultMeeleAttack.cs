/*
 * Melee attack that plays the attack animation, can be counterattacked and lets the caster move.
 * Every effect id yields an hp effect with factor 1.
 */
using UnityEngine;

[System.Serializable]
public class DefaultMeeleAttack:TSpell{
  public override void prepare(){
    castingAnimation = Anim.Attack;
    counterattackable = true;
    movable = true;
  }
  
  public override TEffect effects(int id){
    return new TEffect().setup(1, true, Stat.hp, this);
  }
  public override void perform(){
    applyEffect(0);
  }
}
