// Stand-in for the Unity engine (UnityEngine): the player loop and the host's handle on it
// (scene building and loading, frames, input delivery, MonoBehaviour messages, end-of-frame destruction).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The fixed duration of a frame (the game asks for 30 frames a second).</summary>
		public const float frameTime = 1f / 30f;

		/// <summary>Builds scene i (registered by the host): spawn the scene's root objects.</summary>
		public static Action<int> sceneBuilder;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		/// <summary>Exceptions thrown by the game's messages and coroutines (logged and survived, as the engine does).</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		internal static int fframe;
		static readonly List<GameObject> froots = new List<GameObject>();
		static readonly List<Object> fdestroy = new List<Object>();
		static readonly List<Behaviour> fstartQueue = new List<Behaviour>();
		static int fload = -1;
		static GameObject fmouseTarget;

		// ---- host API ----

		/// <summary>At the end of the current frame every scene object is destroyed (OnDisable, OnDestroy), then sceneBuilder(i) runs.</summary>
		public static void loadScene(int i)
		{
			fload = i;
		}

		/// <summary>Instantiates the prefab Resources.Load(resource) as a scene root KEEPING its name;
		/// Awake/OnEnable run after the whole tree is built.</summary>
		public static GameObject spawn(string resource)
		{
			return Instancer.instantiate((GameObject)Resources.Load(resource), null, null, true);
		}

		/// <summary>The scene's root objects (active or not).</summary>
		public static IEnumerable<GameObject> roots()
		{
			return sceneRoots();
		}

		/// <summary>Runs n frames.</summary>
		public static void frames(int n)
		{
			for (int i = 0; i < n; i++)
				frame();
		}

		/// <summary>One frame: input events, Start for new behaviours, Update, coroutines, end-of-frame destroys, a pending scene load.</summary>
		public static void frame()
		{
			fframe++;
			Time.ftime = fframe * (double)frameTime;
			Input.fkeys.Clear();
			Input.fkeys.AddRange(Input.fpendingKeys);
			Input.fpendingKeys.Clear();
			runStarts();
			mouseEvents();
			runStarts();
			runUpdates();
			Coroutines.run();
			runDestroys();
			Input.fkeys.Clear();
			if (fload >= 0)
				doLoad();
		}

		/// <summary>Clears everything (tests): destroys the scene (OnDisable, OnDestroy), forgets pending work,
		/// loaded resources and the PlayerPrefs read; time and frames start again from 0.</summary>
		public static void reset()
		{
			destroyScene();
			fdestroy.Clear();
			fstartQueue.Clear();
			Coroutines.frunning.Clear();
			fload = -1;
			fmouseTarget = null;
			fframe = 0;
			Time.ftime = 0;
			quit = false;
			errors.Clear();
			Input.clear();
			Resources.clear();
			PlayerPrefs.unload();
		}

		// ---- scene bookkeeping ----

		internal static List<GameObject> sceneRoots()
		{
			froots.RemoveAll(g => g.fdestroyed);
			return new List<GameObject>(froots);
		}

		internal static void addRoot(GameObject g)
		{
			if (indexOf(froots, g) < 0)
				froots.Add(g);
		}

		internal static void removeRoot(GameObject g)
		{
			remove(froots, g);
		}

		/// <summary>List lookups by reference (Object.Equals counts destroyed objects equal, as the engine's does).</summary>
		internal static int indexOf<T>(List<T> l, T x) where T : class
		{
			for (int i = 0; i < l.Count; i++)
				if (ReferenceEquals(l[i], x))
					return i;
			return -1;
		}

		internal static void remove<T>(List<T> l, T x) where T : class
		{
			int i = indexOf(l, x);
			if (i >= 0)
				l.RemoveAt(i);
		}

		internal static void queueDestroy(Object o)
		{
			if ((object)o == null || o.fdestroyed)
				return;
			if (indexOf(fdestroy, o) < 0)
				fdestroy.Add(o);
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo> fmethods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The parameterless method of that name (any access, declared on the type or a base), or null.</summary>
		internal static MethodInfo message(Type t, string name)
		{
			MethodInfo m;
			if (fmethods.TryGetValue((t, name), out m))
				return m;
			for (Type k = t; k != null && k != typeof(Behaviour) && k != typeof(MonoBehaviour); k = k.BaseType) {
				m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					break;
			}
			fmethods[(t, name)] = m;
			return m;
		}

		/// <summary>Sends a message; an IEnumerator result (e.g. IEnumerator Start) runs as a coroutine. Exceptions are logged.</summary>
		internal static void send(Behaviour b, string name)
		{
			MethodInfo m = message(b.GetType(), name);
			if (m == null)
				return;
			object r;
			try {
				r = m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				logException(e);
				return;
			}
			IEnumerator routine = r as IEnumerator;
			if (routine != null && b is MonoBehaviour)
				Coroutines.start((MonoBehaviour)b, routine);
		}

		/// <summary>Records and prints an exception thrown by game code (a reflection call's by its inner one).</summary>
		public static void logException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			errors.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		/// <summary>The behaviours of the subtree, depth first (only of objects active in the hierarchy when activeOnly).</summary>
		internal static List<Behaviour> behaviours(GameObject g, bool activeOnly)
		{
			List<Behaviour> l = new List<Behaviour>();
			collect(g, activeOnly, l);
			return l;
		}

		static void collect(GameObject g, bool activeOnly, List<Behaviour> l)
		{
			if (activeOnly && !g.factive)
				return;
			foreach (Component c in g.fcomponents)
				if (c is Behaviour)
					l.Add((Behaviour)c);
			foreach (Transform t in g.ftransform.fchildren)
				collect(t.fgameObject, activeOnly, l);
		}

		/// <summary>Awake (once) then OnEnable (when enabled) for each; they queue for Start.</summary>
		internal static void awaken(List<Behaviour> list)
		{
			foreach (Behaviour b in list) {
				if (b.fdestroyed || !b.fgameObject.live)
					continue;
				if (!b.fawake) {
					b.fawake = true;
					send(b, "Awake");
					if (b.fdestroyed || !b.fgameObject.live)
						continue;
				}
				if (b.enabled && !b.fon) {
					b.fon = true;
					send(b, "OnEnable");
					if (!b.fstarted && indexOf(fstartQueue, b) < 0)
						fstartQueue.Add(b);
				}
			}
		}

		static void disable(List<Behaviour> list)
		{
			HashSet<Behaviour> hosts = new HashSet<Behaviour>(ReferenceEqualityComparer.Instance);
			foreach (Behaviour b in list) {
				hosts.Add(b);
				if (b.fon) {
					b.fon = false;
					send(b, "OnDisable");
				}
			}
			Coroutines.stopFor(hosts);
		}

		/// <summary>After g's active state or parent changed: OnEnable/OnDisable for what became (in)active.</summary>
		internal static void activationChanged(GameObject g, bool was)
		{
			bool now = g.live;
			if (was == now)
				return;
			if (now)
				awaken(behaviours(g, true));
			else
				disable(behaviours(g, false));
		}

		internal static void enabledChanged(Behaviour b)
		{
			if (b.fgameObject == null || !b.fgameObject.live)
				return;
			if (b.enabled)
				awaken(new List<Behaviour> { b });
			else if (b.fon) {
				b.fon = false;
				send(b, "OnDisable");
			}
		}

		// ---- the frame's phases ----

		static void runStarts()
		{
			for (int round = 0; round < 100 && fstartQueue.Count > 0; round++) {
				List<Behaviour> q = new List<Behaviour>(fstartQueue);
				fstartQueue.Clear();
				bool any = false;
				foreach (Behaviour b in q) {
					if (b.fdestroyed || b.fstarted)
						continue;
					if (!b.isActiveAndEnabled) {
						if (b.fon)
							fstartQueue.Add(b);
						continue;
					}
					b.fstarted = true;
					any = true;
					send(b, "Start");
				}
				if (!any)
					break;
			}
		}

		static void runUpdates()
		{
			List<Behaviour> all = new List<Behaviour>();
			foreach (GameObject r in sceneRoots())
				collect(r, true, all);
			foreach (Behaviour b in all) {
				if (!b.fstarted || b.fdestroyed || !b.isActiveAndEnabled)
					continue;
				if (message(b.GetType(), "Update") != null)
					send(b, "Update");
			}
		}

		static GameObject underMouse()
		{
			Camera cam = Camera.main;
			if (cam == null)
				return null;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000f) && hit.collider != null)
				return hit.collider.gameObject;
			return null;
		}

		static void sendMouse(GameObject g, string name)
		{
			if (g == null || !g.live)
				return;
			foreach (Component c in g.fcomponents.ToArray())
				if (c is MonoBehaviour && !c.fdestroyed)
					send((Behaviour)c, name);
		}

		static void mouseEvents()
		{
			List<KeyValuePair<Input.MouseEvent, Vector3>> events = new List<KeyValuePair<Input.MouseEvent, Vector3>>(Input.fmouse);
			Input.fmouse.Clear();
			foreach (KeyValuePair<Input.MouseEvent, Vector3> e in events) {
				Input.mousePosition = e.Value;
				if (e.Key == Input.MouseEvent.Down) {
					fmouseTarget = underMouse();
					sendMouse(fmouseTarget, "OnMouseDown");
				} else {
					sendMouse(fmouseTarget, "OnMouseUp");
					fmouseTarget = null;
				}
			}
		}

		/// <summary>OnDisable (if on) then OnDestroy (if awake) for the behaviours of the subtree; all of it marked destroyed.</summary>
		static void destroyTree(GameObject g)
		{
			List<Behaviour> list = behaviours(g, false);
			disable(list);
			foreach (Behaviour b in list)
				if (b.fawake && !b.fdestroyed)
					send(b, "OnDestroy");
			markDestroyed(g);
		}

		static void markDestroyed(GameObject g)
		{
			g.fdestroyed = true;
			foreach (Component c in g.fcomponents)
				c.fdestroyed = true;
			foreach (Transform t in g.ftransform.fchildren)
				markDestroyed(t.fgameObject);
		}

		static void runDestroys()
		{
			for (int round = 0; round < 100 && fdestroy.Count > 0; round++) {
				List<Object> list = new List<Object>(fdestroy);
				fdestroy.Clear();
				foreach (Object o in list) {
					if (o.fdestroyed)
						continue;
					GameObject g = o as GameObject;
					if (g != null) {
						destroyTree(g);
						Transform p = g.ftransform.fparent;
						if (p != null)
							remove(p.fchildren, g.ftransform);
						else
							remove(froots, g);
					} else
						o.fdestroyed = true;
				}
			}
		}

		static void destroyScene()
		{
			foreach (GameObject g in sceneRoots())
				if (!g.fdestroyed)
					destroyTree(g);
			froots.Clear();
		}

		static void doLoad()
		{
			int i = fload;
			fload = -1;
			destroyScene();
			fdestroy.Clear();
			fmouseTarget = null;
			sceneBuilder(i);
		}
	}
}
