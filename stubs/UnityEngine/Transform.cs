// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform (hierarchy, local and world placement).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform fparent;
		internal List<Transform> fchildren = new List<Transform>();
		internal Vector3 flocalPosition = Vector3.zero;
		internal Quaternion flocalRotation = Quaternion.identity;
		internal Vector3 flocalScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return fparent; }
			set { SetParent(value, true); }
		}

		public int childCount { get { return fchildren.Count; } }

		public Transform GetChild(int index)
		{
			return fchildren[index];
		}

		public Vector3 localPosition
		{
			get { return flocalPosition; }
			set { flocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return flocalScale; }
			set { flocalScale = value; }
		}

		/// <summary>World position (through the parents' position, rotation and scale).</summary>
		public Vector3 position
		{
			get { return fparent == null ? flocalPosition : fparent.TransformPoint(flocalPosition); }
			set { flocalPosition = fparent == null ? value : fparent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return fparent == null ? flocalRotation : fparent.rotation * flocalRotation; }
			set { flocalRotation = fparent == null ? value : Quaternion.Inverse(fparent.rotation) * value; }
		}

		/// <summary>World scale (the product of the local scales up the chain).</summary>
		public Vector3 lossyScale
		{
			get { return fparent == null ? flocalScale : mul(fparent.lossyScale, flocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * mul(lossyScale, p);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			return div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		}

		/// <summary>Rotates by Euler angles (degrees) about the local axes.</summary>
		public void Rotate(Vector3 eulers)
		{
			flocalRotation = flocalRotation * Quaternion.Euler(eulers);
		}

		static Vector3 mul(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		static float div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		static Vector3 div(Vector3 a, Vector3 b)
		{
			return new Vector3(div(a.x, b.x), div(a.y, b.y), div(a.z, b.z));
		}

		/// <summary>Re-parents keeping the world position, rotation and scale.</summary>
		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == (object)fparent)
				return;
			for (Transform t = p; t != null; t = t.fparent)
				if (t == this) {
					Debug.LogError("SetParent: " + name + " cannot become a child of itself or of its descendant");
					return;
				}
			GameObject go = fgameObject;
			bool was = go.live;
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			if (fparent != null)
				Engine.remove(fparent.fchildren, this);
			else
				Engine.removeRoot(go);
			fparent = p;
			if (p != null)
				p.fchildren.Add(this);
			else if (!go.fasset)
				Engine.addRoot(go);
			if (worldPositionStays) {
				if (p == null) {
					flocalPosition = wp;
					flocalRotation = wr;
					flocalScale = ws;
				} else {
					flocalPosition = p.InverseTransformPoint(wp);
					flocalRotation = Quaternion.Inverse(p.rotation) * wr;
					flocalScale = div(ws, p.lossyScale);
				}
			}
			Engine.activationChanged(go, was);
		}

		/// <summary>A child by name, or a path of names ("a/b/c") through children; inactive ones included.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform c in t.fchildren)
					if (c.fgameObject.name == part) {
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		/// <summary>True for the transform itself and for its descendants.</summary>
		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.fparent)
				if (t == p)
					return true;
			return false;
		}

		public void SetSiblingIndex(int index)
		{
			if (fparent == null) {
				if (fgameObject.fasset || !Engine.remove(Engine.froots, fgameObject))
					return;
				Engine.froots.Insert(System.Math.Max(0, System.Math.Min(index, Engine.froots.Count)), fgameObject);
				return;
			}
			List<Transform> l = fparent.fchildren;
			Engine.remove(l, this);
			l.Insert(System.Math.Max(0, System.Math.Min(index, l.Count)), this);
		}

		/// <summary>Swaps this Transform for a RectTransform in the same place (AddComponent(RectTransform)).</summary>
		internal void becomeRect()
		{
			RectTransform r = new RectTransform();
			GameObject go = fgameObject;
			r.fgameObject = go;
			r.fparent = fparent;
			r.fchildren = fchildren;
			r.flocalPosition = flocalPosition;
			r.flocalRotation = flocalRotation;
			r.flocalScale = flocalScale;
			foreach (Transform c in fchildren)
				c.fparent = r;
			if (fparent != null)
				fparent.fchildren[Engine.indexOf(fparent.fchildren, this)] = r;
			go.fcomponents[Engine.indexOf(go.fcomponents, (Component)this)] = r;
			go.ftransform = r;
			fchildren = new List<Transform>();
			fparent = null;
			fdestroyed = true;
		}
	}

	/// <summary>A UI rectangle: centred on its parent's centre (anchors and pivot in the middle), so
	/// anchoredPosition is the local x, y and sizeDelta the size.</summary>
	public class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		internal Vector2 fsizeDelta = new Vector2(100f, 100f);

		internal RectTransform()
		{
		}

		public Vector2 anchoredPosition
		{
			get { return new Vector2(flocalPosition.x, flocalPosition.y); }
			set { flocalPosition = new Vector3(value.x, value.y, flocalPosition.z); }
		}

		public Vector2 sizeDelta
		{
			get { return fsizeDelta; }
			set { fsizeDelta = value; }
		}

		/// <summary>The rectangle in local space, around the pivot (the centre).</summary>
		public Rect rect
		{
			get { return new Rect(-fsizeDelta.x * 0.5f, -fsizeDelta.y * 0.5f, fsizeDelta.x, fsizeDelta.y); }
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal)
				fsizeDelta.x = size;
			else
				fsizeDelta.y = size;
		}
	}
}
