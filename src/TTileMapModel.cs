/*
 * Footprint of a map object, 1 by 1 by default, plus a passability flag.
 */
using System;

[System.SerializableAttribute]
public class TTileMapModel
{
	public TPoint size;
	public bool passable;
	public TTileMapModel()
	{
		size = new TPoint(1,1);
	}
}
