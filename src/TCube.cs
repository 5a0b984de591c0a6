using System;
using System.Collections.Generic;

/// <summary>
/// Cube coordinates of a hex (x + y + z == 0). The field is pointy-top with offset rows, odd rows
/// shifted half a cell toward +x: column = x + (z - (z&amp;1)) / 2, row = z.
/// </summary>
[Serializable]
public class TCube {
	public int x;
	public int y;
	public int z;

	/// <summary>
	/// Cube steps of the six directions: 0 = +x, then counter-clockwise seen from above (1 and 2
	/// toward the next row, 4 and 5 toward the previous one).
	/// </summary>
	[NonSerialized]
	static int[,] directions = new int[,] {
		{ 1, -1, 0}, { 0, -1, 1}, {-1, 0, 1},
		{-1, 1, 0}, { 0, 1, -1}, { 1, 0, -1}
	};

	public TCube(int x, int y, int z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static TCube fromPoint(int col, int row) {
		int q = col - (row - (row & 1)) / 2;
		return new TCube(q, -q - row, row);
	}

	public virtual TPoint toPoint() {
		return new TPoint(x + (z - (z & 1)) / 2, z);
	}

	/// <summary>
	/// The neighbour in direction d, which wraps modulo 6.
	/// </summary>
	public virtual TCube neighbor(int d) {
		d = ((d % 6) + 6) % 6;
		return new TCube(x + directions[d, 0], y + directions[d, 1], z + directions[d, 2]);
	}

	public virtual int distance(TCube c) {
		return (Math.Abs(x - c.x) + Math.Abs(y - c.y) + Math.Abs(z - c.z)) / 2;
	}

	/// <summary>
	/// The direction 0..5 whose 60-degree sector holds c, measured on a regular hex grid; c equal to
	/// this gives 0. A bearing exactly between two sectors takes the higher one.
	/// </summary>
	public virtual int direction(TCube c) {
		int dq = c.x - x;
		int dr = c.z - z;
		double px = Math.Sqrt(3) * (dq + dr / 2.0);
		double pz = 1.5 * dr;
		double deg = Math.Atan2(pz, px) * 180.0 / Math.PI;
		int d = (int)Math.Floor(deg / 60.0 + 0.5);
		return ((d % 6) + 6) % 6;
	}

	/// <summary>
	/// Cube rounding of fractional coordinates: the component with the largest rounding error is
	/// rebuilt from the other two.
	/// </summary>
	public static TCube round(double fx, double fy, double fz) {
		double rx = Math.Round(fx);
		double ry = Math.Round(fy);
		double rz = Math.Round(fz);
		double ex = Math.Abs(rx - fx);
		double ey = Math.Abs(ry - fy);
		double ez = Math.Abs(rz - fz);
		if (ex > ey && ex > ez)
			rx = -ry - rz;
		else if (ey > ez)
			ry = -rx - rz;
		else
			rz = -rx - ry;
		return new TCube((int)rx, (int)ry, (int)rz);
	}

	/// <summary>
	/// The hexes on the straight line from a to b, both ends included. Where the line runs along a
	/// cell edge it is nudged to one side; the other side is taken when the first leaves the field,
	/// so every point lies on the field when both ends do.
	/// </summary>
	public static TCube[] line(TCube a, TCube b) {
		int n = a.distance(b);
		List<TCube> ret = new List<TCube>();
		for (int i = 0; i <= n; i++) {
			double t = n == 0 ? 0 : (double)i / n;
			TCube c = lerp(a, b, t, 1);
			if (!inField(c))
				c = lerp(a, b, t, -1);
			if (inField(c) || !inField(a) || !inField(b))
				ret.Add(c);
		}
		return ret.ToArray();
	}

	static TCube lerp(TCube a, TCube b, double t, int side) {
		double ex = 1e-6 * side, ey = 2e-6 * side, ez = -3e-6 * side;
		return round(
			a.x + ex + (b.x - a.x) * t,
			a.y + ey + (b.y - a.y) * t,
			a.z + ez + (b.z - a.z) * t);
	}

	static bool inField(TCube c) {
		int w = BattleMap.field != null ? BattleMap.field.width : Config.Battlefield_size_x;
		int h = BattleMap.field != null ? BattleMap.field.height : Config.Battlefield_size_y;
		return c.toPoint().fitRect(w, h);
	}
}
