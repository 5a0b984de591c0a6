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
	/// "UIMenuButtons"), public method name and an optional argument for the method's single
	/// parameter: string, int, or for a GameObject parameter {"ref": "path"} from the target (the
	/// text prefab data gives for a {"ref"} value). With no argument the method has no parameter.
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
	/// listeners added meanwhile wait for the next Invoke). A call naming a component or method
	/// that is not there throws.
	/// </summary>
	[Serializable]
	public class UnityEvent
	{
		public List<PersistentCall> calls = new List<PersistentCall>();
		[NonSerialized]
		private List<UnityAction> flisteners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			flisteners.Add(call);
		}

		public void Invoke()
		{
			foreach (PersistentCall c in calls.ToArray())
				invoke(c);
			foreach (UnityAction a in flisteners.ToArray())
				a();
		}

		private static void invoke(PersistentCall c)
		{
			Type type = Prefab.findType(c.component);
			Component receiver = type == null ? null : c.target.GetComponent(type);
			if (receiver == null)
				throw new InvalidOperationException("UnityEvent: no " + c.component + " on " + c.target.name);
			int n = c.arg == null ? 0 : 1;
			MethodInfo m = Array.Find(type.GetMethods(BindingFlags.Public | BindingFlags.Instance), x => x.Name == c.method && x.GetParameters().Length == n);
			if (m == null)
				throw new InvalidOperationException("UnityEvent: no public method " + c.component + "." + c.method + " with " + n + " parameter(s)");
			m.Invoke(receiver, n == 0 ? null : new object[] { convert(c.arg, m.GetParameters()[0].ParameterType, c.target) });
		}

		private static object convert(string arg, Type t, GameObject target)
		{
			if (t == typeof(string))
				return arg;
			if (t == typeof(int))
				return int.Parse(arg, CultureInfo.InvariantCulture);
			using (JsonDocument d = JsonDocument.Parse(arg)) {
				string path = d.RootElement.GetProperty("ref").GetString();
				Transform found = target.transform.Find(path);
				if (found == null)
					throw new InvalidOperationException("UnityEvent: no object " + arg + " under " + target.name);
				return found.gameObject;
			}
		}
	}
}
