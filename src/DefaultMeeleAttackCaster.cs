/*
 * Same melee attack, except that every effect id yields the hp effect at factor 0.5.
 */
using UnityEngine;

[System.Serializable]
public class DefaultMeeleAttackCaster:DefaultMeeleAttack{
  public override TEffect effects(int id){
     return new TEffect().setup(0.5f, true, Stat.hp, this);
  }
}
