using System;
using UnityEngine;

/// <summary>
/// The loading half of TTile: a tile is the texture of that name, 32x32 pixels.
/// </summary>
public partial class TTile
{
	const int size = 32;

	/// <summary>
	/// Reads the pixels of the texture resource name. A missing texture, or one of another size,
	/// gives a transparent tile, so every tile holds size*size pixels.
	/// </summary>
	public TTile(string name)
	{
		this.name = name;
		passable = true;
		Texture2D tex = Resources.Load(name) as Texture2D;
		if(tex != null)
			pixels = tex.GetPixels();
		if(pixels == null || pixels.Length != size * size)
			pixels = new Color[size * size];
	}
}
