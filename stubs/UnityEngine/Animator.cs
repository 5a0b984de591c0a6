// Stand-in for the Unity engine's Animator (UnityEngine): parameters, Play, and the game's sprite clips reduced to one fixed rule.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The game's animator controllers animate the model's public float field sprite_id and end
	/// each attack or spell clip with an AnimationEvent calling stop_animation (TModel). The
	/// stand-in has no clips; Play(state) starts a clip chosen by the float parameter "Action" at
	/// that moment, and Update (each frame) advances it by Time.deltaTime * speed:
	/// - Action 3 (Attack), 4 (Spell), 5 (Death) or below 0 (a weapon's attack): an action clip of
	///   0.5 s showing frames 0,1,2,3,4 (0.1 s each); when it has run 0.5 s, stop_animation is
	///   called once, by name, on every MonoBehaviour of this object that has it, as the clip's
	///   event would; then the last frame is held until the next Play;
	/// - Action 2 (Walk): frames 0,1,2,3 looping, 0.1 s each;
	/// - anything else (Idle, None): frame 0.
	/// The frame is written to the public float field sprite_id of the MonoBehaviours of this object
	/// that have one, kept below the length of their public sprites array. "Direction" is only
	/// stored. StringToHash is the CRC-32 of the UTF-8 name.
	/// </summary>
	public class Animator : Behaviour
	{
		private const float frameTime = 0.1f;
		private const int actionFrames = 5;
		private const int walkFrames = 4;

		[SerializeField]
		private RuntimeAnimatorController fcontroller;
		[SerializeField]
		private float fspeed = 1;

		private Dictionary<string, float> ffloats = new Dictionary<string, float>();
		private Dictionary<string, int> fints = new Dictionary<string, int>();
		private float faction;
		private float ftime;
		private bool feventDone;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return fcontroller; }
		}

		public float speed
		{
			get { return fspeed; }
			set { fspeed = value; }
		}

		public void SetFloat(string name, float value)
		{
			ffloats[name] = value;
		}

		public void SetInteger(string name, int value)
		{
			fints[name] = value;
		}

		public void Play(string stateName)
		{
			ffloats.TryGetValue("Action", out faction);
			ftime = 0;
			feventDone = false;
			showFrame();
		}

		private bool isAction()
		{
			return faction == 3 || faction == 4 || faction == 5 || faction < 0;
		}

		private void Update()
		{
			ftime += Time.deltaTime * fspeed;
			showFrame();
			if (isAction() && !feventDone && ftime >= actionFrames * frameTime) {
				feventDone = true;
				foreach (Component c in gameObject.GetComponents(typeof(MonoBehaviour))) {
					MethodInfo m = c.GetType().GetMethod("stop_animation", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
					if (m == null)
						continue;
					try {
						m.Invoke(c, null);
					} catch (TargetInvocationException e) {
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
		}

		private void showFrame()
		{
			int frame = (int)(ftime / frameTime);
			if (isAction())
				frame = Math.Min(frame, actionFrames - 1);
			else if (faction == 2)
				frame = frame % walkFrames;
			else
				frame = 0;
			foreach (Component c in gameObject.GetComponents(typeof(MonoBehaviour))) {
				FieldInfo f = c.GetType().GetField("sprite_id", BindingFlags.Public | BindingFlags.Instance);
				if (f == null || f.FieldType != typeof(float))
					continue;
				int n = frame;
				FieldInfo sprites = c.GetType().GetField("sprites", BindingFlags.Public | BindingFlags.Instance);
				if (sprites != null && sprites.GetValue(c) is Array a && a.Length > 0)
					n = Math.Min(n, a.Length - 1);
				f.SetValue(c, (float)n);
			}
		}

		private static uint[] fcrcTable;

		public static int StringToHash(string name)
		{
			if (fcrcTable == null) {
				uint[] table = new uint[256];
				for (uint i = 0; i < 256; i++) {
					uint c = i;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[i] = c;
				}
				fcrcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
				crc = fcrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return unchecked((int)(crc ^ 0xFFFFFFFFu));
		}
	}
}
