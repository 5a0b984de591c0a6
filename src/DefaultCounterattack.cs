/*
 * Counterattack spell that plays the attack animation and does not end the turn. It first applies
 * effect 1, a counterattack-stat effect, to the caster only, then applies effect 0, an hp effect
 * with factor 0.33, with default targeting.
 */
using UnityEngine;

[System.Serializable]
public class DefaultCounterattack:TSpell{
  public override void prepare(){
    castingAnimation = Anim.Attack;
    nextTurn = false;
  }
  public override TEffect effects(int id){
    switch(id){
    case 0: return new TEffect().setup(0.33f, true, Stat.hp, this);
    case 1:
      TEffect e = new TEffect().setup(1, 1, true, Stat.counterattack, this);
      e.school = SpellSchool.sys_other;
      return e;
    }
    return null;
  }

  public override bool check(TCell c){
    // Only allowed while the counterattack stat is above zero.
    return caster.info.stats.stat[(int)Stat.counterattack].value() > 0;
  }
  public override void perform(){
    applyEffect(1, new TNpc[]{caster});
    applyEffect(0);
  }
}
