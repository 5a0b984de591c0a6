/*
 * Plain counters for PvP wins, losses and timers, with no logic.
 */
using UnityEngine;
using System;

[Serializable]
public class TPvP 
{
	public int win, lost, timer;
	public int q_wait_time;
}
