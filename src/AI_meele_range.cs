/*
 * Overrides nothing, so it plays exactly like TAI and tries enemies ordered by range.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_meele_range:TAI
{
	
}
