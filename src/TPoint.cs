using System;

/// <summary>
/// A grid point: column x and row y.
/// </summary>
[Serializable]
public class TPoint {
	public int x;
	public int y;

	public TPoint(int x, int y) {
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// True when 0 &lt;= x &lt; w and 0 &lt;= y &lt; h.
	/// </summary>
	public virtual bool fitRect(int w, int h) {
		return x >= 0 && x < w && y >= 0 && y < h;
	}

	/// <summary>
	/// A new point shifted by offset, e.g. the far corner of a footprint of that size.
	/// </summary>
	public virtual TPoint clone(TPoint offset) {
		return new TPoint(x + offset.x, y + offset.y);
	}

	/// <summary>
	/// New points, each shifted by dx, dy; the source points are left as they are.
	/// </summary>
	public static TPoint[] clone(TPoint[] src, int dx, int dy) {
		TPoint[] ret = new TPoint[src.Length];
		for (int i = 0; i < src.Length; i++)
			ret[i] = new TPoint(src[i].x + dx, src[i].y + dy);
		return ret;
	}
}
