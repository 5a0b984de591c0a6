/*
 * Forest map whose random obstacles come from four rock resource names.
 */
using UnityEngine;

[System.Serializable]
public class TBattleMap_forest : TBattleMap{
	public TBattleMap_forest(){
		obstacles = new string[]{
			"obs_rock_1",
			"obs_rock_2",
			"obs_rock_3",
			"obs_rock_4",
			};
	}
}
