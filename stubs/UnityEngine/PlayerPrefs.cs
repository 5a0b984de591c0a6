// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept as a JSON file whose path is a setting
// (env UNITY_PREFS, default "player.prefs" in the current directory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> fprefs;
		static string fpath;

		static Dictionary<string, string> prefs()
		{
			if (fprefs == null) {
				string p = Environment.GetEnvironmentVariable("UNITY_PREFS");
				fpath = Path.GetFullPath(string.IsNullOrEmpty(p) ? "player.prefs" : p);
				fprefs = new Dictionary<string, string>();
				if (File.Exists(fpath)) {
					string text = File.ReadAllText(fpath);
					if (text.Trim().Length > 0)
						fprefs = JsonSerializer.Deserialize<Dictionary<string, string>>(text) ?? new Dictionary<string, string>();
				}
			}
			return fprefs;
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return prefs().TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			prefs()[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key)
		{
			return prefs().ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (prefs().Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			prefs().Clear();
			Save();
		}

		/// <summary>Writes the prefs file.</summary>
		public static void Save()
		{
			Dictionary<string, string> d = prefs();
			string dir = Path.GetDirectoryName(fpath);
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(fpath, JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = true }));
		}

		/// <summary>Forgets what was read, so the file (and UNITY_PREFS) is read again (Engine.reset).</summary>
		internal static void unload()
		{
			fprefs = null;
			fpath = null;
		}
	}
}
