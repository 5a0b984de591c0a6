// Stand-in for the Unity engine (UnityEngine): Time, advanced by the player loop (Engine.frame).
namespace UnityEngine
{
	public static class Time
	{
		internal static double ftime;

		/// <summary>Seconds since the start, at the beginning of this frame.</summary>
		public static float time { get { return (float)ftime; } }

		/// <summary>The frame's duration (a fixed step, Engine.frameTime).</summary>
		public static float deltaTime { get { return Engine.frameTime; } }
	}
}
