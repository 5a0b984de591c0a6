/*
 * Steps turns across players in rotation. Each player acts for its current NPC in turn; after the
 * last player the turn number rises, and once it passes Length, the largest turnOrder size, a
 * global round ends, auras and heroes tick, and everything resets. Begin and end hooks push aura
 * timers for every living NPC and skip dead NPCs. prepare resets and then advances once, so the
 * first actor is usually player index 1, not 0.
 */
using UnityEngine;
using System;
using System.Linq;

[Serializable]
public class TTurnManager
{
	private int turn;
	private int  fCurrentPlayer;
	private int  fglobal;//global turn counter;
	private int flength;
	
	public TTurnManager()
	{
		turn=1;
	}
	
	public virtual int current()
	{
		return turn;
	}
	
	public virtual int global()
	{
		return fglobal;
	}
	
	public virtual TPlayer player()
	{
		// A negative index falls back to player 0.
		return Battle.players[(fCurrentPlayer>=0)?fCurrentPlayer:0];
	}
	
	public virtual float Length()
	{
		return  flength;
	}
	
	public virtual void  onTurnBegin(TNpc n)
	{
		if(!n.info.haveTurn)
			return;
		
		if(n.info.owner.AI == AITypes.Player)
			BattleMap.onClick(new TClickDefault(n, null));
		Battle.playSystem.add(
				new TA_UpdateUI().Set("npc", n)
			.Set("player", Battle.viewPlayer())
		);
		
		// AI NPCs act on their own only while the battle is started.
		if(n.info.owner.AI == AITypes.AI && Battle.started)
			n.AI.sys_go();
	}
	
	public virtual void  onTurnEnd(TNpc n)
	{
		n.info.stats.refill();
		n.info.cooldowns.tick();
		BattleMap.onClick(null);
	}

	public virtual void sys_onTurnBegin(TNpc n)
	{
		if((n==null) || Battle.ended())
			return;
	
		pushAurasTimer(n ,true);
		if(!n.info.dead)	
			onTurnBegin(n);
	}
	
	private void  sys_onTurnEnd(TNpc n)
	{
		if((n==null) || Battle.ended())
			return;
		
		pushAurasTimer(n, false);
		if(!n.info.dead)
			onTurnEnd(n);
	}

	public virtual void  nextTurn()
	{
		Battle.fight.onTurnEnd(this.player().current());

		this.fnextTurn();

		Battle.fight.onTurnBegin(this.player().current());
	}

	public virtual void  beginGame()
	{
		// This calls onTurnBegin directly, so the first turn pushes no aura timers and skips the
		// ended and dead checks.
		onTurnBegin(player().current());
		Battle.fight.onTurnBegin(this.player().current());
	}
	
	public virtual void  reset()
	{ 
		int maxl=0;
		foreach (TPlayer p in Battle.players) {
			if(maxl<p.turnOrder.Count)
				maxl = p.turnOrder.Count;
		}
		flength = maxl;
		foreach (TPlayer p in Battle.players) {
			p.resetTurn();
		}
		fCurrentPlayer=0;
		turn=1;
	}
	
	public virtual void  prepare()
	{
		reset();
		nextTurn();
	}

	private void  fnextTurn()
	{
		sys_onTurnEnd(player().current());
		
		//player
		TPlayer p;

		do {
			fCurrentPlayer++;
			if(fCurrentPlayer>=Battle.players.Count)
			{
				fCurrentPlayer = 0;
				turn++;
				// The reset inside the loop sets turn back to 1 and the player index to 0.
				if(turn>Length())
				{//end of turn
					fglobal++;
					//tick auras!!!
					globalTurn_tick();
					reset();
				}
			}
			p=player();
		} while (p.current()==null ||
				(p.current()==p.current(turn-1) && turn>1)
			);
		var n = p.current();
		sys_onTurnBegin(n);

		// If the NPC is still current but dead or unable to act, the turn passes on at once by
		// recursion.
		if(p.current() == n)
			if(n.info.dead || !n.info.canTurn())
				fnextTurn();
	}
	
	//called from sys_turn begin/end
	private void  pushAurasTimer(TNpc npc, bool beginTurn)
	{
		foreach (TPlayer p in Battle.players) {
			foreach (TNpc n in p.heroes) {
				if(!n.info.dead)
					n.info.stats.auraSystem.tick(npc, beginTurn);
			}
		}
	}
	
	//called from fnextTurn
	private void  globalTurn_tick()
	{
		foreach (TPlayer p in Battle.players) {
			if(p.hero!=null)
				p.hero.turnTick();
			
			// NPCs outside the turn order get one begin/end pair per global round, so their auras
			// still tick.
			foreach (TNpc n in p.nonTurnHeroes) {
				sys_onTurnBegin(n);
				sys_onTurnEnd(n);
			}
		}
	}

}
