/*
 * Move that steps the caster one cell away from a chosen cell without ending the turn. prepare
 * swaps the target for the neighbor in the direction the target reports towards the caster, then
 * tries the two adjacent directions, and otherwise keeps the caster's own cell.
 */
using UnityEngine;

[System.Serializable]
public class StepFromTarget:DefaultMove{

  public override void prepare(){
    base.prepare();
    nextTurn = false;
    // Only an exact TCell is swapped; a subclass of TCell or a non-cell target passes through
    // unchanged.
    if(target != null && target.GetType() == typeof(TCell))
      target = getRunCell();
  }
  
  public virtual bool checkPos(int dir){
    bool ret;
    ret =  caster.info.position.neighbor(dir) != null;
    if(ret)ret = !caster.info.position.neighbor(dir).blocked();
    return ret;
  }
  
  public virtual TCell getRunCell(){
    int dir = (target as TCell).direction( caster.info.position );
    if(checkPos(dir)) return caster.info.position.neighbor(dir);
    else if(checkPos(dir+1)) return caster.info.position.neighbor(dir+1);
    else if(checkPos(dir-1)) return caster.info.position.neighbor(dir-1);
    return caster.info.position;
  }
}
