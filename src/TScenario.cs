/*
 * Names a scenario by its class name and picks its scene index, 2 by default; toJSON stores only
 * the name, and fromJSON re-creates the class through Find.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TScenario {

	public virtual string name()
	{
		return (this.GetType().Name);
	}
	public virtual int scene()
	{
		return (2);
	}

	public static TScenario Find(string s)
	{
		System.Type ty = System.Type.GetType(s);
		return (TScenario) System.Activator.CreateInstance(ty);
	}
	public virtual JSONObject toJSON()
	{
		JSONObject d = new JSONObject(JSONObject.Type.OBJECT);
		d.SetField("name", name());
		return (d);
	}
	public static TScenario fromJSON(JSONObject j)
	{
		return (TScenario.Find(j["name"].str));
	}
}
