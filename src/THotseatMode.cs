using UnityEngine;

[System.Serializable]
public class THotseatMode : TGameMode {
	public THotseatMode()
	{
		// Two local players share one device, so the mode is never saved.
		savable = false;
	}
	public virtual void play(TBattleOrder p1, TBattleOrder p2)
	{
		p1.isLeft = true;
		p2.isLeft = false;
		playFight(new TFight().setup(TBattleMap.Find("TBattleMap_forest"), new TBattleOrder[] {
			p1, p2
		}));
	}
	/// <summary>
	/// play() has no teams to build another fight from, so the end returns to the menu.
	/// </summary>
	public override void onFightEnd()
	{
		onFightExit();
	}
}
