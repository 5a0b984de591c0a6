// Stand-in for the Unity engine (UnityEngine): an orthographic camera looking straight down on the XZ plane.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Every camera is orthographic and looks straight down (-Y), whatever its rotation, as the
	/// game's cameras do: the battle field and the tile map lie in the XZ plane below it (TUI puts
	/// the camera at y = 8 over the field). Its view is centred on its position: screen x grows
	/// with world x, screen y with world z, and 2 * orthographicSize world units fill the screen
	/// height (Screen.height / (2 * orthographicSize) pixels per unit). The screen is Screen.width x
	/// Screen.height with the origin at the bottom-left corner. Camera.main is the first enabled
	/// Camera on an active object tagged "MainCamera", in hierarchy order.
	/// </summary>
	public class Camera : Behaviour
	{
		[SerializeField]
		private bool forthographic = true;
		[SerializeField]
		private float forthographicSize = 5;

		public static Camera main
		{
			get {
				foreach (GameObject root in Engine.roots()) {
					Camera c = find(root.transform);
					if (c != null)
						return c;
				}
				return null;
			}
		}

		private static Camera find(Transform t)
		{
			if (!t.gameObject.activeSelf)
				return null;
			if (t.gameObject.tag == "MainCamera") {
				Camera c = t.GetComponent(typeof(Camera)) as Camera;
				if (c != null && c.enabled)
					return c;
			}
			for (int i = 0; i < t.childCount; i++) {
				Camera c = find(t.GetChild(i));
				if (c != null)
					return c;
			}
			return null;
		}

		/// <summary>Kept for the data; the stand-in always projects orthographically.</summary>
		public bool orthographic
		{
			get { return forthographic; }
			set { forthographic = value; }
		}

		/// <summary>Half the height of the view in world units.</summary>
		public float orthographicSize
		{
			get { return forthographicSize; }
			set { forthographicSize = value; }
		}

		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		private float pixelsPerUnit()
		{
			return Screen.height / (2 * forthographicSize);
		}

		/// <summary>Screen pixels (x, y) of a world point; z is its depth below the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float k = pixelsPerUnit();
			return new Vector3(Screen.width / 2f + (position.x - c.x) * k, Screen.height / 2f + (position.z - c.z) * k, c.y - position.y);
		}

		/// <summary>A ray from the camera's height straight down through the world point under the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			float k = pixelsPerUnit();
			Vector3 origin = new Vector3(c.x + (position.x - Screen.width / 2f) / k, c.y, c.z + (position.y - Screen.height / 2f) / k);
			return new Ray(origin, new Vector3(0, -1, 0));
		}
	}
}
