// Stand-in for the Unity engine (UnityEngine): Resources.Load, reading the game's assets from
// <AppContext.BaseDirectory>/Resources/<name>.json (see Prefab.cs for the format).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> fcache = new Dictionary<string, Object>();

		/// <summary>The asset at the path (a prefab GameObject or a Texture2D), read once and the same object on every
		/// call; null when there is no such resource.</summary>
		public static Object Load(string path)
		{
			Object o;
			if (fcache.TryGetValue(path, out o))
				return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file))
				return null;
			return Prefab.load(path, file);
		}

		internal static void cache(string path, Object o)
		{
			fcache[path] = o;
		}

		/// <summary>Forgets the loaded assets (Engine.reset).</summary>
		internal static void clear()
		{
			fcache.Clear();
			Prefab.clear();
		}
	}
}
