/*
 * Holds a filterable set of NPCs seen from one owner NPC, used to pick targets. fill loads living
 * heroes, then chained select, sort and remove calls rebuild the data array and return this, so
 * each step narrows the result of the one before. Filters measure each NPC through getInt or
 * getBool, relative to the owner for range, friendship and auras. low and high pick one NPC by a
 * stat, castableFrom and movable hand off to cell selectors, and los checks the line of cells
 * between the owner and another NPC.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class TNpcSelector
{
    /// <summary>
    /// Current selection; filters assign a new array here rather than editing the old one.
    /// </summary>
    public TNpc[] data;
    /// <summary>
    /// Reference point for friendship, range, aura stacks and removeSelf; set only by the
    /// constructor.
    /// </summary>
    TNpc owner = null;
    public TNpcSelector (TNpc owner){
        data = new TNpc[0];
        this.owner = owner;
    }

    //attack
    [System.NonSerialized]
    static LookSide[] lookSides_right = new LookSide[]{
        LookSide.face, LookSide.side, LookSide.side,
        LookSide.back, LookSide.side, LookSide.side,
    };
    [System.NonSerialized]
    static LookSide[] lookSides_left = new LookSide[]{
        LookSide.back, LookSide.side, LookSide.side,
        LookSide.face, LookSide.side, LookSide.side,
    };
    [System.NonSerialized]
    static LookSide[] lookSides_up = new LookSide[]{
        LookSide.side, LookSide.face, LookSide.face,
        LookSide.side, LookSide.back, LookSide.back,
    };
    [System.NonSerialized]
    static LookSide[] lookSides_down = new LookSide[]{
        LookSide.side, LookSide.back, LookSide.back,
        LookSide.side, LookSide.face, LookSide.face,
    };

    public virtual int count(){ return this.data.Length; }
    /// <summary>
    /// Ascending comparer for List.Sort, which is not stable, so NPCs with equal values may come
    /// out in any order.
    /// </summary>
    int fsort(TSortItem a, TSortItem b){
        if (a.value > b.value) return 1;
        if (a.value < b.value) return -1;
        return 0;
    }
    public virtual  TNpcSelector add(TNpc n){
        // Duplicates are skipped, so add keeps each NPC at most once.
        if (have(n)) return this;
        List<TNpc> lst = this.data.ToList();
        lst.Add(n);
        this.data = lst.ToArray();
        return this;
    }
    public virtual bool have(TNpc npc){
        foreach( TNpc d in this.data ) if (d==npc) return true;
        return false;
    }
    public virtual TNpcSelector  sort(S s){
        // Only integer stats sort; any other stat leaves the order as it is. Example: hp 30, 10,
        // 20 gives the order 10, 20, 30.
        if (TSHelper.type(s) == SType.@int){
            List<TSortItem> sort = new List<TSortItem>();
            List<TNpc> data = new List<TNpc>();
            foreach ( TNpc d in this.data ) sort.Add(new TSortItem(d, getInt(d, s)));
            sort.Sort(fsort);
            foreach ( TSortItem item in sort ) data.Add(item.npc);
            this.data = data.ToArray();
            return this;
        }
        return this;
    }
    public virtual TNpcSelector  removeSelf(){
        this.remove(owner);
        return this;
    }
    public virtual TNpcSelector  remove(TNpc npc){
        List<TNpc> lst = this.data.ToList();
        // List.Remove drops only the first match; an npc not in the list leaves data unchanged.
        lst.Remove(npc);
        this.data = lst.ToArray();

        return this;
    }
    public virtual TNpcSelector  select(SpellTargets t){
        List<TNpc> data = new List<TNpc>();
        // Any SpellTargets value without a case here leaves the selection empty.
        switch(t){
            case SpellTargets.self:{ foreach(TNpc d in this.data)if (d == owner) data.Add(d);}break;
            case SpellTargets.friends:{ foreach(TNpc d in this.data) if (d.info.owner.friend(owner.info.owner)) data.Add(d);}break;
            // The owner is removed once after the loop, giving friends other than the owner
            // itself.
            case SpellTargets.otherFriends:{ foreach(TNpc d in this.data) if (d.info.owner.friend(owner.info.owner)) data.Add(d); data.Remove(owner); }break;
            case SpellTargets.enemy:{ foreach(TNpc d in this.data) if (!d.info.owner.friend(owner.info.owner)) data.Add(d);}break;
        }
        this.data = data.ToArray();
        return this;
    }
    // attack
    public virtual LookSide attackSide(int from){ return owner.info.lookSides()[from];}
    /// <summary>
    /// Both overloads turn a position into a direction index from the owner's cell, then read the
    /// owner's facing table at that index.
    /// </summary>
    public virtual LookSide attackSide(TCell from){ return attackSide(owner.info.position.direction(from));}
    public virtual LookSide attackSide(TNpc from){ return attackSide(owner.info.position.direction(from.info.position));}
    /// <summary>
    /// Maps a direction index 0 to 5 onto a six-entry facing table; 1 and 2 share the up table, 4
    /// and 5 the down table, and any other value returns null.
    /// </summary>
    public static LookSide[] lookSides(int d){
        switch(d){
            case 0: return lookSides_right;
            case 1: return lookSides_up;
            case 2: return lookSides_up;
            case 3: return lookSides_left;
            case 4: return lookSides_down;
            case 5: return lookSides_down;
        }
        return null;
    }

    int getInt(TNpc n, S s){
        switch(s){
            case S.hp: return n.info.stats.stat[(int)Stat.hp].value();
            // Range is measured from the owner's cell, so an ascending sort lists smaller ranges
            // first.
            case S.range: return n.info.position.range(owner.info.position);
            case S.speed: return n.info.stats.stat[(int)Stat.speed].value();
            case S.power: return n.info.stats.stat[(int)Stat.power].value();
            case S.armor: return n.info.stats.stat[(int)Stat.resist_phys].value();
            // Whole percent, rounded down: with max 250, value 100 gives 10000 / 250 = 40.
            case S.hpPercent: return n.info.stats.stat[(int)Stat.hp].value() * 100 / n.info.stats.stat[(int)Stat.hp].max();
        }
        // Stats without a case count as 0.
        return 0;
    }

    int getInt(TNpc n, S s, string val){
        switch(s){
            // Counts the entries stackOf returns for the aura named val and the owner.
            case S.aura: return n.info.stats.auraSystem.stackOf(val, owner).Length;
        }
        return 0;
    }

    /// <summary>
    /// The default threshold of 1 keeps NPCs with at least one match, such as at least one stack of
    /// the named aura.
    /// </summary>
    public virtual TNpcSelector  select(S s, string str){return select(s, str, 1); } //more or eq
    public virtual TNpcSelector  select(S s, string str, int moreOrEq){
        // Only subInt stats filter here; others return the selection unchanged.
        if (TSHelper.type(s) == SType.subInt){
            List<TNpc> data = new List<TNpc>();
            foreach(TNpc d in this.data) if (getInt(d, s, str) >= moreOrEq) data.Add(d);
            this.data = data.ToArray();
            return this;
        }
        return this;
    }

    public virtual TNpcSelector  fill(){
        List<TNpc> list = new List<TNpc>();
        // Dead heroes are left out, so later filters see only living NPCs.
        foreach(TPlayer p in Battle.players){
            foreach (TNpc n in p.heroes)    
                if (!n.info.dead)
                    list.Add(n);
        }
        this.data = list.ToArray();
        return this;
    }

    public virtual TNpcSelector  fill(TNpc[] npcs){
        List<TNpc> list = new List<TNpc>();
        // Null entries are skipped as well as dead ones.
        foreach (TNpc n in npcs)    
            if (n != null && !n.info.dead)
                list.Add(n);
        this.data = list.ToArray();
        return this;
    }

    public virtual TNpc low(S s){
        // Returns null for a non-integer stat or an empty selection.
        if (TSHelper.type(s) != SType.@int) return null;
        if (this.data.Length == 0) return null;
        TNpc low = this.data[0];
        int lowI = getInt(low, s);
        foreach(TNpc n in this.data){
            int t = getInt(n, s);
            // Strict comparison keeps the earliest minimum: values 5, 3, 3 return the second NPC.
            if (t < lowI){
                low = n;
                lowI = t;
            }
        }
        return low;
    }
    public virtual TNpc high(S s){
        if (TSHelper.type(s) != SType.@int) return null;
        if (this.data.Length == 0) return null;
        TNpc high = this.data[0];
        int highI = getInt(high, s);
        foreach(TNpc n in this.data){
            int t = getInt(n, s);
            // Ties likewise keep the first maximum found.
            if (t > highI){
                high = n;
                highI = t;
            }
        }
        return high;
    }
    /// <summary>
    /// Cells the owner can reach, bounded by its maximum speed rather than its current speed.
    /// </summary>
    public virtual TCellSelector  movable(){ return owner.info.position.selector().select(S.moveRange, owner.info.stats.stat[(int)Stat.speed].max());}
    public virtual TCellSelector  castableFrom(TSpell spell, TNpc target){
        // A negative range takes any reachable cell; otherwise candidates are cells within
        // spell.range of the target that pass S.empty, narrowed by movable.
        if (spell.range > -1){
            TCellSelector c = target.info.position.selector().select(S.range, spell.range);
            // Records whether the owner's own cell is in range before the S.empty filter, so it is
            // added back and casting without moving stays possible.
            bool keepNow = c.have(owner.info.position);
            c.select(S.empty);
            if (keepNow) c.add(owner.info.position);
			return c.select(movable());
		}
		return movable();
    }
    public virtual TCellSelector  castableFrom(TSpell spell, TCell target){
        // Same steps as the NPC overload, centred on a cell instead of the target's position.
        if (spell.range > -1){
            TCellSelector c = target.selector().select(S.range, spell.range);
            bool keepNow = c.have(owner.info.position);
            c.select(S.empty);
            if (keepNow) c.add(owner.info.position);
			return c.select(movable());
		}
		return movable();
    }

    /// <summary>
    /// val is ignored; only enemy and friend have answers, and other stats give false.
    /// </summary>
    bool getBool(TNpc n, S s, int val){
        switch(s){
            case S.enemy: return !n.info.owner.friend(owner.info.owner);
            case S.friend: return n.info.owner.friend(owner.info.owner);
        }
        return false;
    }
    public virtual TNpcSelector  select(S s, int lessOrEqValue){
        List<TNpc> data = new List<TNpc>();
        // Integer stats keep values up to lessOrEqValue, bool stats those that hold; any other
        // stat leaves data unchanged.
        if (TSHelper.type(s) == SType.@int) { foreach(TNpc d in this.data) if (getInt(d, s) <= lessOrEqValue) data.Add(d); }
        else if (TSHelper.type(s) == SType.@bool) foreach(TNpc d2 in this.data) if (getBool(d2, s, lessOrEqValue)) data.Add(d2);
        else return this;
        this.data = data.ToArray();
        return this;
    }

    /// <summary>
    /// Runs f on each NPC in the current selection order.
    /// </summary>
    public virtual void each(System.Action<TNpc> f){
        foreach ( TNpc d in data )  f(d);
    }
    public virtual TNpcSelector  select(S s, S act, int value){
        // Non-integer stats and unknown comparisons return the selection unchanged. Example:
        // moreEq with value 50 on hpPercent keeps NPCs with at least half their maximum hp.
        if (TSHelper.type(s) != SType.@int) return this;
        List<TNpc> data = new List<TNpc>();
        switch(act){
            case S.less:{       foreach(TNpc d in this.data) if (getInt(d, s) <  value) data.Add(d); break;}
            case S.more:{       foreach(TNpc d in this.data) if (getInt(d, s) >  value) data.Add(d); break;}
            case S.lessEq:{     foreach(TNpc d in this.data) if (getInt(d, s) <= value) data.Add(d); break;}
            case S.moreEq:{     foreach(TNpc d in this.data) if (getInt(d, s) >= value) data.Add(d); break;}
            case S.eq:{         foreach(TNpc d in this.data) if (getInt(d, s) == value) data.Add(d); break;}
            case S.notEq:{      foreach(TNpc d in this.data) if (getInt(d, s) != value) data.Add(d); break;}
            default: return this;
        }
        this.data = data.ToArray();
        return this;
    }
    public virtual bool empty(){ return this.data.Length == 0;}
    public virtual TNpcSelector  select(S s){
        List<TNpc> data = new List<TNpc>();
        // Only enemy and friend filter; any other stat clears the selection.
        switch (s){
            case S.enemy:{ foreach(TNpc d in this.data) if (!d.info.owner.friend(owner.info.owner)) data.Add(d); break;}
            case S.friend:{ foreach(TNpc d in this.data) if (d.info.owner.friend(owner.info.owner)) data.Add(d); break;}
        }
        this.data = data.ToArray();
        return this;
    }

    public virtual bool  los(TNpc n){
        // Cells on the line from the owner's cell to n's cell, filtered by select(S.empty, false).
        TCellSelector cells = owner.info.position.selector(new TCF_Line(n.info.position));
        cells.select(S.empty, false);
        // Sight is lost only when a blocked cell holds an NPC not friendly to the owner; friendly
        // NPCs and blocked cells without an NPC do not stop it.
        foreach(TCell c in cells.data) if (c.blocked()){
            TNpc e = c.npc();
            if (e != null){
                if (!e.info.owner.friend(owner.info.owner)) return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Pairs an NPC with its sort key for one sort call.
    /// </summary>
    [System.Serializable]
    public class TSortItem{
        public TNpc npc;
        public int value;
        public TSortItem(TNpc npc, int value){
            this.npc = npc;
            this.value = value;
        }
    }
}
