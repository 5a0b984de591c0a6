/*
 * Tracks one numeric stat with a base value, a maximum raised or lowered by buffs, and a current
 * value. Each damage or heal is reported through an optional callback. Buffs shift both the
 * maximum and the current value by their power, and remove reverses that exactly. Speed and
 * counterattack stats refill to their maximum when refil is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class TStat {
	int fbase, fmax;
	int fcurrent;

	public delegate void onChange(Stat stat, int delta, bool damage);
	onChange fcallback;

	List<TBuff> buffs = new List<TBuff>();
	Stat fstat;

	public bool autoRefill = false;

	public TStat(Stat stat, int baseValue, onChange callback) {
		fstat = stat;
		fcallback = callback;
		Set (baseValue);
		autoRefill = stat == Stat.speed || stat == Stat.counterattack;
	}

	public virtual int  @base() {
		return fbase;
	}

	public virtual int  value() {
		// Buff removal can push current or max below zero, so both getters clamp to 0 for readers.
		return (fcurrent < 0) ? 0 : fcurrent;
	}

	public virtual int max() {
		return (fmax < 0) ? 0 : fmax;
	}

	public virtual void refil(){
		// Refilling goes through heal, so the callback fires with the amount restored.
		if(autoRefill)
			heal (max() - fcurrent);
	}

	public virtual void Set(int max, int current) {
		fbase = max;
		fmax = max;
		fcurrent = current;
	}

	public virtual void Set(int max) {
		fbase = max;
		fmax = max;
		fcurrent = max;
	}

	public virtual int damage (int value) {
		// The amount is capped at the current value, and the amount actually removed is returned:
		// current 3, damage 5 → 3 removed, current 0.
		if (fcurrent < value)  value = fcurrent;
		
		fcurrent -= value;
		if(fcallback != null)
			fcallback(fstat, value, true);
		return value;
	}
	
	public virtual int heal (int value) {
		// Capped at the maximum: max 10, current 8, heal 5 → 2 healed.
		if(fcurrent + value > max())
			value = max() - fcurrent;
		
		fcurrent += value;
		if(fcallback != null)
			fcallback(fstat, value, false);
		return value;
	}

	public virtual  bool add(TBuff b){
		// A buff that is already applied or has zero power is rejected, and false means nothing
		// changed.
		if(buffs.IndexOf(b) >= 0 || b.power == 0)
			return false;
		fmax += b.power;
		fcurrent += b.power;
		buffs.Add(b);
		return true;
	}

	public virtual  bool remove(TBuff b){
		if(buffs.IndexOf(b) < 0)
			return false;
		fmax -= b.power;
		fcurrent -= b.power;
		buffs.Remove(b);
		return true;
	}
}
