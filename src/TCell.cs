using System;
using UnityEngine;

/// <summary>
/// A cell of the battle field: column x, row y, its world centre and whether a unit or an obstacle
/// stands on it. Cells are compared by reference, so each cell exists once (in TField.cells).
/// </summary>
[Serializable]
public class TCell {
	public int x;
	public int y;
	/// <summary>
	/// -(1 + x + y * width): never 0 (0 means "no cell" in a TFieldAction) and never a unit id
	/// (those count up from 1), and the same on every device.
	/// </summary>
	public int id;
	public Vector3 position;
	public TCube cube;
	/// <summary>
	/// The highlight object (TField builds it; inactive while nothing is drawn).
	/// </summary>
	[NonSerialized]
	public GameObject view;

	TField field;
	bool fblocked;
	bool fobstacle;

	public TCell(TField field, int x, int y, Vector3 position) {
		this.field = field;
		this.x = x;
		this.y = y;
		this.position = position;
		id = -(1 + x + y * field.width);
		cube = TCube.fromPoint(x, y);
	}

	/// <summary>
	/// The cell of the current field with that id, or null for an unknown id.
	/// </summary>
	public static TCell find(int id) {
		TField f = BattleMap.field;
		if (f == null || f.cells == null || id >= 0)
			return null;
		int i = -id - 1;
		int x = i % f.width;
		int y = i / f.width;
		return (y < f.height) ? f.cells[x, y] : null;
	}

	/// <summary>
	/// The living unit standing here, or null; a dead unit keeps its position but is ignored.
	/// </summary>
	public virtual TNpc npc() {
		foreach (TPlayer p in Battle.players)
			foreach (TNpc n in p.heroes)
				if (n != null && n.info != null && !n.info.dead && n.info.position == this)
					return n;
		return null;
	}

	public virtual bool blocked() {
		return fblocked || fobstacle;
	}

	public virtual void block() {
		fblocked = true;
	}

	public virtual void unblock() {
		fblocked = false;
	}

	/// <summary>
	/// Marks an obstacle here; unlike a unit it never leaves.
	/// </summary>
	public virtual void setObstacle() {
		fobstacle = true;
	}

	/// <summary>
	/// Hex distance; 1 means neighbours.
	/// </summary>
	public virtual int range(TCell c) {
		return cube.distance(c.cube);
	}

	/// <summary>
	/// Direction 0..5 toward c: exact for a neighbour, otherwise the nearest of the six.
	/// </summary>
	public virtual int direction(TCell c) {
		return cube.direction(c.cube);
	}

	/// <summary>
	/// The neighbour in direction d (wrapping modulo 6), or null off the field.
	/// </summary>
	public virtual TCell neighbor(int d) {
		TPoint p = cube.neighbor(d).toPoint();
		return field.cell(p.x, p.y);
	}

	/// <summary>
	/// Every cell of the field, owned by this one.
	/// </summary>
	public virtual TCellSelector selector() {
		return new TCellSelector(this).fill();
	}

	public virtual TCellSelector selector(TCellFiller f) {
		return new TCellSelector(this).fill(f);
	}

	/// <summary>
	/// Shows the highlight e, or hides it when e is null.
	/// </summary>
	public virtual void highlight(TCellEffect e) {
		if (view == null)
			return;
		view.SetActive(e != null);
		if (e != null) {
			SpriteRenderer r = (SpriteRenderer)view.GetComponent(typeof(SpriteRenderer));
			if (r != null) {
				r.sprite = field.highlightSprite(e);
				r.color = e.color;
			}
		}
	}

	public override string ToString() {
		return "TCell [" + x + "," + y + "] id:" + id;
	}
}
