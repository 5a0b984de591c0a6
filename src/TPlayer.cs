/*
 * Represents one side in a battle. It owns that side's npcs, its relations to other players, and
 * the split of its npcs into acting and non-acting lists. Adding an npc assigns an id and owner,
 * places and faces it by which half of the field it is on, casts its passive spells, and attaches
 * a TAI for AI players. resetTurn rebuilds turnOrder, and current maps a turn position onto it. A
 * player has lost once none of its npcs is alive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    //AI: Определеят логику, поведения в бою (автоматически или ручным образом)
    [Serializable]
    public class TPlayer {
        public int id;
        public AITypes AI;
        public THero       hero;
        public List<TNpc> heroes, turnOrder, nonTurnHeroes;
        //key=TPlayer value=Relations
        public Dictionary<TPlayer,Relations> relations;
        int fcurrent;
        public TPlayer(int id, AITypes AI, THero hero) {
            heroes = new List<TNpc>();
            turnOrder = new List<TNpc>();
            nonTurnHeroes = new List<TNpc>();
            relations = new Dictionary<TPlayer,Relations>();
            this.id = id;
            this.AI = AI;
            this.hero = hero;
        }
        void add(TNpc npc, TCell cell, int direction) {
            npc.info.id = TNpc.genID();
            npc.info.owner = this;
            npc.info.teleport(cell);
            // Newer npcs go to the front, so they come first in heroes and in the rebuilt turn
            // order.
            heroes.Insert(0,npc);
            npc.info.faceTo(direction);
            //passive spells:
            foreach(string spell in npc.npcStats.passive) SpellBook.Cast(spell, npc, npc, null);
            //AI:
            if(AI == AITypes.AI) {
				// Only AITypes.AI players get a TAI controller, chosen by the npc's AIMode.
				npc.AI = TAI.find(npc.npcStats.AIMode);
			    npc.AI.setup(npc);
            }
        }
		public virtual void remove(TNpc npc) {
			int pos = heroes.IndexOf(npc);
            // An npc this player does not own is ignored.
            if(pos < 0) return;
			// The npc is taken off its cell before its GameObject is destroyed and it is marked
			// dead.
			npc.info.teleport(null);
			GameObject.Destroy(npc.gameObject);
			npc.info.dead = true;
            //refresh turn order
            if(Battle.player().current() == npc) Battle.turn.nextTurn();
		}
        void add(TNpc npc, TCell cell) {
            // The left half, where x is at most width/2 with integer division, faces direction 0
            // and the rest faces 3. With a width of 10, x 5 gives 0 and x 6 gives 3.
            add(npc, cell, cell.x <= BattleMap.field.width / 2 ? 0 : 3);
        }
        public virtual TNpc add(string name, TCell cell) {
			TNpc npc = (TNpc) ((GameObject) GameObject.Instantiate(TNpc.prefab(name), cell.position, Quaternion.identity)).GetComponent(typeof(TNpc));
            add(npc, cell, cell.x <= BattleMap.field.width / 2 ? 0 : 3);
            return npc;
        }
        public virtual void setRelations(TPlayer p, Relations f) {
            // A relation to itself is never stored; relation() always reports friend for the same
            // player.
            if(p == this) return;
            this.relations[p] = f;
        }
        public virtual Relations relation(TPlayer p) {
            // A player with no stored entry gets the default value 0.
            return this == p ? Relations.friend : (this.relations.ContainsKey(p) ? this.relations[p] : 0);
        }
        public override string ToString() {
            return "TPlayer; id:" + this.id + "; AI:" + AI;
        }
        public virtual TNpc current(int turn) {
            if(turn < 0) return null; //out
            if(turn > Battle.turn.Length()) return null; //out
            // The turn position is divided into equal shares per acting npc. With a length of 100
            // and 4 npcs the cost is 25, so turn 60 gives 2.4, which rounds to 2 and selects
            // turnOrder[1]. Turn 10 rounds to 0 and selects turnOrder[0], and a slot past the
            // count selects the last npc.
            int slot = Mathf.RoundToInt(turn / this.turnCost());
            return slot >= 1 ? (slot > this.turnOrder.Count ? this.turnOrder[this.turnOrder.Count-1] : this.turnOrder[slot-1]) : this.turnOrder[0];
        }
        public virtual float turnCost() {
            return Battle.turn.Length() / turnOrder.Count;
        }
        public virtual TNpc current() {
            return current(Battle.turn.current());
        }
        public virtual void resetTurn() {
            // Every npc in heroes, dead or alive, is sorted by haveTurn into exactly one of the
            // two lists.
            turnOrder.Clear();
            nonTurnHeroes.Clear();
            foreach(TNpc hero in heroes)
                if(hero.info.haveTurn) turnOrder.Add(hero);
                else nonTurnHeroes.Add(hero);
        }
        public static bool friends(TPlayer a, TPlayer b) {
            // Every relation except enemy counts as friendly; the unset default (0) is enemy.
            return a.relation(b) != Relations.enemy;
        }
        public virtual bool friend(TPlayer p) {
            return friends(this,p);
        }
        public virtual bool lost() {
            // Also returns true when the player has no npcs at all.
            foreach(TNpc hero in heroes) if(!hero.info.dead) return false;
            return true;
        }
        public virtual TBattleOrder toBattleOrder() {
            TBattleOrder BO = new TBattleOrder().setup(this.AI, this.hero, true);
            foreach(TNpc hero in heroes)
                if(!hero.info.dead) BO.add(new TBattleOrderHero(hero));
            return BO;
        }
    }
