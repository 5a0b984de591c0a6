/*
 * Map tile with pixels, passability and a name. Get caches tiles by name, so each name maps to one
 * shared instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.SerializableAttribute]
public partial class TTile
{
	public Color[] pixels;
	public bool passable;
	public string name;
	[NonSerializedAttribute]
	static Dictionary<string, TTile> tile_cache = new Dictionary<string, TTile>();
	public static TTile Get(string nm)
	{
		if(tile_cache.ContainsKey(nm))
			return tile_cache[nm];
		TTile t = new TTile(nm);
		tile_cache[nm] = t;
		return t;
	}
}
