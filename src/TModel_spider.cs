/*
 * Spider model whose icon is sprites[30] when isLeft is false and sprites[10] when true.
 */
using UnityEngine;

[System.SerializableAttribute]
public class TModel_spider : TModel
{
	public override Sprite icon(bool isLeft)
	{
		return !isLeft?sprites[30]:sprites[10];
	}
	public TModel_spider() : base()
	{
	}
}
