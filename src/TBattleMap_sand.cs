/*
 * Sand map whose obstacles are drawn evenly from nine names: six rocks and three bonepiles.
 */
using UnityEngine;

[System.Serializable]
public class TBattleMap_sand : TBattleMap{
	public TBattleMap_sand(){
		obstacles = new string[]{
			"obs_rock_1",
			"obs_rock_2",
			"obs_rock_3",
			"obs_rock_4",
			"obs_rock_5", 
			"obs_rock_6",
			"obs_bonepile_1",
			"obs_bonepile_2",
			"obs_bonepile_3",
			};
	}
}
