// Stand-in for the Unity engine (UnityEngine): what Object.Instantiate does (a deep copy of an object tree by the
// engine's serialization rules, references inside the tree pointed at the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Instancer
	{
		/// <summary>Copies the original as a new scene root; Awake/OnEnable run after the whole copy exists.</summary>
		internal static GameObject instantiate(GameObject src, Vector3? position, Quaternion? rotation, bool keepName)
		{
			if ((object)src == null || src.fdestroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = cloneTree(src, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs)
				copySerialized(p.Key, p.Value, p.Key.GetType(), map, 0);
			root.name = keepName ? src.name : src.name + "(Clone)";
			Transform rt = root.ftransform;
			rt.flocalPosition = position ?? src.ftransform.position;
			rt.flocalRotation = rotation ?? src.ftransform.rotation;
			setScene(root);
			Engine.addRoot(root);
			if (root.live)
				Engine.awaken(Engine.behaviours(root, true));
			return root;
		}

		static void setScene(GameObject g)
		{
			g.fasset = false;
			foreach (Transform t in g.ftransform.fchildren)
				setScene(t.fgameObject);
		}

		static GameObject cloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			Transform st = src.ftransform;
			GameObject g = new GameObject(src.name, true, st is RectTransform);
			g.tag = src.tag;
			g.factive = src.factive;
			Transform t = g.ftransform;
			t.flocalPosition = st.flocalPosition;
			t.flocalRotation = st.flocalRotation;
			t.flocalScale = st.flocalScale;
			if (st is RectTransform)
				((RectTransform)t).fsizeDelta = ((RectTransform)st).fsizeDelta;
			map[src] = g;
			map[st] = t;
			foreach (Component c in src.fcomponents) {
				if (c is Transform || c.fdestroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.fgameObject = g;
				if (c is Behaviour)
					((Behaviour)n).fenabled = ((Behaviour)c).fenabled;
				g.fcomponents.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform ct in st.fchildren) {
				GameObject child = cloneTree(ct.fgameObject, map, pairs);
				child.ftransform.fparent = t;
				t.fchildren.Add(child.ftransform);
			}
			return g;
		}

		static readonly object fskip = new object();
		/// <summary>The plain objects being copied, outermost first (to cut cycles).</summary>
		static readonly HashSet<object> fpath = new HashSet<object>(ReferenceEqualityComparer.Instance);

		/// <summary>The engine's own classes whose members are the hierarchy itself (copied by cloneTree).</summary>
		static bool core(Type k)
		{
			return k == typeof(Object) || k == typeof(Component) || k == typeof(Behaviour) || k == typeof(MonoBehaviour)
				|| k == typeof(Transform) || k == typeof(RectTransform) || k == typeof(GameObject);
		}

		static bool frameworkType(Type t)
		{
			return t.Assembly == typeof(object).Assembly || t.Assembly.GetName().Name.StartsWith("System");
		}

		/// <summary>Serialized: public or [SerializeField], not static, readonly, const or [NonSerialized].</summary>
		internal static bool serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType))
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		/// <summary>A plain class the engine serializes by value: [Serializable], the game's or the engine's (not the framework's, no delegate).</summary>
		static bool serializableClass(Type t)
		{
			if (typeof(Delegate).IsAssignableFrom(t) || frameworkType(t))
				return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		internal static object create(Type t)
		{
			try {
				return Activator.CreateInstance(t, true);
			} catch (MissingMethodException) {
				return RuntimeHelpers.GetUninitializedObject(t);
			}
		}

		/// <summary>Copies the serialized fields from src to dst.</summary>
		internal static void copySerialized(object src, object dst, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type k = type; k != null && k != typeof(object); k = k.BaseType) {
				if (core(k))
					continue;
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!serialized(f))
						continue;
					object v = copyValue(f.GetValue(src), map, depth);
					if (v != fskip)
						f.SetValue(dst, v);
				}
			}
		}

		/// <summary>The copy of a serialized value: objects of the copied tree become their copies, other engine objects stay;
		/// arrays, lists and plain serializable objects are copied deeply; what the engine does not serialize gives fskip.</summary>
		static object copyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
				return null;
			Object o = v as Object;
			if ((object)o != null) {
				object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal)
				return v;
			if (depth >= 10)
				return fskip;
			if (t.IsValueType)
				return v; // the engine's and the framework's (the game declares no struct)
			if (t.IsArray) {
				Array a = (Array)v;
				if (a.Rank != 1)
					return fskip;
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e = copyValue(a.GetValue(i), map, depth + 1);
					r.SetValue(e == fskip ? null : e, i);
				}
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) {
					object e = copyValue(x, map, depth + 1);
					l.Add(e == fskip ? null : e);
				}
				return l;
			}
			if (serializableClass(t)) {
				if (!fpath.Add(v))
					return fskip; // a cycle back to an object being copied: cut it (the engine cuts at depth 10)
				try {
					object n = create(t);
					copySerialized(v, n, t, map, depth + 1);
					return n;
				} finally {
					fpath.Remove(v);
				}
			}
			return fskip;
		}
	}
}
