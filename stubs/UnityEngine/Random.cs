// Stand-in for the Unity engine (UnityEngine): Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random frng = new System.Random();

		/// <summary>Seeds the generator (tests use it for repeatable runs).</summary>
		public static void InitState(int seed)
		{
			frng = new System.Random(seed);
		}

		/// <summary>An int in [min, max): max is exclusive; min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return min + frng.Next(max - min);
		}

		/// <summary>A float in [min, max] (both inclusive).</summary>
		public static float Range(float min, float max)
		{
			float f = min + (float)frng.NextDouble() * (max - min);
			return f > max ? max : f;
		}
	}
}
