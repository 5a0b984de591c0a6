/*
 * Holds a width-by-height grid of cells indexed [x, y]. The grid is built either as a default
 * two-tile map or from JSON, and toJSON writes it back as an array of columns. move runs the
 * object's before and after hooks, moves it out of its old cell and into the new one, then asks
 * the render's field to reposition it. For that reason render must already be linked, which
 * TTileMapRender.setMap does. Get returns null for coordinates outside the grid.
 */
using UnityEngine;

[System.Serializable]
public class TTileMap {
	public TTileMapCell[,] cells;
	public int width, height;

	public int tile_size_x, tile_size_y;
	bool initialized;

	public TTileMapRender render;

	public TTileMap(int w, int h){
		// In a fresh instance the flag is false, so the constructor always sets a 32×32 tile size.
		if(!initialized){
			tile_size_x = 32;
			tile_size_y = 32;
			initialized = true;
		}
		setMapSize(w, h);

		for(int i = 0; i < w; i++)
			for(int j = 0; j < h; j++){
				TTileMapCell c = new TTileMapCell(i, j);
				cells[i, j] = c;
				c.Add(TTile.Get("tex_grass_1"));
                c.Add(TTile.Get("tex_test2"));
				
			}
	}

	public TTileMap(JSONObject j){
		if(!initialized){
			tile_size_x = 32;
			tile_size_y = 32;
			initialized = true;
		}

		setMapSize((int)j["width"].n, (int)j["height"].n);

		foreach(JSONObject col in j["cells"].list){
			foreach(JSONObject cell in col.list){
				TTileMapCell c = new TTileMapCell(cell);
				// Each cell goes to its own stored coordinates, so entry order does not matter,
				// but those coordinates must lie within width and height.
				cells[c.coords.x, c.coords.y] = c;
			}
		}
	}

	public virtual void move(TTileMapObject o, TTileMapCell cell){
		if(o.position != null){
			o.onBeforeMove();
			o.position.moveOut(o);
		}
		if(cell != null){
			cell.moveIn(o);
			o.onAfterMove();
		} else {
			// Passing a null cell takes the object off the map, and updateObjectPosition then
			// hides it.
			o.position = null;
		}

		render.field.updateObjectPosition(o);
	}

	public virtual TTileMapCell Get(int x, int y) {
		if(x < 0 || y < 0 || x >= width || y >= height)
			return null;
		return cells[x, y];
	}

	public virtual TTileMapCell Get(TPoint p) {
		return Get(p.x, p.y);
	}

	public virtual void setTileSize(int x, int y){
		this.tile_size_x = x;
		this.tile_size_y = y;
	}

	public virtual JSONObject toJSON(){
		JSONObject j = new JSONObject (JSONObject.Type.OBJECT);
		j.SetField("width", width);
		j.SetField("height", height);
		JSONObject cs = new JSONObject(JSONObject.Type.ARRAY);
		// The outer array holds columns (x) and the inner arrays hold rows (y), matching the
		// nested loops of the JSON constructor.
		for (int i = 0; i < width; i++) {
			JSONObject cc = new JSONObject(JSONObject.Type.ARRAY);
			for (int k = 0; k < height; k++) {
				cc.Add(cells[i, k].toJSON());
			}
			cs.Add (cc);
		}
		j.SetField("cells", cs);
		return j;
	}

	void setMapSize (int w, int h) {
		cells = new TTileMapCell[w, h];
		width = w;
		height = h;
	}
}
