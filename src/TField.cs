using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle field on the scene object "gameField": width x height pointy-top hex cells spread
/// over Config.Map_width x Map_height world units and centred on this transform. Column x runs
/// along world +x, row y along world +z, and odd rows are shifted half a cell toward +x. It also
/// takes the taps on the field: a tap goes to the current click action (BattleMap.click), and a
/// long press on a unit opens its tooltip until release.
/// </summary>
[Serializable]
public class TField : MonoBehaviour {
	[NonSerialized]
	public int width;
	[NonSerialized]
	public int height;
	[NonSerialized]
	public TCell[,] cells;
	/// <summary>
	/// World distance between neighbouring columns and between rows.
	/// </summary>
	[NonSerialized]
	public float stepX, stepZ;

	Collider fcollider;
	GameObject fcellsRoot;
	Dictionary<CellEffects, Sprite> fsprites = new Dictionary<CellEffects, Sprite>();
	TCell fpressed;
	float fpressTime;
	TNpc ftooltip;

	public virtual void Awake() {
		fcollider = (Collider)GetComponent(typeof(Collider));
		if (fcollider == null)
			fcollider = (Collider)gameObject.AddComponent(typeof(BoxCollider));
		// The collider covers the whole field, a little beyond the outer cells.
		BoxCollider box = fcollider as BoxCollider;
		if (box != null) {
			box.center = Vector3.zero;
			box.size = new Vector3(Config.Map_width + 0.2f, 0.02f, Config.Map_height + 0.2f);
		}
	}

