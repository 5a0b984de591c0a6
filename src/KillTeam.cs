/*
 * Heroic system spell with no animation and no shown effect that makes every friend selected from
 * the caster cast its own "death" spell.
 */
using UnityEngine;

[System.Serializable]
public class KillTeam:TSpell{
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
  
  public override TNpcSelector targets(){
    return caster.selector().select(S.friend);
  }
  
  public override void perform(){
    // Each friend casts the spell found in its own spellbook under "death", so the result depends
    // on that unit's entry.
    targets().each(delegate(TNpc n){
      SpellBook.Cast(n.info.spellbook.Get("death"), n, null, null);
    });
  }
}
