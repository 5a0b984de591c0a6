using UnityEngine;
using UnityScript.Lang;

[System.SerializableAttribute]
public class TModel_human : TModel
{
	public WeaponTypes weaponType;
	public override Sprite icon()
	{
		return icon(false);
	}
	public override Sprite icon(bool isLeft)
	{
		// Oversize weapons use their own icon frames. The array must contain at least 197 sprites.
		return !isLeft?(weaponType != WeaponTypes.Oversize?sprites[87]:sprites[196]):(weaponType != WeaponTypes.Oversize?sprites[102]:sprites[184]);
	}
	public override void setAnim(int value)
	{
		// The attack action is replaced by the negated weapon type, so each weapon has its own
		// animation value.
		if(value == (int)Anim.Attack)
			value = (int)weaponType * -1;
		base.setAnim(value);
	}
	public TModel_human() : base()
	{
		weaponType = WeaponTypes.Sword;
	}
}
