/*
 * Runs an endless trial ladder: each human win stores the reached level as the player's score and
 * builds a new fight on a random map. The enemy team's strength grows with the level. The starting
 * level is the stored score minus 5, but never below 0. Enemies are drawn from npcs by strength,
 * and ranged units are capped at range_units_limt of the team's strength.
 */
using UnityEngine;

[System.Serializable]
public class TTrialMode : TGameMode {

	[System.NonSerialized]
	public static string[] maps = { "TBattleMap_graveyard", "TBattleMap_forest", "TBattleMap_sand" };
	// Enemies, strength and is it range
	[System.NonSerialized]
	public static TNpcLevel[] npcs = new TNpcLevel[] {
		new TNpcLevel("npc_trial_meele_weak", 0.7f, false),
		new TNpcLevel("npc_trial_range_weak", 0.7f, true),
		new TNpcLevel("npc_trial_meele", 1, false),
		new TNpcLevel("npc_trial_spider_cleave", 1, false),
		new TNpcLevel("npc_trial_spider_explode", 1, false),
		new TNpcLevel("npc_trial_spider_stun", 1, false),
		new TNpcLevel("npc_trial_spider_vamp", 1, false),
		new TNpcLevel("npc_trial_meele_fast", 1.3f, false),
		new TNpcLevel("npc_trial_caster_single", 1.3f, true),
		new TNpcLevel("npc_trial_caster_heal", 1.5f, true),
		new TNpcLevel("npc_trial_caster_aoe", 1.7f, true),
		new TNpcLevel("npc_trial_meele_strong", 2.5f, false)
	};
	// Npc with strength
	[System.Serializable]
	public class TNpcLevel {
		public TNpcLevel(string npc, float str, bool range)
		{
			this.npc = npc;
			this.str = str;
			this.range = range;
		}
		public string npc;
		public float str;
		public bool range;
	}
	[System.NonSerialized]
	public static float range_units_limt = 0.3f; // Not more than 30% of enemies

	public TTrialMode()
	{
		int lv = Game.pve.score - 5;
		if (lv < 0)
			lv = 0;
		Set("level", lv);
	}

	public virtual TBattleOrder getEnemy(float strength)
	{
		TBattleOrder o = new TBattleOrder().setup(AITypes.AI, null, false);
		float cur = 0;
		float ranged = 0;
		// Drawing stops once the total is within 0.5 of the target; for a strength of 5, units are
		// added until cur reaches at least 4.5.
		while(cur < strength - 0.5f) {
			// Once ranged strength already exceeds the cap, only melee units are drawn.
			TNpcLevel npc = getEnemyMaxTo(strength - cur, ranged > range_units_limt * strength);
			// A ranged pick that would take ranged strength over the limit is drawn again.
			if (npc.range && ranged + npc.str > range_units_limt * strength)
				continue;
			if (npc.range)
				ranged += npc.str;
			cur += npc.str;
			o.add(new TBattleOrderHero(npc.npc, null));
		}
		o.shuffleTurns();
		return (o);
	}
	public virtual TNpcLevel getEnemyMaxTo(float s, bool noRange)
	{
		// npcs is ordered by ascending str, so l becomes the count of entries no stronger than s.
		// For s=1.2, l is 7 (strengths 0.7 and 1), and raising a small s to 0.7 keeps l at least
		// 2.
		if (s < npcs[0].str) s = npcs[0].str;
		int l = 0;
		for(l = 0; l < npcs.Length; ++l)
			if (npcs[l].str > s) break;
		TNpcLevel got = null;
		while(true) {
			got = npcs[UnityEngine.Random.Range(0, l)];
			// With noRange set, it redraws until it gets a melee unit, and index 0 is always
			// melee.
			if (!noRange || !got.range) break;
		}
		return (got);
	}
	public virtual int level()
	{
		// Set(k, int) stored the level as a string, so it is parsed back here.
		return (int.Parse(Get("level").str));
	}

	public override void onFightEnd()
	{
		// If enemy won - get to menu and don't affect
		if (Battle.winner() != null && Battle.winner_human()) {
			Game.pve.setScore(level());
			play();
		} else Game.toMenu();
	}

	public override void play()
	{
		if (fight == null) {
			TBattleOrder team = Settings.current().getBattleorder();
			Set("team", team.toJSON());
			int ma = UnityEngine.Random.Range(0, maps.Length);
			// Level 0 gives a strength of 5, and level 4 gives 7.
			TBattleOrder enemy = getEnemy(5+level()*0.5f);
			TTrialFight trial = (TTrialFight)new TTrialFight().setup(TBattleMap.Find(maps[ma]), new TBattleOrder[] { team, enemy } );
			// The level rises after the enemy is built. From level 0 the enemy has a strength of
			// 5, the fight is labelled 1, and a win stores a score of 1.
			Set("level", level() + 1);
			trial.level = level().ToString();
			// Adds 1 to 3 obstacles, because the int overload of Random.Range excludes its upper
			// bound.
			trial.addRandomObstacles(UnityEngine.Random.Range(1, 4));
			playFight(trial);
		}
		else {
			// A resumed fight gets its level back from the mode's data for the loading screen.
			((TTrialFight)fight).level = level().ToString();
			playFight(); // Play battle
		}
	}
}
