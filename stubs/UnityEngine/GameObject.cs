// Stand-in for the Unity engine (UnityEngine): GameObject (names, tags, active flags, components, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform ftransform;
		internal readonly List<Component> fcomponents = new List<Component>();
		internal bool factive = true;
		/// <summary>Part of a loaded asset (a prefab): not in the scene, gets no messages.</summary>
		internal bool fasset;
		string ftag = "Untagged";

		public GameObject(string name) : this(name, false, false)
		{
		}

		internal GameObject(string name, bool asset, bool rect)
		{
			this.name = name;
			fasset = asset;
			ftransform = rect ? new RectTransform() : new Transform();
			ftransform.fgameObject = this;
			fcomponents.Add(ftransform);
			if (!asset)
				Engine.addRoot(this);
		}

		public Transform transform { get { return ftransform; } }

		public string tag
		{
			get { return ftag; }
			set { ftag = value ?? "Untagged"; }
		}

		public bool activeSelf { get { return factive; } }

		/// <summary>Active itself and all its parents active.</summary>
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = ftransform; t != null; t = t.fparent)
					if (!t.fgameObject.factive)
						return false;
				return true;
			}
		}

		/// <summary>In the scene (not an asset, not destroyed) and active in the hierarchy.</summary>
		internal bool live { get { return !fasset && !fdestroyed && activeInHierarchy; } }

		/// <summary>Sets the active flag; objects that become (in)active get OnEnable (Awake first, once) / OnDisable.</summary>
		public void SetActive(bool value)
		{
			if (factive == value)
				return;
			bool was = live;
			factive = value;
			Engine.activationChanged(this, was);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in fcomponents)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in fcomponents)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> l = new List<Component>();
			foreach (Component c in fcomponents)
				if (type.IsInstanceOfType(c))
					l.Add(c);
			return l.ToArray();
		}

		/// <summary>The components of the type on this object and its descendants (depth first);
		/// inactive ones only when includeInactive.</summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> l = new List<Component>();
			collect(type, includeInactive, l);
			return l.ToArray();
		}

		void collect(Type type, bool includeInactive, List<Component> l)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in fcomponents)
				if (type.IsInstanceOfType(c))
					l.Add(c);
			foreach (Transform t in ftransform.fchildren)
				t.fgameObject.collect(type, includeInactive, l);
		}

		/// <summary>Adds a new component of the type (Awake/OnEnable at once when the object is active in the scene).</summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.fgameObject = this;
			fcomponents.Add(c);
			if (live && c is Behaviour)
				Engine.awaken(new List<Behaviour> { (Behaviour)c });
			return c;
		}

		/// <summary>The first active scene object with the name (depth first from the roots; the game gives
		/// plain names, no paths), or null.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject root in Engine.sceneRoots()) {
				GameObject g = find(root, name);
				if (g != null)
					return g;
			}
			return null;
		}

		static GameObject find(GameObject g, string name)
		{
			if (!g.factive || g.fdestroyed)
				return null;
			if (g.name == name)
				return g;
			foreach (Transform t in g.ftransform.fchildren.ToArray()) {
				GameObject r = find(t.fgameObject, name);
				if (r != null)
					return r;
			}
			return null;
		}
	}
}
