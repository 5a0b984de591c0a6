// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of the game's scripts (coroutines).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine's first step at once, the rest in later frames as its yields say.
		/// An inactive object cannot start coroutines (an error is logged and null returned).</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.start(this, routine);
		}
	}
}
