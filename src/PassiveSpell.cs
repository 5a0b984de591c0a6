/*
 * Heroic system spell setup that targets only the caster and hides its effect. It overrides
 * neither effects nor perform.
 */
using UnityEngine;

[System.Serializable]
public class PassiveSpell:TSpell{
  public override void prepare(){
    type = SpellType.system;
    school = SpellSchool.sys_other;
    castingAnimation = Anim.None;
    range = -1;
    radius = 0;
    targets_select = SpellTargets.self;
    targets_result = SpellTargets.self;
    showEffect = false;
    heroic=true;
  }
}
