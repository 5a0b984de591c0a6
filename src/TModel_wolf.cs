/*
 * Wolf model whose icon is sprites[61] when isLeft is true and sprites[42] otherwise.
 */
using UnityEngine;

[System.SerializableAttribute]
public class TModel_wolf : TModel
{
	public override Sprite icon(bool isLeft)
	{
		return !isLeft?sprites[42]:sprites[61];
	}
	public TModel_wolf() : base()
	{
	}
}
