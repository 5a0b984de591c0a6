// Stand-in for the Unity engine (UnityEngine): Input; the host sets the mouse and keys, the player loop delivers them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal enum MouseEvent { Down, Up }

		static Vector3 fmousePosition;
		internal static readonly List<KeyCode> fpendingKeys = new List<KeyCode>();
		internal static readonly List<KeyCode> fkeys = new List<KeyCode>();
		internal static readonly List<KeyValuePair<MouseEvent, Vector3>> fmouse = new List<KeyValuePair<MouseEvent, Vector3>>();

		public static Vector3 mousePosition
		{
			get { return fmousePosition; }
			set { fmousePosition = value; }
		}

		public static bool multiTouchEnabled { get; set; } = true;

		/// <summary>True during the frame after the host pressed the key (Input.keyDown).</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return fkeys.Contains(key);
		}

		/// <summary>Host: the key goes down; GetKeyDown(k) is true during the next frame only.</summary>
		public static void keyDown(KeyCode k)
		{
			fpendingKeys.Add(k);
		}

		/// <summary>Host: the mouse button goes down at a screen point; the next frame sends OnMouseDown
		/// to the object whose collider is under it (through Camera.main and Physics.Raycast).</summary>
		public static void mouseDown(Vector3 screenPos)
		{
			fmousePosition = screenPos;
			fmouse.Add(new KeyValuePair<MouseEvent, Vector3>(MouseEvent.Down, screenPos));
		}

		/// <summary>Host: the mouse button goes up (at the current mousePosition); the next frame sends
		/// OnMouseUp to the object that got the down.</summary>
		public static void mouseUp()
		{
			fmouse.Add(new KeyValuePair<MouseEvent, Vector3>(MouseEvent.Up, fmousePosition));
		}

		internal static void clear()
		{
			fpendingKeys.Clear();
			fkeys.Clear();
			fmouse.Clear();
			fmousePosition = Vector3.zero;
		}
	}
}
