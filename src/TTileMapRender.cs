/*
 * Draws the visible part of the tile map into one of two textures each frame and shows the result
 * on a screen mesh. The drawn area is centred on the tile under the camera. The textures are used
 * in turn, and each frame the chosen one is cleared from a prefilled colour array before every
 * visible cell's pixels are copied in. Start fits the camera and the render area to the screen
 * aspect. setRenderSize must run before render, because it creates the textures and the clear
 * array.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TTileMapRender : MonoBehaviour {
	Texture2D[] buffer = new Texture2D[2];
	int current_buffer = 0;
	Color[]  clean_array;

	[System.NonSerialized]
	public int width, height, render_texture_w, render_texture_h;
	public TTileMapGamefield field;
	Camera cam;
	[System.NonSerialized]
	public TTileMap map;

	float map_size_x, map_size_y;
	public TPoint camera_target;

	public MeshRenderer screen;
	public Color clean_color = Color.black;

	public static TextureFormat texture_format = TextureFormat.RGBA32;
	public static float screen_base_w = 10, screen_base_h = 10;

	public virtual void Awake () {
		// Links the field back to this object so its clicks reach onClick; setMap also links the
		// map to this render so TTileMap.move can reach the field.
		field.render = this;
		setMap(Game.mode.map);
	}

	public virtual IEnumerator Start () {
		cam = (Camera)GetComponent(typeof(Camera));
		float screen_aspect = (1.0f * Screen.width / Screen.height); 
		// The height is scaled by target aspect over actual aspect and never drops below the
		// configured height, so screens narrower than the target show more vertically.
		float camera_h = Config.map_screen_target_camera_height * (Config.map_screen_target_aspect / screen_aspect);
			if(camera_h < Config.map_screen_target_camera_height)
				camera_h = Config.map_screen_target_camera_height;
		cam.orthographicSize = camera_h;
		// Orthographic size is half the view height and one world unit is 100 pixels, so the full
		// view is camera_h × 200 pixels high.
		setRenderSize((int)(camera_h * screen_aspect * 200), (int)(camera_h * 200));
        cameraTo(10, 10);
        yield return null;
        TUIWindows.instance().window(new TUI_message("res").Set("message", render_texture_w.ToString() + " | "+ render_texture_h.ToString()));
    }

	public virtual void Update () {
		render (transform.position);
    }

	public virtual void setMap(TTileMap map){
		this.map = map;

		map_size_x = map.tile_size_x * map.width;
		map_size_y = map.tile_size_y * map.height;
		map.render = this;
	}

	public virtual void cameraTo (TPoint p) {
		transform.position = field.map_point_to_global(p);
		camera_target = p;
	}

	public virtual void cameraTo(int x, int y){
		cameraTo(new TPoint(x, y));
	}

	public virtual void onClick(TTileMapCell c){
		cameraTo (c.coords);
		Debug.Log(c.ToString());
	}

	public virtual void onLongClick(TTileMapCell c){
	}

	public virtual void setRenderSize(int w, int h){
		// Two margin tiles are added and the count is rounded up to even, so render's width/2
		// splits equally around the centre: w 1000, 32-pixel tiles → 31 + 2 = 33 → 34 tiles, 1088
		// pixels.
		width = w / map.tile_size_x + 2;
		height = h / map.tile_size_y + 2;
		if(width % 2 != 0)
			width += 1;
		if(height % 2 != 0)
			height += 1;
		render_texture_w = width * map.tile_size_x;
		render_texture_h = height * map.tile_size_y;
		// Scales the screen mesh so that each texture pixel covers 1/100 of a world unit, relative
		// to the mesh's base size.
		screen.transform.localScale = new Vector3(render_texture_w / screen_base_w /100, 1, render_texture_h/ screen_base_h /100 );
		current_buffer = 0;
		for(int i = 0; i < buffer.Length; i++){
			// Old textures are destroyed before new ones are made, because resizing recreates both
			// buffers.
			if(buffer[i] != null)
				GameObject.Destroy(buffer[i]);
			buffer[i] = new Texture2D(render_texture_w, render_texture_h, texture_format, false);
			buffer[i].filterMode = FilterMode.Point;
		}
		setClearColor(clean_color);
	}

	public virtual void setClearColor(Color c){
		clean_color = c;
		// Buffer 0's pixels are copied only to get an array of the right length, which is then
		// filled with the clear colour so that each frame can be cleared with one SetPixels call.
		clean_array = (Color[]) buffer[0].GetPixels().Clone();
		for(int i = 0; i < clean_array.Length; i++)
			clean_array[i] = c;
	}

	public virtual void render (float x, float y) {
		render (new Vector3 (x, 0, y));
	}

	public virtual void render (TPoint p) {
		Vector3 pv = field.map_point_to_global(p);
		pv.x += map.tile_size_x / 2f;
		pv.z -= map.tile_size_y / 2f;
		render (pv);
	}
	
	public virtual void render (Vector3 p) {
		// Uses the other texture from the one shown last frame.
		current_buffer++;
		if(current_buffer >= buffer.Length)
			current_buffer = 0;

		Texture2D result = buffer[current_buffer];
		result.SetPixels (clean_array);
		TPoint tp = field.global_to_map_point(p);

		int mapw = map.width - 1;
		int maph = map.height - 1;
		// The window covers width × height tiles around the tile under p, with the end bounds
		// excluded.
		int start_x = tp.x - width/ 2;
		int end_x = tp.x + width/ 2;
		int start_y = tp.y - height/ 2;
		int end_y = tp.y + height/ 2;

		// The x offset starts one tile before zero because it is advanced at the top of each
		// column. The y offset starts at the texture's top and is lowered before each draw, so map
		// rows run downward in the texture.
		int temp_x = -map.tile_size_x;
		int temp_y = map.tile_size_y * (end_y-start_y);
		int temp_y2 = temp_y;
		
		for (int i = start_x; i < end_x; i++) {
			temp_x += map.tile_size_x;
			// Tiles outside the map are skipped only after their offset has advanced, so the tiles
			// that are drawn keep their place in the window.
			if(i < 0 || i > mapw)
				continue;
			for (int j = start_y; j < end_y; j++) {
				temp_y2 -= map.tile_size_y;
				if(j < 0 || j > maph)
					continue;
				
				result.SetPixels (temp_x, temp_y2, map.tile_size_x, map.tile_size_y, map.cells [i, j].pixels ());
			}
			// Resets the vertical offset for the next column.
			temp_y2 = temp_y;
		}
		result.Apply ();
		screen.material.mainTexture = result;
		// Offsets the screen by the difference between the tile's world origin and p, so positions
		// between tile origins shift the image instead of snapping a whole tile. The z difference
		// is copied into local y.
		Vector3 shift = (field.map_point_to_global (tp) - p);
		shift.y = shift.z;
		shift.z = 0.5f;
		screen.transform.localPosition = shift;
	}
}
