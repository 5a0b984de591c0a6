/*
 * Wraps a single PvP fight: play launches the stored fight, and its end returns to the menu
 * through onFightExit.
 */
using UnityEngine;

[System.Serializable]
public class TPvPMode : TGameMode {
	public TPvPFight temp_fight;
	public TPvPMode(TPvPFight f)
	{
		this.temp_fight = f;
		savable = false;
	}
	public TPvPMode()
	{
		
	}
	public override void play()
	{
		playFight(temp_fight); // Launch!
	}
	public override void onFightEnd()
	{
		onFightExit();
	}
}
