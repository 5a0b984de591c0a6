/// <summary>
/// Adds dmgPerMark of the power for each mark of Ara'neskhi on the target (of any caster), on top
/// of the base value, before resistance.
/// </summary>
[System.Serializable]
public class TEff_araneskhiPerAura:TEffect{
	double fdmgPerMark;
	public virtual TEff_araneskhiPerAura setDmgPerMark(double d){
		fdmgPerMark=d;
		return this;}
	public override float calcCustom(float f){
		int marks=target==null ? 0 : target.info.stats.auraSystem.stackOf("AAraneskhi_Mark").Length;
		return (float)(fdmgPerMark*power()*marks);}
}
