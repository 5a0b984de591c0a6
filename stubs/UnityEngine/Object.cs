// Stand-in for the Unity engine (UnityEngine): Object (identity, null and destruction, Instantiate, Destroy).
using System;

namespace UnityEngine
{
	public class Object
	{
		string fname = "";
		internal bool fdestroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? (c.gameObject != null ? c.gameObject.name : "") : fname; }
			set { Component c = this as Component; if (c != null) { if (c.gameObject != null) c.gameObject.name = value; } else fname = value; }
		}

		static bool isNull(Object o)
		{
			return (object)o == null || o.fdestroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xn = isNull(x), yn = isNull(y);
			if (xn || yn)
				return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object o)
		{
			return !isNull(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>The game instantiates GameObjects only.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The cast to GameObject makes a component original throw InvalidCastException in this
			// stub, unlike Unity, which copies the component's whole object and returns the copied
			// component.
			return Instancer.instantiate((GameObject)original, position, rotation, false);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)Instancer.instantiate((GameObject)(Object)original, position, rotation, false);
		}

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.queueDestroy(obj);
		}
	}
}
