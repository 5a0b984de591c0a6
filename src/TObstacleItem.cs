using System;
using UnityEngine;

/// <summary>
/// An obstacle of a fight: the prefab (its name is saved) and the point it stands on. A null point
/// means "any free point"; TField.addObstacle writes the chosen one back.
/// </summary>
[Serializable]
public class TObstacleItem {
	public GameObject item;
	public TPoint point;

	public TObstacleItem(GameObject item, TPoint point) {
		this.item = item;
		this.point = point;
	}
}
