// Stand-in for the Unity engine (UnityEngine): coroutines and what they can wait for
// (next frame, WaitForSeconds, a CustomYieldInstruction such as WWW).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Resumes the coroutine once this much game time has passed (counted in whole frames).</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float fseconds;

		public WaitForSeconds(float seconds)
		{
			fseconds = seconds;
		}
	}

	/// <summary>A yield instruction that keeps the coroutine waiting while keepWaiting is true
	/// (checked once a frame from the frame after it is yielded, never within the step that yielded it).</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	/// <summary>What Application.LoadLevelAsync returns (the game does not wait on it).</summary>
	public class AsyncOperation
	{
	}

	/// <summary>A running coroutine (what StartCoroutine returns).</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour fowner;
		internal readonly Stack<IEnumerator> fstack = new Stack<IEnumerator>();
		internal object fwait;
		internal int fwaitFrame;
		internal double funtil;
		internal bool fdone;

		internal Coroutine()
		{
		}
	}

	/// <summary>The coroutine scheduler, run by the player loop after Update.</summary>
	internal static class Coroutines
	{
		internal static readonly List<Coroutine> frunning = new List<Coroutine>();

		internal static Coroutine start(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.fgameObject.live) {
				Debug.LogError("StartCoroutine on '" + owner.name + "': its object is not active, so nothing runs.");
				return null;
			}
			Coroutine co = new Coroutine();
			co.fowner = owner;
			co.fstack.Push(routine);
			frunning.Add(co);
			step(co);
			return co;
		}

		/// <summary>Runs the routine up to its next yield that waits (nested routines run at once; a yield instruction waits).</summary>
		static void step(Coroutine co)
		{
			while (!co.fdone) {
				IEnumerator top = co.fstack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Engine.logException(e);
					co.fdone = true;
					return;
				}
				if (!more) {
					co.fstack.Pop();
					if (co.fstack.Count == 0)
						co.fdone = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction)) {
					co.fstack.Push((IEnumerator)y);
					continue;
				}
				co.fwait = y;
				co.fwaitFrame = Engine.fframe;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null)
					co.funtil = Time.ftime + w.fseconds;
				return;
			}
		}

		static bool ready(Coroutine co)
		{
			if (Engine.fframe <= co.fwaitFrame)
				return false;
			object w = co.fwait;
			if (w is WaitForSeconds)
				return Time.ftime >= co.funtil - 1e-6;
			if (w is CustomYieldInstruction)
				return !((CustomYieldInstruction)w).keepWaiting;
			return true;
		}

		/// <summary>Resumes the coroutines whose wait is over (those of deactivated or destroyed hosts were ended by stopFor).</summary>
		internal static void run()
		{
			foreach (Coroutine co in frunning.ToArray()) {
				if (!co.fdone && ready(co))
					step(co);
			}
			frunning.RemoveAll(c => c.fdone);
		}

		/// <summary>Ends the coroutines of the hosts (deactivated or destroyed).</summary>
		internal static void stopFor(HashSet<Behaviour> hosts)
		{
			foreach (Coroutine co in frunning)
				if (hosts.Contains(co.fowner))
					co.fdone = true;
		}
	}
}
