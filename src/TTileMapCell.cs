/*
 * One map cell holding a stack of tiles and the objects on it. Its pixels are the tiles blended in
 * order, recomputed lazily after Add marks them dirty. moveIn and moveOut notify occupants and the
 * mover both ways. toJSON writes coordinates and tile names in the form the JSON constructor reads
 * back.
 */
using UnityEngine;
using System.Collections.Generic;

[System.SerializableAttribute]
public class TTileMapCell : object
{
	bool need_pixels_recalc;
	Color[] fpixels;
	List<TTile> tiles;
	public List<TTileMapObject> objects;
	public bool passable;
	public TPoint coords;
	public virtual void setTiles(List<TTile> data)
	{
	}
	public virtual void Add(TTile t)
	{
		// A tile already present is ignored, so each tile appears once.
		if((tiles.IndexOf(t)) >= 0)
			return;
		tiles.Add(t);
		need_pixels_recalc = true;
	}
	public virtual Color[] pixels()
	{
		if(need_pixels_recalc)
			recalcPixels();
		return fpixels;
	}
	public virtual void recalcPixels()
	{
		// With no tiles, fpixels stays as it was and the dirty flag stays set.
		if(tiles.Count == 0)
			return;
		// The first tile's pixels are cloned so blending never changes the shared TTile array.
		fpixels = (Color[])tiles[0].pixels.Clone();
		for(int i=1;i<tiles.Count;i++)
		{
			Color[] c = tiles[i].pixels;
			for(int j=0;j<c.Length;j++)
			{
				// Each later tile is blended over by its own alpha: alpha 1 replaces the pixel,
				// 0.5 lands halfway, 0 keeps it.
				fpixels[j] = Color.Lerp(fpixels[j], c[j], c[j].a);
			}
		}
		need_pixels_recalc = false;
	}
	public virtual void moveIn(TTileMapObject o)
	{
		if(objects.IndexOf(o)>=0)
			return ;
		// Occupants are notified before o is added, so o never gets its own enter events; position
		// is set last.
		foreach(TTileMapObject o2 in objects)
			o2.onEnter(o);
		foreach(TTileMapObject o2 in objects)
			o.onIEnter(o2);
		objects.Add(o);
		o.position = this;
	}
	public virtual void moveOut(TTileMapObject o)
	{
		if(objects.IndexOf(o)< 0)
			return ;
		foreach(TTileMapObject o2 in objects)
			o2.onLeave(o);
		foreach(TTileMapObject o2 in objects)
			o.onILeave(o2);
		objects.Remove(o);
	}
	public virtual void recalcPassable()
	{
		// Passable only if every tile is; a cell with no tiles ends up passable.
		passable = false;
		foreach(TTile t in tiles)
			if(!(t.passable))
				return ;
		passable = true;
	}
	public override string ToString()
	{
		return toJSON().ToString();
	}
	public virtual JSONObject toJSON()
	{
		// Produces {"x":..,"y":..,"tiles":[names]}.
		JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
		j.SetField("x",coords.x);
		j.SetField("y",coords.y);
		JSONObject t = new JSONObject(JSONObject.Type.ARRAY);
		foreach(TTile tile in tiles)
			t.Add(new JSONObject(JSONObject.Type.STRING) {str = tile.name});
		j.SetField("tiles",t);
		return j;
	}
	public TTileMapCell(JSONObject j) : base()
	{
		need_pixels_recalc = true;
		tiles = new List<TTile>();
		objects = new List<TTileMapObject>();
		coords = new TPoint((int)j["x"].n, (int)j["y"].n);
		foreach(JSONObject t in j["tiles"].list)
			Add(TTile.Get(t.str));
	}
	public TTileMapCell(TPoint position) : base()
	{
		need_pixels_recalc = true;
		tiles = new List<TTile>();
		objects = new List<TTileMapObject>();
		coords = position;
	}
	public TTileMapCell(int x, int y) : base()
	{
		need_pixels_recalc = true;
		tiles = new List<TTile>();
		objects = new List<TTileMapObject>();
		coords = new TPoint(x,y);
	}
}
