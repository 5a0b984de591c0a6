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
			set { SetParent(value); }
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

		/// <summary>Re-parents under p (the game always gives one) keeping the world position, rotation and scale.</summary>
		public void SetParent(Transform p)
		{
			if ((object)p == (object)fparent)
				return;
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
			p.fchildren.Add(this);
			flocalPosition = p.InverseTransformPoint(wp);
			flocalRotation = Quaternion.Inverse(p.rotation) * wr;
			flocalScale = div(ws, p.lossyScale);
			Engine.activationChanged(go, was);
		}

		/// <summary>A child by name, or a path of names ("a/b/c") through children; inactive ones included.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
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

		/// <summary>Moves it among its parent's children (the game moves children only).</summary>
		public void SetSiblingIndex(int index)
		{
			List<Transform> l = fparent.fchildren;
			Engine.remove(l, this);
			l.Insert(System.Math.Max(0, System.Math.Min(index, l.Count)), this);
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

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal)
				fsizeDelta.x = size;
			else
				fsizeDelta.y = size;
		}
	}
}
