// Stand-in for the Unity UI package (UnityEngine.UI): graphics, buttons, input fields and canvases as plain data (nothing is drawn).
using System;

namespace UnityEngine.UI
{
	/// <summary>
	/// A drawn UI element. raycastTarget marks it as hit by EventSystem.RaycastAll.
	/// </summary>
	public class Graphic : MonoBehaviour
	{
		[SerializeField]
		private Color fcolor = Color.white;
		[SerializeField]
		private bool fraycastTarget = true;

		public Color color
		{
			get { return fcolor; }
			set { fcolor = value; }
		}

		public bool raycastTarget
		{
			get { return fraycastTarget; }
			set { fraycastTarget = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	/// <summary>
	/// preferredWidth/Height are measured without wrapping: the longest line is fontSize/2 per
	/// character wide, and each line is fontSize * 1.15 high (an empty text measures 0 x 0).
	/// </summary>
	public class Text : Graphic
	{
		[SerializeField]
		private string ftext = "";
		[SerializeField]
		private int ffontSize = 14;

		public string text
		{
			get { return ftext; }
			set { ftext = value ?? ""; }
		}

		public int fontSize
		{
			get { return ffontSize; }
			set { ffontSize = value; }
		}

		public float preferredWidth
		{
			get {
				int longest = 0;
				foreach (string line in ftext.Split('\n'))
					longest = Math.Max(longest, line.TrimEnd('\r').Length);
				return longest * ffontSize * 0.5f;
			}
		}

		public float preferredHeight
		{
			get { return ftext.Length == 0 ? 0 : ftext.Split('\n').Length * ffontSize * 1.15f; }
		}
	}

	public class Image : Graphic
	{
		[SerializeField]
		private Sprite fsprite;
		[SerializeField]
		private float ffillAmount = 1;

		public Sprite sprite
		{
			get { return fsprite; }
			set { fsprite = value; }
		}

		/// <summary>Share shown of a filled image, kept within 0..1.</summary>
		public float fillAmount
		{
			get { return ffillAmount; }
			set { ffillAmount = Math.Clamp(value, 0f, 1f); }
		}

		/// <summary>Sizes the RectTransform to the sprite's pixel size (nothing without a sprite).</summary>
		public void SetNativeSize()
		{
			if (fsprite == null || rectTransform == null)
				return;
			rectTransform.sizeDelta = new Vector2(fsprite.rect.width, fsprite.rect.height);
		}
	}

	public class Selectable : MonoBehaviour
	{
		[SerializeField]
		private bool finteractable = true;

		public bool interactable
		{
			get { return finteractable; }
			set { finteractable = value; }
		}
	}

	/// <summary>
	/// onClick holds the inspector-wired persistent calls and the listeners added in code; whoever
	/// delivers a click (the host) invokes it when the button is active and interactable.
	/// </summary>
	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
		{
		}

		[SerializeField]
		private ButtonClickedEvent fonClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return fonClick; }
			set { fonClick = value; }
		}
	}

	/// <summary>Setting text also shows it in textComponent (the Text child that displays it), if any.</summary>
	public class InputField : Selectable
	{
		[SerializeField]
		private string ftext = "";
		[SerializeField]
		private Text ftextComponent;

		public string text
		{
			get { return ftext; }
			set {
				ftext = value ?? "";
				if (ftextComponent != null)
					ftextComponent.text = ftext;
			}
		}

		public Text textComponent
		{
			get { return ftextComponent; }
			set { ftextComponent = value; }
		}
	}

	/// <summary>Sits on a canvas; the hit test itself is EventSystem.RaycastAll.</summary>
	public class GraphicRaycaster : MonoBehaviour
	{
	}
}

namespace UnityEngine
{
	/// <summary>
	/// Marks the root of a UI tree. A Canvas on a scene root object is a screen canvas: its
	/// RectTransform sizeDelta is its size in canvas units, centred on the screen and scaled by
	/// Screen.width / width. A Canvas deeper in the scene is a world-space canvas.
	/// </summary>
	public class Canvas : Behaviour
	{
	}
}
