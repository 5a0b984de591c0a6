// Stand-in for the Unity engine (UnityEngine): Component, the base of everything attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject fgameObject;

		public GameObject gameObject { get { return fgameObject; } }

		public Transform transform { get { return fgameObject == null ? null : fgameObject.transform; } }

		public string tag
		{
			get { return fgameObject.tag; }
			set { fgameObject.tag = value; }
		}

		public Component GetComponent(Type type)
		{
			return fgameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return fgameObject.GetComponent<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return fgameObject.GetComponents(type);
		}

		public Component GetComponentInChildren(Type type)
		{
			return fgameObject.GetComponentInChildren(type);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return fgameObject.GetComponentsInChildren(type, includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return fgameObject.GetComponentsInChildren(type, false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return fgameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}
}
