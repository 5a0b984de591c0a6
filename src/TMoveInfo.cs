/*
 * Pairs a move target cell with an optional callback that come invokes, skipping null.
 */
using System;

[System.SerializableAttribute]
public class TMoveInfo
{
	public TCell target;
	public Action callback;
	public TMoveInfo(TCell target, Action callback)
	{
		this.target = target;
		this.callback = callback;
	}
	public virtual void come()
	{
		if(callback!=null)
			callback();
	}
}
