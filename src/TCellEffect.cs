using System;
using UnityEngine;

/// <summary>
/// How one kind of cell highlight is drawn: its colour and outline width.
/// </summary>
[Serializable]
public class TCellEffect {
	public CellEffects kind;
	public Color color;
	public float width;

	public TCellEffect(CellEffects kind, Color color, float width) {
		this.kind = kind;
		this.color = color;
		this.width = width;
	}
}
