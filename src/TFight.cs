/*
 * Describes one battle: its map, the players' battle orders, its obstacles and a free key/value
 * data object. It also drives the battle through its lifecycle. play builds a loading screen,
 * registers the fight as Battle.fight and loads the map's scene. The TFightInt component in that
 * scene then sends "load", "ready" and "start" through sys_event, which subclasses hook through
 * the on* methods. toJSON and fromJSON round-trip the fight, including the action log when it is
 * the active battle, and the owner game mode receives the end and exit callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TFight {

	public TBattleMap map;
	public TBattleOrder[] players;
	public string save = string.Empty;
	public List<TObstacleItem> obstacles = new List<TObstacleItem>();
	public TFightInt game;
	public bool resuming;
	public TGameMode owner;
	bool fromSaved;
	JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
	public virtual string name()
	{
		return (this.GetType().Name);
	}
	public virtual TFight	Set(string k, string v)
	{
		data.SetField(k, v);
		return (this);
	}
	public virtual TFight Set(string k, JSONObject v)
	{
		data.SetField(k, v);
		return (this);
	}
	/// <summary>
	/// Ints are stored as their decimal string, so 3 becomes "3", and readers must parse it back.
	/// </summary>
	public virtual TFight Set(string k, int v)
	{
		Set(k, v.ToString());
		return (this);
	}
	public virtual JSONObject Get(string k, string placeH)
	{
		// A missing key yields a new string node holding placeH instead of null, so callers can
		// read .str without a check.
		return (data.HasField(k) ? data[k] : (new JSONObject(JSONObject.Type.STRING) {str = placeH}));
	}
	public virtual TUIWindow getEndScreen()
	{
		TUI_endScreen sc = new TUI_endScreen("end_screen");
		sc.Set("win", Battle.winner() == Battle.humanPlayer());
		sc.Set("draw", Battle.draw());
		sc.Set("next", new System.Action(owner.sys_onFightEnd));
		return (sc);		
	}
	public virtual TUIWindow onExitClick()
	{
		TUI_dialog dial = new TUI_dialog("exit_dialog");
		dial.Set("message", Lang.menu("exit").Get("normal").value());
		dial.Set("yes", new System.Action(() => { if(canExit()) owner.onFightExit(); }));
		return (dial);
	}
	public virtual JSONObject Get(string k)
	{
		return (Get(k, string.Empty));
	}
	/// <summary>
	/// Instantiates the named class through its parameterless constructor; fromJSON uses this to
	/// restore the concrete type that name() recorded.
	/// </summary>
	public static TFight Find(string s)
	{
		System.Type ty = System.Type.GetType(s);
		return (TFight) System.Activator.CreateInstance(ty);
	}
	// Events
	public virtual void sys_event(string e)
	{
		if (e == "load")
			onLoad();
		else if (e == "ready") {
			// The exit button is added only at "ready", and a click builds its window from
			// onExitClick, which subclasses override.
			Battle.UI.windows.window(new TUI_exitBtn("exit_button").setOnExit(this.onExitClick));
			onReady();
		}
		else if (e == "start")
			onStart();
	}
	public virtual void onLoad()
	{
		Battle.net = null;
	}
	public virtual void onReady()
	{
		game.doStart();
	}
	public virtual bool canExit()
	{
		return(true);
	}
	public virtual void onStart()
	{
		// A fight restored from JSON skips the save at start, while a new fight saves.
		if (!resuming)
			Game.save();
	}
	public virtual void onTurnBegin(TNpc n)
	{
		
	}
	public virtual void onTurnEnd(TNpc n)
	{
		
	}
	public virtual void sys_onEnd()
	{
		// The background window is opened before onEnd opens the end screen.
		Battle.UI.windows.window(new TUI_colorBG("bg"));
		onEnd();
	}
	public virtual void onEnd()
	{
		Battle.UI.windows.window(getEndScreen());
	}
	public virtual TLoadScreen getLoadScreen()
	{
		TLoadScreen scr = new TLoadScreen();
		scr.tip = Lang.menu("tips").random().value();
		return (scr);
	}
	public virtual void play(TLoadScreen scr)
	{
		prePlay();
		// The map's scene overrides whatever scene the load screen carried.
		scr.setScene(map.scene);
		// Battle.fight must be set before the load, because TFightInt.Start in the new scene reads
		// it.
		Battle.fight = this;
		LoadingScreen.load(scr);
		Debug.Log("Battle begin: " + toJSON().ToString());
	}
	public virtual void play()
	{
		TLoadScreen sc = getLoadScreen();
		play(sc);
	}
	public virtual void prePlay()
	{
		// Override
	}
	public virtual void Update()
	{
		
	}
	public virtual void addRandomObstacles(int c)
	{
		for(int i = 0; i < c; ++i) {
			obstacles.Add(new TObstacleItem(map.getRandomObstacle(), null));
		}
	}
	public virtual JSONObject toJSON()
	{
		JSONObject d = new JSONObject(JSONObject.Type.OBJECT);
		d.SetField("name", this.name());
		d.SetField("data", data);
		// The action log is added only while this fight is the active battle; fromJSON reads it
		// back into save.
		if (Battle.active() && Battle.fight == this)
			d.SetField("saveGame", Battle.actions.toString());
		d.SetField("map", map.name());
		JSONObject jPlayers = new JSONObject(JSONObject.Type.ARRAY);
		foreach(TBattleOrder or in players) {
			jPlayers.Add(or.toJSON());
		}
		JSONObject jObstacles = new JSONObject(JSONObject.Type.ARRAY);
		foreach(TObstacleItem ob in obstacles) {
			JSONObject o = new JSONObject(JSONObject.Type.OBJECT);
			o.SetField("name", ob.item.name);
			// An obstacle with no placed point is written with x and y of -1, and fromJSON turns a
			// negative x back into a null point.
			o.SetField("x", ob.point != null ? ob.point.x : -1);
			o.SetField("y", ob.point != null ? ob.point.y : -1);
			jObstacles.Add(o);
		}
		d.SetField("players", jPlayers);
		d.SetField("obstacles", jObstacles);
		return (d);
	}
	public static TFight fromJSON(JSONObject j)
	{
		TFight fght = TFight.Find(j["name"].str);
		fght.data = j["data"];
		// Marking the fight as resuming makes onStart skip Game.save.
		fght.resuming = true;
		fght.map = TBattleMap.Find(j["map"].str);
		fght.save = j.HasField("saveGame") ? j["saveGame"].str : string.Empty;
		List<TBattleOrder> newOr = new List<TBattleOrder>();
		foreach(JSONObject jp in j["players"].list) {
			newOr.Add(TBattleOrder.fromJSON(jp));
		}
		foreach(JSONObject jo in j["obstacles"].list) {
			int x = (int)jo["x"].n;
			int y = (int)jo["y"].n;
			string name = jo["name"].str;
			TPoint point = x < 0 ? null : new TPoint(x, y);
			fght.obstacles.Add(new TObstacleItem(TBattleMap.getObstacle(name), point));
		}
		fght.players = newOr.ToArray();
		return (fght);
	}
	public virtual TFight setup(TBattleMap map, TBattleOrder[] players, string save)
	{
		this.map = map;
		this.players = players;
		// A null save becomes the empty string.
		this.save = save != null ? save : string.Empty;
		return (this);
	}
	public virtual TFight setup(TBattleMap map, TBattleOrder[] players)
	{
		this.setup(map, players, string.Empty);
		return (this);
	}
	public virtual void setOwner(TGameMode owner)
	{
		this.owner = owner;
	}
}
