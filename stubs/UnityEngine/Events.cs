// Stand-in for the Unity engine's events (UnityEngine.Events): UnityAction and UnityEvent with inspector-wired persistent calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>
	/// One call wired in the inspector: target object, component type name (bare, e.g.
	/// "UIMenuButtons"; "GameObject" means the target itself), public method name and an optional
	/// argument. The argument is converted to the method's single parameter: string, int, float,
	/// bool, or for a GameObject/Component parameter a path from the target ("" = the target; the
	/// text {"ref": "path"}, which prefab data gives for a {"ref"} value, is read the same way).
	/// A missing argument counts as "". With no parameter the argument is ignored.
	/// </summary>
	[Serializable]
	public class PersistentCall
	{
		public GameObject target;
		public string component;
		public string method;
		public string arg;
	}

	/// <summary>
	/// Invoke runs the persistent calls in order, then the listeners added in code (a snapshot, so
	/// listeners added or removed meanwhile wait for the next Invoke). A persistent call whose
	/// target is gone is skipped; one naming a component or method that is not there throws.
	/// </summary>
	[Serializable]
	public class UnityEvent
	{
		public List<PersistentCall> calls = new List<PersistentCall>();
		[NonSerialized]
		private List<UnityAction> flisteners = new List<UnityAction>();

		private static readonly Dictionary<string, Type> fcomponentTypes = new Dictionary<string, Type>();

		private List<UnityAction> listeners()
		{
			if (flisteners == null)
				flisteners = new List<UnityAction>();
			return flisteners;
		}

		public void AddListener(UnityAction call)
		{
			listeners().Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners().Remove(call);
		}

		public void Invoke()
		{
			if (calls != null)
				foreach (PersistentCall c in calls.ToArray())
					invoke(c);
			foreach (UnityAction a in listeners().ToArray())
				a();
		}

		private static void invoke(PersistentCall c)
		{
			if (c == null || c.target == null)
				return;
			object receiver;
			Type type;
			if (c.component == "GameObject") {
				receiver = c.target;
				type = typeof(GameObject);
			} else {
				type = componentType(c.component);
				receiver = c.target.GetComponent(type);
				if ((Component)receiver == null)
					throw new InvalidOperationException("UnityEvent: no " + c.component + " on " + c.target.name);
			}
			MethodInfo m = findMethod(type, c.method, c.arg != null);
			if (m == null)
				throw new InvalidOperationException("UnityEvent: no public method " + c.component + "." + c.method + " taking at most one parameter");
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new object[] { convert(c.arg ?? "", ps[0].ParameterType, c.target) };
			try {
				m.Invoke(receiver, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>A Component type by bare name, searched in every loaded assembly.</summary>
		private static Type componentType(string name)
		{
			lock (fcomponentTypes) {
				if (fcomponentTypes.TryGetValue(name, out Type t))
					return t;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
					Type[] types;
					try {
						types = a.GetTypes();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types;
					}
					foreach (Type x in types)
						if (x != null && x.Name == name && typeof(Component).IsAssignableFrom(x)) {
							fcomponentTypes[name] = x;
							return x;
						}
				}
			}
			throw new InvalidOperationException("UnityEvent: no component type named " + name);
		}

		/// <summary>With an argument a one-parameter overload is preferred, without one a parameterless one.</summary>
		private static MethodInfo findMethod(Type type, string name, bool hasArg)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
				if (m.Name != name || m.IsGenericMethodDefinition)
					continue;
				int n = m.GetParameters().Length;
				if (n == 0 && none == null)
					none = m;
				if (n == 1 && one == null && convertible(m.GetParameters()[0].ParameterType))
					one = m;
			}
			return hasArg ? (one ?? none) : (none ?? one);
		}

		private static bool convertible(Type t)
		{
			return t == typeof(string) || t == typeof(int) || t == typeof(float) || t == typeof(bool)
				|| t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		private static object convert(string arg, Type t, GameObject target)
		{
			if (t == typeof(string))
				return arg;
			if (t == typeof(int))
				return arg.Length == 0 ? 0 : int.Parse(arg, CultureInfo.InvariantCulture);
			if (t == typeof(float))
				return arg.Length == 0 ? 0f : float.Parse(arg, CultureInfo.InvariantCulture);
			if (t == typeof(bool))
				return arg.Length != 0 && bool.Parse(arg);
			string path = refPath(arg);
			Transform found = path.Length == 0 ? target.transform : target.transform.Find(path);
			if (found == null)
				throw new InvalidOperationException("UnityEvent: no object " + arg + " under " + target.name);
			if (t == typeof(GameObject))
				return found.gameObject;
			Component comp = found.GetComponent(t);
			if (comp == null)
				throw new InvalidOperationException("UnityEvent: no " + t.Name + " on " + arg);
			return comp;
		}

		/// <summary>The path inside {"ref": "path"}, or the text itself.</summary>
		private static string refPath(string arg)
		{
			if (!arg.TrimStart().StartsWith("{"))
				return arg;
			using (JsonDocument d = JsonDocument.Parse(arg)) {
				if (d.RootElement.TryGetProperty("ref", out JsonElement r) && r.ValueKind == JsonValueKind.String)
					return r.GetString();
			}
			throw new InvalidOperationException("UnityEvent: an object argument must be a path or {\"ref\": path}, not " + arg);
		}
	}
}
