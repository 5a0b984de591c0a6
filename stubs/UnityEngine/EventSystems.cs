// Stand-in for the Unity UI event system (UnityEngine.EventSystems): the pointer hit test over screen canvases.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem)
		{
		}

		/// <summary>Screen position in pixels, origin at the bottom-left corner.</summary>
		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	/// <summary>
	/// RaycastAll finds the UI objects under the pointer. Rules:
	/// - only screen canvases count: a Canvas on a scene root object that also carries an enabled
	///   GraphicRaycaster (a Canvas deeper in the scene is world-space and is not hit here);
	/// - a hit is an active object under such a canvas with an enabled Graphic (Image, Text) whose
	///   raycastTarget is true and whose screen rectangle (positive size) contains the point;
	/// - an element's rectangle: its centre is the sum of anchoredPosition (localPosition for a
	///   plain Transform) from the canvas down, each step scaled by the localScale of the objects
	///   above it; its size is sizeDelta times the localScale of itself and its parents. The canvas
	///   itself is centred on the screen and scaled by Screen.width / its sizeDelta.x;
	/// - results are topmost first: the reverse of drawing order, which is hierarchy order (parent
	///   before children, siblings by index, scene roots in order).
	/// </summary>
	public class EventSystem : MonoBehaviour
	{
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			List<GameObject> drawn = new List<GameObject>();
			foreach (GameObject root in Engine.roots()) {
				if (!root.activeInHierarchy)
					continue;
				Canvas canvas = root.GetComponent(typeof(Canvas)) as Canvas;
				GraphicRaycaster raycaster = root.GetComponent(typeof(GraphicRaycaster)) as GraphicRaycaster;
				RectTransform rt = root.transform as RectTransform;
				if (canvas == null || !canvas.enabled || raycaster == null || !raycaster.enabled || rt == null || rt.sizeDelta.x <= 0)
					continue;
				float k = Screen.width / rt.sizeDelta.x;
				Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
				collect(root.transform, centre, new Vector2(k, k), eventData.position, drawn);
			}
			for (int i = drawn.Count - 1; i >= 0; i--)
				raycastResults.Add(new RaycastResult { gameObject = drawn[i] });
		}

		/// <summary>
		/// t's centre is at centre (screen pixels) and scale converts its local units to pixels.
		/// </summary>
		private static void collect(Transform t, Vector2 centre, Vector2 scale, Vector2 point, List<GameObject> drawn)
		{
			Graphic g = t.GetComponent(typeof(Graphic)) as Graphic;
			RectTransform rt = t as RectTransform;
			if (g != null && g.enabled && g.raycastTarget && rt != null) {
				float w = Math.Abs(rt.sizeDelta.x * scale.x);
				float h = Math.Abs(rt.sizeDelta.y * scale.y);
				if (w > 0 && h > 0 && Math.Abs(point.x - centre.x) <= w / 2 && Math.Abs(point.y - centre.y) <= h / 2)
					drawn.Add(t.gameObject);
			}
			for (int i = 0; i < t.childCount; i++) {
				Transform c = t.GetChild(i);
				if (!c.gameObject.activeSelf)
					continue;
				Vector2 p = c is RectTransform crt ? crt.anchoredPosition : new Vector2(c.localPosition.x, c.localPosition.y);
				Vector3 s = c.localScale;
				collect(c, new Vector2(centre.x + p.x * scale.x, centre.y + p.y * scale.y), new Vector2(scale.x * s.x, scale.y * s.y), point, drawn);
			}
		}
	}
}
