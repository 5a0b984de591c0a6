using System;

/// <summary>
/// A ranged hit: 25% less when an enemy stands next to the shooter (npc_bowman, tip 4) and less
/// for a distant target (tip 3): 5% for each cell past 2, at most 50%.
/// </summary>
[System.Serializable]
public class TEff_rangeAttack:TEffect{
	[System.NonSerialized]
	public static float melee_penalty=0.25f;
	[System.NonSerialized]
	public static int dist_free=2;
	[System.NonSerialized]
	public static float dist_step=0.05f;
	[System.NonSerialized]
	public static float dist_cap=0.5f;
	/// <summary>
	/// No caster on the board (unit-picker tooltips) or no target (spell tooltips) leaves out what
	/// can't be measured.
	/// </summary>
	public override float customCoif(){
		if (spell==null || spell.caster==null || spell.caster.info==null || spell.caster.info.position==null) return 0;
		float p=0;
		if (!spell.caster.selector().select(S.range, 1).select(S.enemy).empty()) p+=melee_penalty;
		if (target!=null && target.info.position!=null){
			int d=spell.caster.info.position.range(target.info.position);
			p+=Math.Min(dist_cap, dist_step*Math.Max(0, d-dist_free));}
		return -p;}
}