	/// <summary>
	/// Builds the cells for a new battle on this map and lays its background on this object's
	/// renderer, if it has one.
	/// </summary>
	public virtual void create(TBattleMap map) {
		width = Config.Battlefield_size_x;
		height = Config.Battlefield_size_y;
		// Half a column more for the shifted rows; rows overlap by a quarter of a cell height.
		stepX = Config.Map_width / (width + 0.5f);
		stepZ = Config.Map_height / (height + 1f / 3f);

		MeshRenderer r = (MeshRenderer)GetComponent(typeof(MeshRenderer));
		if (r != null && map != null && map.backgroud != null)
			r.material.mainTexture = map.backgroud;

		if (fcellsRoot != null)
			Destroy(fcellsRoot);
		fcellsRoot = new GameObject("cells");
		fcellsRoot.transform.SetParent(transform);
		fcellsRoot.transform.position = transform.position;

		fsprites.Clear();
		cells = new TCell[width, height];
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				TCell c = new TCell(this, x, y, cellPosition(x, y));
				cells[x, y] = c;
				c.view = new GameObject(x + "_" + y);
				c.view.transform.SetParent(fcellsRoot.transform);
				c.view.transform.position = c.position + new Vector3(0, 0.01f, 0);
				c.view.transform.Rotate(new Vector3(90, 0, 0));
				SpriteRenderer sr = (SpriteRenderer)c.view.AddComponent(typeof(SpriteRenderer));
				sr.sortingOrder = Config.sprite_sortOrder_down + 1;
				c.highlight(null);
			}
		}
		fpressed = null;
		ftooltip = null;
	}

	public virtual Vector3 cellPosition(int x, int y) {
		Vector3 o = transform.position;
		return new Vector3(
			o.x + (x + 0.5f * (y & 1) - (width - 0.5f) / 2f) * stepX,
			o.y,
			o.z + (y - (height - 1) / 2f) * stepZ);
	}

	/// <summary>
	/// The cell at x, y, or null off the field.
	/// </summary>
	public virtual TCell cell(int x, int y) {
		if (cells == null || x < 0 || y < 0 || x >= width || y >= height)
			return null;
		return cells[x, y];
	}

	/// <summary>
	/// The cell whose hex holds the world point p (height ignored), or null off the field.
	/// </summary>
	public virtual TCell cellAt(Vector3 p) {
		if (cells == null)
			return null;
		Vector3 o = transform.position;
		float u = (p.x - o.x) / stepX + (width - 0.5f) / 2f;
		float v = (p.z - o.z) / stepZ + (height - 1) / 2f;
		double q = u - v / 2.0;
		TPoint pt = TCube.round(q, -q - v, v).toPoint();
		return cell(pt.x, pt.y);
	}

	public virtual TCell getCloseCell(int x, int y, int dir) {
		TCell c = cell(x, y);
		return c != null ? c.neighbor(dir) : null;
	}

	public virtual TCell center() {
		return cells[width / 2, height / 2];
	}

	/// <summary>
	/// Places the obstacle prefab on its point and blocks that cell. Without a point it takes a
	/// random free cell outside the start columns of both sides (units are placed after obstacles)
	/// and writes it back, so a saved fight rebuilds the same field.
	/// </summary>
	public virtual void addObstacle(TObstacleItem o) {
		if (o.item == null)
			return;
		if (o.point == null) {
			int roles = 0;
			foreach (BattleRole role in (BattleRole[])Enum.GetValues(typeof(BattleRole)))
				roles = Math.Max(roles, (int)role + 1);
			List<TCell> free = new List<TCell>();
			for (int x = roles; x < width - roles; x++)
				for (int y = 0; y < height; y++)
					if (!cells[x, y].blocked())
						free.Add(cells[x, y]);
			if (free.Count == 0)
				return;
			TCell f = free[UnityEngine.Random.Range(0, free.Count)];
			o.point = new TPoint(f.x, f.y);
		}
		TCell c = cell(o.point.x, o.point.y);
		if (c == null)
			return;
		GameObject g = (GameObject)Instantiate(o.item, c.position, o.item.transform.rotation);
		g.transform.SetParent(transform);
		c.setObstacle();
	}

	/// <summary>
	/// Hides every highlight.
	/// </summary>
	public virtual void clearHighlights() {
		if (cells == null)
			return;
		foreach (TCell c in cells)
			c.highlight(null);
	}

	/// <summary>
	/// The cell under the mouse, through the main camera and this object's collider.
	/// </summary>
	public virtual TCell cellUnderMouse() {
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit, 100f) && hit.collider == fcollider)
			return cellAt(hit.point);
		return null;
	}

	/// <summary>
	/// A press over a window belongs to the UI and is dropped here.
	/// </summary>
	public virtual void OnMouseDown() {
		fpressed = null;
		fpressTime = 0;
		if (!Battle.ready || cells == null || TUIWindows.instance().clickOnUI())
			return;
		fpressed = cellUnderMouse();
	}

	/// <summary>
	/// Held past Config.long_tap_time over a unit, the press opens the unit's tooltip.
	/// </summary>
	public virtual void Update() {
		if (fpressed == null || ftooltip != null)
			return;
		fpressTime += Time.deltaTime;
		if (fpressTime > Config.long_tap_time) {
			TNpc n = fpressed.npc();
			if (n != null) {
				ftooltip = n;
				Battle.UI.showTooltip(n);
			}
		}
	}

	/// <summary>
	/// Release closes an open tooltip; otherwise it is a tap on the pressed cell, taken only while
	/// a human player may act.
	/// </summary>
	public virtual void OnMouseUp() {
		TCell c = fpressed;
		fpressed = null;
		if (ftooltip != null) {
			ftooltip = null;
			Battle.UI.hideTooltip("npc_tooltip");
			return;
		}
		if (c == null || !Battle.started || Battle.sleep())
			return;
		BattleMap.click(c);
	}

	/// <summary>
	/// The sprite of a highlight kind: a blank placeholder of the cell's size (100 pixels a world
	/// unit), tinted by the effect's colour; its texture is named "cell_" + the kind.
	/// </summary>
	public virtual Sprite highlightSprite(TCellEffect e) {
		if (!fsprites.ContainsKey(e.kind)) {
			// A pointy-top hex is 4/3 of the row step high.
			Texture2D tex = new Texture2D(Mathf.Max(1, Mathf.RoundToInt(stepX * 100)), Mathf.Max(1, Mathf.RoundToInt(stepZ * 4f / 3f * 100)));
			tex.name = "cell_" + e.kind;
			fsprites[e.kind] = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}
		return fsprites[e.kind];
	}
}
