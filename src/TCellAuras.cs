using System;
using System.Collections.Generic;

/// <summary>
/// The cell auras of the battle. Each time a unit lands on a cell, every aura takes it in or lets
/// it go by whether the cell lies within the aura's radius.
/// </summary>
[Serializable]
public class TCellAuras {
	public List<TCellAura> auras;

	public TCellAuras() {
		auras = new List<TCellAura>();
	}

	public virtual void moved(TNpc n) {
		foreach (TCellAura a in auras.ToArray())
			check(a, n);
	}

	void check(TCellAura a, TNpc n) {
		bool inside = !n.info.dead && n.info.position != null && a.cell != null && n.info.position.range(a.cell) <= a.radius;
		bool had = a.npcs.IndexOf(n) >= 0;
		if (inside && !had)
			a.sys_add(n);
		else if (!inside && had)
			a.sys_remove(n);
	}
}
