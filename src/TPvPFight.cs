/*
 * A two-player fight over the network. On load it attaches the net instance, on ready it starts
 * checking turns, and during the human player's turns Update counts a turn timer down. When fewer
 * than shot_timer_at seconds remain, the spell bar shows a countdown, and at zero a "$wait" action
 * is performed. Exiting forfeits through a KillTeam action, and the end posts a win or a loss.
 */
using UnityEngine;

// Serializable async fight around the world for two players!

[System.Serializable]
public class TPvPFight : TFight {

	public float turn_timer = -1;
	public bool timer_active = false;
	[System.NonSerialized]
	public static int shot_timer_at = 15;
	
	public override void onLoad()
	{
		base.onLoad();
		Battle.net = TNet.instance();
	}
	public override void onReady()
	{
		base.onReady();
		Battle.net.checkTurns(true);
	}
	public override void onTurnBegin(TNpc n)
	{
		if (n.info.owner.AI == AITypes.Player)
			setTimer(Game.pvp.timer);
		else
			Battle.UI.turn_text.@lock(Lang.menu("pvp").Get("enemy_turn").value() );
	}
	public override void onTurnEnd(TNpc n)
	{
		Battle.UI.turn_text.unlock();
		setTimer(-1);
	}
	public virtual void setTimer(float t)
	{
		// Without a spell bar timer nothing changes, and turn_timer keeps its previous value.
		if (Battle.UI.spellBar.timer() == null)
			return;
		turn_timer = t;
		Battle.UI.spellBar.timer().clearTimer();
		timer_active = false;
	}
	public override void Update()
	{
		if (turn_timer > 0) {
			turn_timer -= Time.deltaTime;
			// With a 30 second turn, the countdown appears once the timer drops below 15. It
			// appears only once per setTimer call, because timer_active stays true.
			if (turn_timer < shot_timer_at && !timer_active) {
				timer_active = true;
				Battle.UI.spellBar.timer().setTimer(shot_timer_at);
			} if (turn_timer <= 0) {
				TFieldAction act = new TFieldAction("$wait");
				Battle.actions.perform(act);
			}
		}
	}
	public override TUIWindow onExitClick()
	{
		TUIWindow exit = null;
		if (Battle.player().AI == AITypes.Player) {
			exit = base.onExitClick();
			exit.Set("message", Lang.menu("exit").Get("pvp").value());
		} else exit = new TUI_message("message").Set("message", Lang.menu("exit").Get("pvp_waitTurn").value());
		return (exit);
	}
	public override bool canExit()
	{
		TNpc hero = Battle.humanPlayer().heroes[0];
		TFieldAction act = new TFieldAction("KillTeam", hero, hero, null);
		Battle.actions.perform(act);
		// Returning false keeps onFightExit from being called; the exit instead goes through the
		// KillTeam action performed on the human's first hero.
		return (false);
	}
	public override void onEnd()
	{
		Battle.net.checkTurns(false);
		TNet.post(new TSendAction(Battle.winner() != Battle.humanPlayer() ? "$lost" : "$win", -1));
		base.onEnd();
	}
}
