/*
 * System spell that targets only its caster, plays no animation and makes the caster die.
 */
using UnityEngine;

[System.Serializable]
public class DefaultDeath:TSpell{
  public override void prepare(){
    type = SpellType.system;
    school = SpellSchool.sys_death;
    castingAnimation = Anim.None;
    targets_select = SpellTargets.self;
  }
  public override void perform(){
    caster.info.die();
  }
}
