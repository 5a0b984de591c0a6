/*
 * Ranged attack with range -1 that plays the attack animation. Every effect id applies a
 * range-attack effect on hp with factor 1.
 */
using UnityEngine;

[System.Serializable]
public class DefaultRangeAttack:TSpell{

  public override void prepare(){
    type=SpellType.range;
    castingAnimation = Anim.Attack;
    range = -1;
  }

  public override TEffect effects(int id){
    return new TEff_rangeAttack().setup(1, true, Stat.hp, this);
  }
  public override void perform(){
    applyEffect(0);
  }
}
