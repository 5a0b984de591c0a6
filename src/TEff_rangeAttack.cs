using System;

/// <summary>
/// A ranged hit: 25% less when an enemy stands next to the shooter (npc_bowman, tip 4).
/// </summary>
[System.Serializable]
public class TEff_rangeAttack:TEffect{
	[System.NonSerialized]
	public static float melee_penalty=0.25f;
	/// <summary>
	/// No caster on the board (unit-picker tooltips) leaves it out.
	/// </summary>
	public override float customCoif(){
		if (spell==null || spell.caster==null || spell.caster.info==null || spell.caster.info.position==null) return 0;
		if (spell.caster.selector().select(S.range, 1).select(S.enemy).empty()) return 0;
		return -melee_penalty;}
}
