/*
 * Gargoyle model whose icon is sprites[12] when isLeft is false and sprites[4] when true.
 */
using UnityEngine;

[System.SerializableAttribute]
public class TModel_gargoyle : TModel
{
	public override Sprite icon(bool isLeft)
	{
		return !isLeft?sprites[12]:sprites[4];
	}
	public TModel_gargoyle() : base()
	{
	}
}
