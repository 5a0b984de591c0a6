/*
 * Draws an outline around a sprite from four copies of it, left, right, top and bottom, taken from
 * an instantiated prefab child. The copies are shifted by width along the chosen axes. Awake finds
 * the four renderers by child name and applies the inspector fields through the properties. While
 * visible, Update copies the owner's sprite and sorting layer to each copy every frame, one
 * sorting order behind.
 */
using UnityEngine;
using UnityScript.Lang;

[System.SerializableAttribute]
public class TOutline : MonoBehaviour
{
	[HideInInspector]
	public GameObject _outline;
	public Color _color;
	public float _width;
	public bool _visible;
	public Vector3Axis horizontalAxis;
	public Vector3Axis verticalAxis;
	SpriteRenderer owner;
	SpriteRenderer[] spriteRndrs;
	bool fvisible;
	public virtual bool visible
	{
		get
		{
			return fvisible;
		}
		set
		{
			foreach(SpriteRenderer s_r in spriteRndrs)
				s_r.gameObject.SetActive(value);
			fvisible = value;
		}
	}
	Color fcolor;
	public virtual Color color
	{
		get
		{
			return fcolor;
		}
		set
		{
			foreach(SpriteRenderer s_r in spriteRndrs)
				s_r.color = value;
			fcolor = value;
		}
	}
	float fwidth;
	public virtual float width
	{
		get
		{
			return fwidth;
		}
		set
		{
			// The array order matches spriteRndrs: left -width and right +width on the horizontal
			// axis, top +width and bottom -width on the vertical axis. The offsets are added to
			// current positions, so each assignment shifts the copies further.
			Vector3[] offsets = new Vector3[]{getOffset(horizontalAxis, -value), getOffset(horizontalAxis, value), getOffset(verticalAxis, value), getOffset(verticalAxis, -value)};
			for(int i=0;i<spriteRndrs.Length;i++)
				spriteRndrs[i].transform.position += offsets[i];
			fwidth = value;
		}
	}
	Vector3 getOffset(Vector3Axis axis, float off)
	{
		switch(axis)
		{
		case Vector3Axis.x:
			return new Vector3(off,0,0);
		case Vector3Axis.y:
			return new Vector3(0,off,0);
		case Vector3Axis.z:
			return new Vector3(0,0,off);
		default:
			return Vector3.zero;
		}
	}
	public virtual void Awake()
	{
		_outline = (GameObject)(Instantiate(_outline,gameObject.transform.position,gameObject.transform.rotation));
		_outline.transform.SetParent(gameObject.transform);
		owner = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		// The four children must be named left, right, top and bottom.
		spriteRndrs[0] = (SpriteRenderer)_outline.transform.Find("left").GetComponent(typeof(SpriteRenderer));
		spriteRndrs[1] = (SpriteRenderer)_outline.transform.Find("right").GetComponent(typeof(SpriteRenderer));
		spriteRndrs[2] = (SpriteRenderer)_outline.transform.Find("top").GetComponent(typeof(SpriteRenderer));
		spriteRndrs[3] = (SpriteRenderer)_outline.transform.Find("bottom").GetComponent(typeof(SpriteRenderer));
		visible = _visible;
		color = _color;
		width = _width;
	}
	public virtual void Update()
	{
		if(fvisible)
		{
			foreach(SpriteRenderer s_r in spriteRndrs)
			{
				s_r.sprite = owner.sprite;
				// One order lower puts the copies behind the owner, so only their edges show.
				s_r.sortingOrder = owner.sortingOrder - 1;
				s_r.sortingLayerID = owner.sortingLayerID;
			}
		}
	}
	public virtual void Main()
	{
	}
	public TOutline()
	{
		_color = Color.white;
		_width = 0.02f;
		_visible = true;
		horizontalAxis = Vector3Axis.x;
		verticalAxis = Vector3Axis.z;
		// Four empty slots are filled in Awake; the loops in the properties rely on this fixed
		// size.
		spriteRndrs = new SpriteRenderer[] {null,null,null,null};
	}
}
