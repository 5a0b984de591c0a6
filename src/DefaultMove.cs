/*
 * System move spell aimed at an empty cell with range -1. check accepts a cell only if the
 * caster's movable selector contains it, and perform moves there unless it is already the caster's
 * cell.
 */
using UnityEngine;

[System.Serializable]
public class DefaultMove:TSpell{
  public override void prepare(){
    type = SpellType.system;
    school = SpellSchool.sys_move;
    castingAnimation = Anim.None;
    targets_select = SpellTargets.emptyCell;
    range = -1;
    radius = 0;
  }

  public override bool check(TCell c){
    return new TNpcSelector(caster).movable().have(target as TCell);
  }
  
  public override void perform(){
    if(target != caster.info.position) caster.info.move(target as TCell);
  }
}
