/*
 * Holds a key/value data object, an optional tile map and the current fight, and relays scene and
 * fight transitions. playFight sets the mode as the fight's owner and starts the fight. The fight
 * later calls sys_onFightEnd or onFightExit, which clear the fight and then either call play again
 * or return to the menu. toJSON and fromJSON round-trip the mode by class name, so a saved mode
 * restores its map and any fight in progress and is marked resuming.
 */
using UnityEngine;

[System.Serializable]
public class TGameMode {

	JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
	protected TFight fight;
	public TTileMap map;

	public bool savable = true;
	public bool resuming;
	public virtual TGameMode Set(string k, string v)
	{
		data.SetField(k, v);
		return (this);
	}
	
	public virtual TGameMode Set(string k, JSONObject v)
	{
		data.SetField(k, v);
		return (this);
	}
	public virtual TGameMode Set(string k, int v)
	{
		Set(k, v.ToString());
		return (this);
	}
	
	
	public virtual JSONObject Get(string k, string placeH)
	{
		return (data.HasField(k) ? data[k] : (new JSONObject(JSONObject.Type.STRING) {str = placeH}));
	}
	public virtual JSONObject Get(string k)
	{
		return (Get(k, string.Empty));
	}
	public virtual TLoadScreen	getLoadScreen()
	{
		TLoadScreen scr = new TLoadScreen();
		scr.tip = Lang.menu("tips").random().value();
		return (scr);
	}
	
	public virtual void playFight(TFight f)
	{
		this.fight = f;
		playFight();
	}
	
	public virtual void playFight()
	{
		// With no fight set, nothing happens.
		if (fight != null) {
			fight.setOwner(this);
			fight.play();
		}
	}
	
	public virtual void onAwake()
	{
		// Loaded at first
	}
	public virtual void onStart()
	{
		// TGameModeInt.Start calls this: the game is saved first, then the loading screen is
		// dismissed.
		Game.save();
		LoadingScreen.setReady();
	}
	public virtual void sys_onFightEnd()
	{
		// The fight is cleared before onFightEnd runs, so a subclass's play() can build a new one;
		// TTrialMode checks fight == null for this.
		fight = null;
		onFightEnd();
	}
	public virtual void onFightEnd()
	{
		play();
	}
	public virtual void onFightExit()
	{
		fight = null;
		Game.toMenu();
	}

	public virtual void play()
	{
		
	}

	public virtual void Update()
	{
		
	}
	// Scenes
	public virtual void openScene(int i)
	{
		TLoadScreen sc = getLoadScreen();
		sc.setScene(i);
		LoadingScreen.load(sc);
	}
	
	// Serialization:
	public virtual void parseJSON(JSONObject j)
	{
		// The data is replaced as a whole, so the "data" key must be present.
		data = j["data"];
		if (j.HasField("map"))
			map = new TTileMap(j["map"]);
		if (j.HasField("fight"))
			fight = TFight.fromJSON(j["fight"]);
	}
	public static TGameMode fromJSON(JSONObject j)
	{
		TGameMode m = TGameMode.Find(j["name"].str);
		m.resuming = true;
		m.parseJSON(j);
		return (m);
	}
	public virtual JSONObject toJSON()
	{
		JSONObject d = new JSONObject(JSONObject.Type.OBJECT);
		d.SetField("name", name());
		if (fight != null)
			d.SetField("fight", fight.toJSON());
		if (map != null)
			d.SetField("map", map.toJSON());
		d.SetField("data", data);
		return (d);
	}
	public static TGameMode Find(string s)
	{
		System.Type ty = System.Type.GetType(s);
		return (TGameMode) System.Activator.CreateInstance(ty);
	}
	public virtual string name()
	{
		return (this.GetType().Name);
	}
	
}
