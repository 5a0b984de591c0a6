/*
 * Base behaviour for objects on the tile map, with empty virtual hooks for subclasses.
 * TTileMapCell calls onEnter and onLeave on occupants and onIEnter and onILeave on the mover. It
 * also sets position.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class TTileMapObject : MonoBehaviour
{
	[NonSerialized]
	public TTileMapCell position;
	public bool active = false;
	public Sprite active_icon;
	public int active_range = 1;
	public TTileMapModel model;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void move(TTileMapCell c)
	{
	}
	public virtual void onBeforeMove()
	{
	}
	public virtual void onAfterMove()
	{
	}
	public virtual void onEnter(TTileMapObject o)
	{
	}
	public virtual void onLeave(TTileMapObject o)
	{
	}
	public virtual void onIEnter(TTileMapObject o)
	{
	}
	public virtual void onILeave(TTileMapObject o)
	{
	}
	public virtual void onActivate(TTileMapObject o)
	{
	}
	public virtual void Main()
	{
	}
}
