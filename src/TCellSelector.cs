/*
 * Holds a set of battle map cells with route data and narrows it through chained select calls that
 * filter by a numeric or boolean property or by another cell set. fdata is the working set, and
 * data is an array of its keys that each select rebuilds. fill and add mark the route data stale;
 * the next move-range query then runs a breadth-first search from owner that records each
 * reachable cell's step count and previous cell, drops unreached cells and clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class TCellSelector {
	/// <summary>
	/// Working set keyed by cell; the TMoveCell value carries the step count and previous cell once
	/// the search has run.
	/// </summary>
	private Dictionary<TCell, TMoveCell>	fdata;

	public TCell[] 							data;
	public TCell							owner;

	/// <summary>
	/// Set by fill and add and cleared after calcMoveRange rebuilds fdata, so later move-range
	/// queries reuse that result even with a different range.
	/// </summary>
	private bool freCalcMoveData = false;

	private void synsData() {
		List<TCell> 	n_data = new List<TCell>();
		foreach(var kv in fdata) n_data.Add(kv.Key);
		data = n_data.ToArray();
	}

	/// <summary>
	/// Unknown properties give 0. moveRange reads the stored step count, which is −2 for a cell the
	/// search has not processed.
	/// </summary>
	private int getInt(TMoveCell c, S s) {
		switch(s) {
		case S.range:
			return owner.range(c.cell);
		case S.moveRange:
			return c.range;
		case S.x:
			return c.cell.x;
		case S.y:
			return c.cell.y;
		}
		return 0;
	}

	/// <summary>
	/// val is ignored, and unknown properties give false.
	/// </summary>
	private bool getBool(TMoveCell n, S s, int val) {
		switch(s) {
		case S.empty:
			return !n.cell.blocked();			
		case S.npc:
			return n.cell.npc() != null;
		}
		return false;
	}
	public virtual TCell pathPrevious(TCell c) {
		// Recalculating first drops a cell that can't be walked to, so it gives null too.
		prepareData(S.moveRange, -1);
		if (!have(c)) return null;
		return fdata[c].prevCell;
	}

	private void calcMoveRange(int range) {
		if (!freCalcMoveData) return;

		// A negative range means no limit, taken as the number of cells on the map, which is enough
		// steps to reach any reachable cell however long the detour.
		if (range < 0) range = BattleMap.field.width * BattleMap.field.height;//map size

		List<TCell> done								= new List<TCell>();
		List<TMoveCell> n_fdata							= new List<TMoveCell>();
		List<List<TCell>> wave							= new List<List<TCell>>();

		// owner is marked reached first and always ends up in the result at step 0, even when it
		// was not in the set.
		done.Add(owner);

		wave.Add(new List<TCell>());
		wave[0].Add(owner);
		n_fdata.Add(new TMoveCell(owner, owner, 0));

		TCell nextCell;		

		// Each wave holds the cells first reached at that step; since a cell is marked done on
		// first reach, its step is the fewest moves from owner.
		for(int step = 1; step <= range; step++) {
			wave.Add(new List<TCell>());

			foreach(TCell c in wave[step - 1]) {
				for(int i = 0; i <= 5; i++) {
					nextCell = BattleMap.field.getCloseCell(c.x, c.y, i);
					// Six neighbour directions; off-map, already reached and blocked cells are
					// skipped, so blocked cells are never entered or searched through.
					if (nextCell == null || done.IndexOf(nextCell) >= 0 || nextCell.blocked()) {
						continue; 
					}

					done.Add(nextCell);
					wave[step].Add(nextCell);

					// Cells outside the set are still searched through, so a route may cross them,
					// but only cells in the set are kept.
					if(fdata.ContainsKey(nextCell)) {
						n_fdata.Add(new TMoveCell(nextCell, c, step));
					}
				}
			} 
		}

		// Set cells the search did not reach within range are dropped here.
		fdata.Clear();
		foreach(TMoveCell c in n_fdata) {
			fdata[c.cell] = c;
		}

		freCalcMoveData = false;
	}


	
	/// <summary>
	/// Only moveRange needs preparation; other properties are read directly.
	/// </summary>
	private void prepareData(S s, int val) {
		switch (s) {
		case S.moveRange:
			calcMoveRange(val);
			break;
		}
	}

	/// <summary>
	/// Keeps cells whose value is at most lessOrEqValue. For moveRange the limit also caps the
	/// search depth, so 3 keeps cells reachable in up to 3 steps.
	/// </summary>
	public virtual TCellSelector select(S s, int lessOrEqValue) {
		if (TSHelper.type(s) != SType.@int) return this;

		List<TCell> delKeys = new List<TCell>();
		prepareData(s, lessOrEqValue);
		if (TSHelper.type(s) == SType.@int) {
			foreach (var kv in fdata) {
				if (getInt(kv.Value, s) > lessOrEqValue) {
					delKeys.Add(kv.Key);
				}
			}
		}

		foreach (TCell c in delKeys) {
			fdata.Remove(c);
		}

		synsData();
		return this;
	}
	
	public virtual TCellSelector select(S s, S act, int value)
	{
		if (TSHelper.type(s) != SType.@int) return this;

		List<TCell> delKeys = new List<TCell>();
		// Search without a depth limit, so only the comparison below filters.
		prepareData(s, -1);
		switch (act) {
		// less removes values of at least value: with value 3, cells at steps 0 to 2 stay.
		case S.less:
			foreach(var kv in fdata) {
				if(getInt(kv.Value, s) >= value) {
					delKeys.Add(kv.Key);
				}
			}
			break;
		case S.more:
			foreach(var kv in fdata) {
				if(getInt(kv.Value, s) <= value) {
					delKeys.Add(kv.Key);
				}
			}
			break;
		case S.lessEq:
			foreach(var kv in fdata) {
				if(getInt(kv.Value, s) > value) {
					delKeys.Add(kv.Key);
				}
			}
			break;
		case S.moreEq:
			foreach(var kv in fdata) {
				if(getInt(kv.Value, s) < value) {
					delKeys.Add(kv.Key);
				}
			}
			break;
			
		case S.eq:
			foreach(var kv in fdata) {
				if(getInt(kv.Value, s) != value) {
					delKeys.Add(kv.Key);
				}
			}
			break;
				
		case S.notEq:
			foreach(var kv in fdata) {
				if(getInt (kv.Value, s) == value) {
					delKeys.Add(kv.Key);
				}
			}
			break;

		default:
			// An unsupported comparison leaves both fdata and data unchanged.
			return this;
		}

		foreach (TCell c in delKeys) {
			fdata.Remove(c);
		}

		synsData();
		return this;
	}

	public virtual TNpcSelector toNpcs(TNpc npc) {
		TNpcSelector ret = new TNpcSelector(npc);
		List<TNpc> n_data = new List<TNpc>();
		TNpc n;
		foreach(var kv in fdata) {
			n = kv.Key.npc();
			// Dead NPCs are left out.
			if (n != null && n.info.dead == false)
				n_data.Add(n);
		}
		ret.fill(n_data.ToArray());
		return ret;
	}

	public virtual TCellSelector select(S s) {
		if (TSHelper.type(s) != SType.@bool) return this;
		
		List<TCell> delKeys = new List<TCell>();

		foreach(var kv in fdata) {
			// Keeps cells where the flag holds: empty keeps unblocked cells, npc keeps occupied
			// ones.
			if(!getBool(kv.Value, s, 0)) {
				delKeys.Add(kv.Key);
			}			
		}

		foreach (TCell c in delKeys) {
			fdata.Remove(c);
		}

		synsData();
		return this;
	}

	public virtual TCellSelector select(TCellSelector val) {
		select (val.data);
		return this;
	}

	public virtual TCellSelector select(TCell[] val) {
		// Intersection with val that keeps the existing route data; a cell listed twice in val
		// ends up once.
		List<TMoveCell> n_fdata = new List<TMoveCell>();
		foreach(TCell c in val) {
			if (fdata.ContainsKey(c))
				n_fdata.Add(fdata[c]);
		}
		fdata.Clear();
		foreach(TMoveCell c in n_fdata) {
			fdata[c.cell] = c;
		}
		synsData();
		return this;
	}

	public virtual void add(TCell c)
	{
		// A cell already present is ignored; a new one makes the next move-range query search
		// again.
		if(!fdata.ContainsKey(c)) {
			freCalcMoveData = true;
			fdata[c] = new TMoveCell(c);
			synsData();
		}
	}

	public virtual TCell low(S s) {
		if (TSHelper.type(s) != SType.@int || fdata.Count == 0) return null;
		
		prepareData(s, -1);
		// Ties keep the first cell met in dictionary order.
		TMoveCell fc = fdata.First().Value;
		int fci = getInt (fc, s);
		foreach(var kv in fdata) {		
			int ikv = getInt(kv.Value, s);
			if (ikv < fci) {
				fc = kv.Value;
				fci = ikv;
			}
		}
		return fc.cell;
	}

	/// <summary>
	/// data is not rebuilt here and keeps the previous keys until the next select or add.
	/// </summary>
	public virtual TCellSelector fill(TCell[] val) {
		fdata.Clear();
		foreach(TCell c in val) {
			fdata[c] = new TMoveCell(c);
		}	
		freCalcMoveData = true;
		return this;
	}

	public virtual TCellSelector fill(TCellFiller cf) {
		cf.setup(this);
		fill (cf.fill ());
		return this;
	}

	public virtual TCellSelector fill(TCellSelector val) {
		fill (val.data);
		return this;
	}

	public virtual TCellSelector select(S s, bool val)
	{
		if (TSHelper.type(s) != SType.@bool) return this;
		
		List<TCell> delKeys = new List<TCell>();
		// Flipped so the loop removes cells whose flag differs from the requested value:
		// select(S.npc, false) keeps cells with no NPC.
		val = !val;

		foreach(var kv in fdata) {
			if(getBool(kv.Value, s, 0) == val) {
				delKeys.Add(kv.Key);
			}			
		}

		foreach (TCell c in delKeys) {
			fdata.Remove(c);
		}
		synsData();
		return this;
	}
	public virtual bool have(TCell c) {
		return fdata.ContainsKey(c);
	}

	public virtual TCell random() {
		// Integer Random.Range excludes the upper bound, so any index of data can be picked; null
		// when empty.
		return (data.Length > 0) ? data[UnityEngine.Random.Range(0, data.Length)] : null;
	}


	public virtual bool empty() {
		return data.Length == 0;
	}

	public virtual TCellSelector fill() {
		fdata.Clear();

		for (int x = 0; x < BattleMap.field.width; x++) {
			for (int y = 0; y < BattleMap.field.height; y++) {
				fdata[BattleMap.field.cells[x,y]] = new TMoveCell(BattleMap.field.cells[x,y]);
			}
		}
		freCalcMoveData = true;

		return this;
	}

	public TCellSelector(TCell owner) {
		// An empty array lets empty and random work before any select.
		data 	= new TCell[0];
		fdata = new Dictionary<TCell, TMoveCell>();
		this.owner = owner;
	}

	[System.Serializable]
	public class TSortItem
	{
		public TCell cell;
		public int value;

		public TSortItem(TCell cell, int value)
		{
			this.cell = cell;
			this.value = value;
		}
	}
	[System.Serializable]
	public class TMoveCell
	{
		public TCell	cell;
		public TCell 	prevCell;
		public int		range;

		public TMoveCell(TCell cell) {
			this.cell = cell;
			this.prevCell = null;
			// −2 marks route data not yet computed; calcMoveRange replaces the entry.
			this.range = -2;
		}

		public TMoveCell(TCell cell, TCell prevCell, int range) {
			this.cell = cell;
			this.prevCell = prevCell;
			this.range = range;
		}
	}
}
