/*
 * Keeps the base TAI attack-or-approach turn and changes only the target order, sorting enemies by
 * S.armor.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_meele_armor:TAI
{
	public override TNpcSelector targets()
	{
		return npc.selector().select(S.enemy).sort(S.armor);
	}
}
