/*
 * Holds the best PvE score, read from and written to the "best_pve" setting, which defaults to 0.
 */
using UnityEngine;
using System;

[Serializable]
public class TPvE
{
	public int score;
	
	public TPvE()
	{
		score = int.Parse(Settings.Get("best_pve", "0"));
	}
	public virtual void setScore(int l)
	{
		score = l;
		Settings.Set("best_pve", l.ToString());
	}
}
