/// <summary>
/// Damage shared out between the targets: each gets the value divided by their count.
/// </summary>
[System.Serializable]
public class TEff_splitDamage:TEffect{
	int ftargetsCount=1;
	public virtual TEff_splitDamage setTartgetsCount(int n){
		ftargetsCount=n<1?1:n;
		return this;}
	public override float calcResult(float f){
		return f/ftargetsCount;}
}
