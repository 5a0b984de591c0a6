// Stand-in for the Unity engine's physics (UnityEngine): colliders as axis-aligned boxes and the ray cast against them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Every collider (BoxCollider, MeshCollider alike) is an axis-aligned box: its centre is the
	/// transform's world position plus center, its size is size (default 1 x 0.1 x 1, a flat tile in
	/// the XZ plane); center and size are in local units, times the world scale (lossyScale).
	/// Rotation is ignored.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 0.1f, 1);

		internal void box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = Renderer.worldScale(transform);
			Vector3 half = new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
			Vector3 p = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			min = new Vector3(p.x - half.x, p.y - half.y, p.z - half.z);
			max = new Vector3(p.x + half.x, p.y + half.y, p.z + half.z);
		}
	}

	/// <summary>The same box as any Collider (the stand-in keeps no mesh).</summary>
	public class MeshCollider : Collider
	{
	}

	public class BoxCollider : Collider
	{
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest collider on an active object that the ray enters within maxDistance
		/// (a ray starting inside a box does not hit that box, as in the engine).
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 o = ray.origin;
			Vector3 d = ray.direction;
			float best = float.PositiveInfinity;
			Collider found = null;
			List<Collider> all = new List<Collider>();
			foreach (GameObject root in Engine.roots())
				gather(root.transform, all);
			foreach (Collider c in all) {
				c.box(out Vector3 min, out Vector3 max);
				if (enter(o, d, min, max, out float t) && t <= maxDistance && t < best) {
					best = t;
					found = c;
				}
			}
			if (found == null)
				return false;
			hitInfo.collider = found;
			hitInfo.point = new Vector3(o.x + d.x * best, o.y + d.y * best, o.z + d.z * best);
			return true;
		}

		private static void gather(Transform t, List<Collider> all)
		{
			if (!t.gameObject.activeSelf)
				return;
			foreach (Component c in t.gameObject.GetComponents(typeof(Collider)))
				all.Add((Collider)c);
			for (int i = 0; i < t.childCount; i++)
				gather(t.GetChild(i), all);
		}

		/// <summary>Slab test: the distance t >= 0 at which the ray enters the box.</summary>
		private static bool enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (ds[i] == 0) {
					if (os[i] < mins[i] || os[i] > maxs[i]) {
						t = 0;
						return false;
					}
					continue;
				}
				float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
				if (a > b) {
					float x = a;
					a = b;
					b = x;
				}
				near = Math.Max(near, a);
				far = Math.Min(far, b);
			}
			t = near;
			return near <= far && near >= 0;
		}
	}
}
