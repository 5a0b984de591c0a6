// Stand-in for the Unity engine (UnityEngine): Mathf.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		/// <summary>Rounds to the nearest int, halves to even (2.5 -> 2, 3.5 -> 4), as the engine does.</summary>
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		internal static float Clamp01(float value)
		{
			return value < 0f ? 0f : (value > 1f ? 1f : value);
		}
	}
}
