/// <summary>
/// Shows the hit a unit deals itself (Hiit_Witch_fear's SelfAttack): the target's own ability
/// power, through armor like the physical attack it is.
/// </summary>
[System.Serializable]
public class TEff_UseTargetPower:TEffect{
	public override void prepare(){
		school=SpellSchool.phys;}
	protected override int power(){
		return target!=null ? target.info.stats.stat[(int)Stat.power].value() : base.power();}
}
