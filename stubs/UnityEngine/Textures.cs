// Stand-in for the Unity engine (UnityEngine): textures held as plain pixel arrays in memory (nothing is drawn).
using System;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGBA32 = 4
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1
	}

	public class Texture : Object
	{
		private int fwidth;
		private int fheight;
		private FilterMode ffilterMode = FilterMode.Bilinear;

		protected Texture()
		{
		}

		public int width
		{
			get { return fwidth; }
		}

		public int height
		{
			get { return fheight; }
		}

		public FilterMode filterMode
		{
			get { return ffilterMode; }
			set { ffilterMode = value; }
		}

		protected void setSize(int w, int h)
		{
			fwidth = w;
			fheight = h;
		}
	}

	/// <summary>
	/// Pixels are kept row by row from the bottom-left corner, as the engine orders them. A new
	/// texture is transparent black. Apply() has nothing to upload.
	/// </summary>
	public class Texture2D : Texture
	{
		private Color[] fpixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			setSize(width, height);
			fpixels = new Color[width * height];
		}

		/// <summary>A copy of all width*height pixels.</summary>
		public Color[] GetPixels()
		{
			return (Color[])fpixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(0, 0, width, height, colors);
		}

		/// <summary>
		/// Writes a block of blockWidth*blockHeight pixels (row by row from the bottom) at x, y; a
		/// block outside the texture or a short array is refused, as in the engine.
		/// </summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
				throw new ArgumentException("Texture rectangle is out of bounds (" + x + "," + y + " " + blockWidth + "x" + blockHeight + " in " + width + "x" + height + ")");
			if (colors.Length < blockWidth * blockHeight)
				throw new ArgumentException("Array size must be at least width*height (" + colors.Length + " < " + blockWidth * blockHeight + ")");
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(colors, row * blockWidth, fpixels, (y + row) * width + x, blockWidth);
		}

		public void Apply()
		{
		}
	}
}
