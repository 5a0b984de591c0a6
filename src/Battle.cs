/*
 * A static hub holds the current battle's shared state: players, turn manager, action log, UI,
 * play system and network link. The expected order is create, which builds the field, UI and
 * managers and clears the player list, then getReady, which builds players from the fight setup,
 * prepares turns and replays saved actions, then start, which sets started and begins play. The
 * end checks in winner, draw and ended count only players whose AI is not Script.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

static public class Battle {


	[NonSerialized]
	public static TPlaySystem playSystem;
	[NonSerialized]
	public static bool started;
	[NonSerialized]
	public static bool ready;
	[NonSerialized]
	public static TTurnManager turn;
	[NonSerialized]
	public static TUI UI;
	[NonSerialized]
	public static TFieldActions actions;
	[NonSerialized]
	public static TNet net;

	//battle stuff
	[NonSerialized]
	public static List<TPlayer> players = new List<TPlayer>();
	[NonSerialized]
	public static TFight fight;

	static public void  setRelation(TPlayer a, TPlayer b, Relations f)
	{
		a.setRelations(b, f);
		b.setRelations(a, f);
	}
	
	/// <summary>
	/// Returns the single surviving non-Script player; if none survive, or two or more still stand,
	/// it returns null.
	/// </summary>
	static public TPlayer  winner()
	{
		TPlayer result = null;
		foreach (TPlayer p in players) {
			if(p.AI != AITypes.Script && !p.lost() )
                if(result==null){
                    result = p;
                }else
                    return null;
		}
		return result;			
	}
	
	/// <summary>
	/// True only when at least two non-Script players have lost.
	/// </summary>
	static public bool  draw()
	{
		var c=0;
		foreach (TPlayer p in players) {
			if(p.AI != AITypes.Script && p.lost() )
				c++;			
		}
		return c > 1;
	}
	
	static public bool  ended()
	{
		bool result = draw();
		if(!result)
			result = winner() != null;
		return result;
	}
	
	static public bool  active()
	{
		return started;
	}
	
	static public bool  sleep()
	{
		// Sleeping means the human cannot act now, either because animations hold the play system
		// or because the current player is not human.
		return playSystem.onHold() || player().AI != AITypes.Player;
	}

	static public void  updateField()
	{
		if(!started)
			return;

		BattleMap.clearFieldEffects();
		if(!sleep())
			BattleMap.updateFieldEffects(player());
	}
	
	static public TPlayer  viewPlayer()
	{
		var t = humanPlayer();
		return t!=null?t:players[0];
	}
	
	static public TPlayer  otherPlayer(TPlayer cp)
	{
		foreach (TPlayer p in players) {
			if(cp != p && p.AI != AITypes.Script)
				return p;
		}
		return null;
	}
	
	static public bool  winner_human()
	{
		return winner() == humanPlayer();
	}
	
	/// <summary>
	/// Prefers the current player if it is human, otherwise the first human in the list; null when
	/// there is no human.
	/// </summary>
	static public TPlayer humanPlayer()
	{
		var p = ((player().AI == AITypes.Player)?(player()):null);
		if(p==null)
			foreach (TPlayer pl in players) {
				if(pl.AI == AITypes.Player)
				{
					p = pl;
					break;
				}
			}
		return p;		
	}
	
	static public TPlayer  player()
	{
		return Battle.turn.player();
	}
	
	static public void  start()
	{
		started =  true;
		turn.beginGame();
	}

	static public void getReady(string s)
	{
		foreach (TBattleOrder player in fight.players) {
			var p = new TPlayer(0, player.AI, player.hero);
			// NPCs are added in reverse of getHeroes order.
			foreach(var npc in Enumerable.Reverse(player.getHeroes()))
				p.add(npc.Npc, npc.cell());
			addPlayer(p);
		}
		turn.prepare();
		// Replaying a saved action string rebuilds the battle state before the UI is first drawn.
		if(!string.IsNullOrEmpty(s))
			actions.fromString(s);

		ready = true;
		UI.update(viewPlayer(), player().current());
	}
	
	static public void  end(TPlayer winner)
	{
		// Saving is skipped when the battle was never started or has already finished.
		if(started)
			Game.save();
		playSystem.add(
				new TA_EndGame()
				);

		finish();
	}

	static public void finish(){
		started = false;
	}
	
	static public int  addPlayer(TPlayer p)
	{
		players.Add(p);
		// The id is the player's index in the list, so the first player gets 0.
		p.id = players.Count-1;
		return p.id;
	}
	
	static public void  create()
	{
		started = false;
		ready = false;
		
		BattleMap.field = GameObject.Find("gameField").GetComponent(typeof(TField)) as TField;
		BattleMap.create(fight.map);
		UI = new TUI(GameObject.Find("Main_Canvas"));
		BattleMap.auras = new TCellAuras();
		actions = new TFieldActions();
		TNpc.lastGenID = 0;
		turn = new TTurnManager();
		playSystem = new TPlaySystem();
		BattleMap.onClick(null);

		// Players are cleared here so that getReady rebuilds the list from scratch.
		players.Clear();

		foreach (TObstacleItem o in fight.obstacles) {
			BattleMap.field.addObstacle(o);
		}
	}
}
