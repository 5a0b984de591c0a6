// Stand-in for the Unity engine (UnityEngine): renderers, sprites, materials, text meshes and animator controllers as plain data (nothing is drawn).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds what the code sets on a renderer. bounds is the world box of what it shows: the base
	/// (MeshRenderer) has no mesh here, so an empty box at the transform's position.
	/// </summary>
	public class Renderer : Component
	{
		[SerializeField]
		private int fsortingOrder;
		[SerializeField]
		private int fsortingLayerID;
		private Material fmaterial;

		public int sortingOrder
		{
			get { return fsortingOrder; }
			set { fsortingOrder = value; }
		}

		public int sortingLayerID
		{
			get { return fsortingLayerID; }
			set { fsortingLayerID = value; }
		}

		/// <summary>This renderer's own material, made on first use (as the engine instantiates one).</summary>
		public Material material
		{
			get {
				if (fmaterial == null)
					fmaterial = new Material();
				return fmaterial;
			}
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		/// <summary>The transform's world scale, without signs.</summary>
		internal static Vector3 worldScale(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	/// <summary>
	/// bounds: the sprite's bounds scaled by the transform's scale chain and moved to its position
	/// (rotation ignored); an empty box at the position when there is no sprite.
	/// </summary>
	public class SpriteRenderer : Renderer
	{
		[SerializeField]
		private Sprite fsprite;
		[SerializeField]
		private Color fcolor = Color.white;

		public Sprite sprite
		{
			get { return fsprite; }
			set { fsprite = value; }
		}

		public Color color
		{
			get { return fcolor; }
			set { fcolor = value; }
		}

		public override Bounds bounds
		{
			get {
				if (fsprite == null)
					return base.bounds;
				Bounds b = fsprite.bounds;
				Vector3 s = worldScale(transform);
				Vector3 c = b.center;
				Vector3 z = b.size;
				return new Bounds(transform.position + new Vector3(c.x * s.x, c.y * s.y, c.z * s.z), new Vector3(z.x * s.x, z.y * s.y, z.z * s.z));
			}
		}
	}

	public class Material : Object
	{
		private Texture fmainTexture;

		internal Material()
		{
		}

		public Texture mainTexture
		{
			get { return fmainTexture; }
			set { fmainTexture = value; }
		}
	}

	/// <summary>
	/// A region of a texture shown at 100 pixels per world unit. pivot is normalised (0.5, 0.5 =
	/// centre); bounds is the sprite's box around its pivot in its own units (depth 0).
	/// </summary>
	public class Sprite : Object
	{
		private const float pixelsPerUnitDefault = 100;

		private Texture2D ftexture;
		private Rect frect;
		private Vector2 fpivot;

		private Sprite()
		{
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			if (texture == null)
				throw new ArgumentNullException("texture");
			Sprite s = new Sprite();
			s.ftexture = texture;
			s.frect = rect;
			s.fpivot = pivot;
			return s;
		}

		public Texture2D texture
		{
			get { return ftexture; }
		}

		public Rect rect
		{
			get { return frect; }
		}

		public Bounds bounds
		{
			get {
				float w = frect.width / pixelsPerUnitDefault;
				float h = frect.height / pixelsPerUnitDefault;
				return new Bounds(new Vector3((0.5f - fpivot.x) * w, (0.5f - fpivot.y) * h, 0), new Vector3(w, h, 0));
			}
		}
	}

	public class TextMesh : Component
	{
		[SerializeField]
		private string ftext = "";
		[SerializeField]
		private Color fcolor = Color.white;

		public string text
		{
			get { return ftext; }
			set { ftext = value; }
		}

		public Color color
		{
			get { return fcolor; }
			set { fcolor = value; }
		}
	}

	/// <summary>Only carried by the Animator; the clips it would hold are the Animator stand-in's fixed rule.</summary>
	public class RuntimeAnimatorController : Object
	{
	}
}
