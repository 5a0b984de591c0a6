/*
 * Converts between map tile coordinates and world positions on the board. It also turns mouse
 * clicks on its mesh collider into cell clicks that are passed to the render. World coordinates
 * are centred on the map: tile pixels are offset by half the map's pixel size and divided by 100,
 * and map y runs along negative world z.
 */
using UnityEngine;

[System.Serializable]
public class TTileMapGamefield : MonoBehaviour {
	[System.NonSerialized]
	public MeshCollider collide;
	[System.NonSerialized]
	public TTileMap map;
	[System.NonSerialized]
	public TTileMapRender render;

	float map_size_x, map_size_y;

	public virtual void Awake(){
		collide = 	(MeshCollider)GetComponent(typeof(MeshCollider));
		setMap(Game.mode.map);
	}

	public virtual void Start () {
	}

	public virtual void Update () {
	}

	public virtual void updateObjectPosition(TTileMapObject o){
		o.gameObject.SetActive(o.position != null);
		if(o.position == null)
			return;
		Vector3 gf = map_point_to_global(o.position.coords);
		// The object is placed halfway between its cell's origin and the point offset by its model
		// size, so objects larger than one cell sit centred over their footprint.
		Vector3 gb = map_point_to_global(o.position.coords.clone(o.model.size));
		o.transform.position  = Vector3.Lerp(gf, gb, 0.5f);
	}

	public virtual void setMap(TTileMap map){
		this.map = map;

		map_size_x = map.tile_size_x * map.width;
		map_size_y = map.tile_size_y * map.height;
	}

	public virtual Vector3 map_point_to_global (TPoint p) {
		float x = p.x * map.tile_size_x;
		float y = p.y * map.tile_size_y;
		x -= map_size_x / 2;
		y -= map_size_y / 2;
		// Example with 32-pixel tiles on a 10×10 map (320 pixels): tile (5,5) maps to x 0 and z 0,
		// and tile (0,0) maps to x -1.6 and z 1.6.
		return new Vector3 (x  / 100, this.transform.position.y + 1, -y/ 100);
	}

	public virtual TPoint global_to_map_point (Vector3 p) {
		float x = p.x * 100 + map_size_x / 2;
		// This is the inverse of map_point_to_global, truncated toward zero: world x 0, z 0 gives
		// 160/32 = 5, so tile (5,5).
		float y = -p.z * 100  + map_size_y / 2;
		return new TPoint((int)(x / map.tile_size_x), (int)(y / map.tile_size_y));
	}

	public virtual void OnMouseDown() {
		TTileMapCell c = tileUnderMouse();
		if(c != null)
			render.onClick(c);
	}

	public virtual TTileMapCell tileUnderMouse(){
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// The ray is cast up to 100 units, and only hits on this board's own collider count; a
		// point outside the grid yields null from map.Get.
		if (Physics.Raycast(ray, out hit, 100f) && hit.collider == collide) {
				TPoint p = global_to_map_point(hit.point);
				return map.Get(p);
		}
		return null;
	}
}
