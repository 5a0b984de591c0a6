/*
 * Target selection modes for a spell, as a nested enum.
 */
using System;
using UnityEngine;
[Serializable]
public class TSpellAIMode
{
	[Serializable]
	public enum TargetSelect
	{
		random = 0,
		close = 1,
		far = 2,
		lowHp = 3,
		hiHp = 4,
	}
}
