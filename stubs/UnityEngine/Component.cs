// Stand-in for the Unity engine (UnityEngine): Component, the base of everything attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject fgameObject;

		public GameObject gameObject { get { return fgameObject; } }

		public Transform transform { get { return fgameObject == null ? null : fgameObject.transform; } }

		public Component GetComponent(Type type)
		{
			return fgameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return fgameObject.GetComponent<T>();
		}
	}
}
