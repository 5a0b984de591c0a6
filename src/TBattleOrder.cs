/*
 * Keeps one side's battle line-up: a list of units with grid cells, plus the side's AI type,
 * leader hero and per-stat scale factors. setup must run before add, because it takes the field
 * size from Config and builds the per-role lists of candidate cells that add uses for units
 * without a valid cell. Units are stored unmirrored, and getHeroes returns copies mirrored across
 * the field width for the right side. toJSON and fromJSON round-trip the line-up, and fromJSON
 * rebuilds the concrete subclass from its type name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class TBattleOrder
{
	/// <summary>
	/// Positions stored here are never mirrored; mirroring happens only on the copies getHeroes
	/// returns.
	/// </summary>
	private List<TBattleOrderHero> 				heroes;

	public  bool 								isLeft;
	private int 								w;
	private int 								h;
	public	AITypes 							AI;	
	public	THero 								hero;
	public	float[]								scale;

	/// <summary>
	/// Candidate cells per role, tried in array order by getPosition; filled by setup.
	/// </summary>
	private Dictionary<BattleRole, TPoint[]>	rolePositions;
	TPoint[] defaultPositions;

	public TBattleOrder() {
		heroes = new List<TBattleOrderHero>();
		isLeft = true;
		rolePositions = new Dictionary<BattleRole, TPoint[]> ();

		// Seven rows of column 0, listed in the order free slots are tried, starting at row 3;
		// setup derives each role's list from this array.
		defaultPositions = new TPoint[]  {
			new TPoint(0, 3),
			new TPoint(0, 1),
			new TPoint(0, 5),
			new TPoint(0, 4),
			new TPoint(0, 2),
			new TPoint(0, 0),
			new TPoint(0, 6)
		};
		// Every stat starts with a factor of 1; indexing by (int)s needs Stat values to run from 0
		// without gaps.
		Stat[] stats = ((Stat[])Enum.GetValues(typeof(Stat)));
		scale = new float[stats.Length];
		foreach(Stat s in stats) scale[(int)s] = 1;
	}

	public virtual TBattleOrderHero[] getHeroes() { 
		return getHeroes (isLeft);
	}

	public static TBattleOrder Find(string s) {
		// Type.GetType gives null for an unknown name, and CreateInstance then throws; a type not
		// derived from TBattleOrder yields null through the as cast.
		Type t = Type.GetType(s);

		return Activator.CreateInstance(t) as TBattleOrder;
	}

	/// <summary>
	/// fromJSON passes this name back to Find, so a subclass must stay resolvable from its bare
	/// type name.
	/// </summary>
	public virtual string name() { return this.GetType().Name; }
	public virtual void shuffleOrder() { }
	
	/// <summary>
	/// Fisher–Yates shuffle of the unit order: Random.Range with int bounds excludes the upper one,
	/// so slot n swaps with any slot from 0 to n inclusive.
	/// </summary>
	public virtual void shuffleTurns() {
		int n = heroes.Count;  
		while (n > 1) {
			n--;  
			int k = UnityEngine.Random.Range(0, n + 1);  
			TBattleOrderHero oldv = heroes[k];
			heroes[k] = heroes[n];  
			heroes[n] = oldv;
		}
	}

	public static TBattleOrder fromJSON(JSONObject j) {
		TBattleOrder bo = TBattleOrder.Find(j["name"].str);
		AITypes AI = (AITypes)Enum.Parse(typeof(AITypes), j["AI"].str);
		bool isLeft = j["isLeft"].b;
		THero hero = null;

		if (j.HasField("hero")) {
			hero = THero.fromJSON(j["hero"]);
		}

		// setup runs before the units are added so add can check their positions against the field
		// size and fill free role slots.
		bo.setup(AI, hero, isLeft);
		
		foreach(JSONObject jj in j["units"].list) {
			bo.add(new TBattleOrderHero(jj));
		}
	
		return bo;
	}

	private TBattleOrderHero[] getHeroes(bool isLeft) {
		TBattleOrderHero[] ret = new TBattleOrderHero[heroes.Count];
		for (int i = 0; i < ret.Length; i++) {
			ret [i] = heroes [i].clone ();
			if (!isLeft) {
				// Mirror across the field width: with w = 10, x = 0 becomes 9 and x = 9 becomes 0.
				// Only the clone changes.
				ret [i].position.x = w - ret [i].position.x - 1;
			}
		}
		return ret;
	}

	/// <summary>
	/// Compares coordinates, not TPoint references.
	/// </summary>
	private bool heroHere(TPoint p) {
		foreach(TBattleOrderHero h in heroes) {
			if (h.position.x == p.x && h.position.y == p.y)
				return true;
		}
		return false;
	}

	public virtual JSONObject toJSON()
	{
		JSONObject 			ret = new JSONObject(JSONObject.Type.OBJECT);
		// Saved unmirrored, so fromJSON, which adds positions as given, restores the same cells.
		TBattleOrderHero[] hh 	= getHeroes (true);

		ret.AddField("name", name());
		ret.AddField("isLeft", isLeft);
		ret.AddField("AI", AI.ToString());
		if (hero != null)
			ret.AddField("hero", hero.toJSON());
		JSONObject ja = new JSONObject(JSONObject.Type.ARRAY);
		foreach(TBattleOrderHero phero in hh) {
			ja.Add(phero.toJSON());
		}
		ret.AddField("units", ja);
		return ret;
	}

	private TPoint getPosition(BattleRole role) {
		// Throws if setup has not filled rolePositions. The role's own cells come first, then
		// every other role's in enum order; null when all are taken.
		TPoint[] posList = rolePositions [role];
		foreach(TPoint p in posList) {
			if(!heroHere(p)) {
				return p;
			}
		}

		foreach(BattleRole r in (BattleRole[])Enum.GetValues(typeof(BattleRole))) {
			if (role == r) 
				continue;
			posList = rolePositions [r];
			foreach(TPoint p in posList) {
				if(!heroHere(p)) {
					return p;
				}
			}
		}
		return null;
	}


	public virtual void add(TBattleOrderHero hero) {
		// A position outside the w by h field is dropped and replaced by a role slot; the result
		// can still be null when no slot is free.
		if (hero.position != null)
			if (!hero.position.fitRect (w, h))
				hero.position = null;
		if (hero.position == null)
			hero.position = getPosition(hero.npc().npcStats.role);
		heroes.Add(hero);
	}

	public virtual TBattleOrder setup(AITypes AI, THero hero, bool isLeft) { 
		w = Config.Battlefield_size_x;
		h = Config.Battlefield_size_y;
		this.AI = AI;
		this.isLeft = isLeft;
		this.hero = hero;
		foreach (BattleRole r in (BattleRole[])Enum.GetValues(typeof(BattleRole))) {
			// Dictionary.Add throws on a role already present, so setup can run only once per
			// instance.
			rolePositions.Add (r, TPoint.clone(defaultPositions, (int)r, 0));
		}
		return this;
	}
}
