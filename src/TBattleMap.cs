/*
 * Base battle map: a map's background texture is loaded from Resources under its runtime class
 * name, and random obstacle prefabs are loaded by name from its obstacle list. Subclasses only
 * supply that list.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TBattleMap {
	public int scene;
	public string[] obstacles;
	public Texture2D backgroud;
	
	public TBattleMap(){
		scene = 1;
		obstacles = new string[0];
		// name() is virtual and returns GetType().Name, so in a subclass this loads the subclass's
		// texture (for example "TBattleMap_forest") even though it runs in the base constructor.
		backgroud = Resources.Load(name()) as Texture2D;
	}
	
	/// <summary>
	/// Creates a map from its class name using the parameterless constructor.
	/// </summary>
	public static TBattleMap Find(string s){
		var type = System.Type.GetType(s);
			return
			System.Activator.CreateInstance(
				type, 
				new object[0])
			as TBattleMap;
	}
	
	public static GameObject getObstacle(string name){
		return Resources.Load(name) as GameObject;
	}
	
	public virtual GameObject getRandomObstacle(){
		if (obstacles.Length == 0) return null;
		return getObstacle(obstacles[Random.Range(0, obstacles.Length)]);
	}
	
	public virtual string name(){
		return GetType().Name;
	}
}
