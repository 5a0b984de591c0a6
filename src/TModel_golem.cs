/*
 * Golem model whose icon is sprites[21] when isLeft is false and sprites[7] when true.
 */
using UnityEngine;

[System.SerializableAttribute]
public class TModel_golem : TModel
{
	public override Sprite icon(bool isLeft)
	{
		return !isLeft?sprites[21]:sprites[7];
	}
	public TModel_golem() : base()
	{
	}
}
