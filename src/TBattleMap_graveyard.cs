/*
 * Graveyard map whose random obstacles come from four tombstone and three bonepile resources, each
 * equally likely.
 */
using UnityEngine;

[System.Serializable]
public class TBattleMap_graveyard : TBattleMap{
	public TBattleMap_graveyard(){
		obstacles = new string[]{
			"obs_tombstone_1", 
			"obs_tombstone_2",
			"obs_tombstone_3",
			"obs_tombstone_4",
			"obs_bonepile_1",
			"obs_bonepile_2",
			"obs_bonepile_3",
			};
	}
}
