/*
 * Persists player slots and a saved game in PlayerPrefs. Settings keeps a '@'-joined list of slot
 * prefixes under "players", and each slot is a TSettings whose keys hold a hero and a battle order
 * as JSON. open makes a slot current and records its prefix under "lastOpened". New appends a
 * prefix and writes a starting hero and battle order, while Delete removes both the prefix and the
 * slot's keys. The saved game lives in global keys and is accepted only while its stored version
 * matches Config.version.
 */
using System;
using System.Linq;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TSettings{
	
	public int id;
	private string fprefix;
	
	public TSettings(string fprefix,int id){
		this.fprefix=fprefix;
		this.id=id;
	}
	
	/// <summary>
	/// Writes the hero first, then a battle order for that hero with six fixed npc entries. A fresh
	/// slot can therefore be read back by gethero and getBattleorder straight away.
	/// </summary>
	public TSettings(string fprefix,THero h){
		this.fprefix=fprefix;
		this.save(h);
		var o=new TBattleOrder().setup(AITypes.Player,h,true);
		o.add(new TBattleOrderHero("npc_heavy_armor_knight",null));
		o.add(new TBattleOrderHero("npc_heavy_armor_mace",null));
		o.add(new TBattleOrderHero("npc_medium_armor_spearman",null));
		o.add(new TBattleOrderHero("npc_bowman",null));
		o.add(new TBattleOrderHero("npc_medium_armor_knight",null));
		o.add(new TBattleOrderHero("npc_heavy_armor_swordsman",null));
		this.save(o);
	}
	
	public virtual string prefix(){return fprefix;}
	
	public virtual string Get(string s){
		return PlayerPrefs.GetString(key(s),String.Empty);
	}
	
	/// <summary>
	/// Prefix "2" and name " Hero " give the key "2_hero".
	/// </summary>
	private string key(string s){return fprefix+"_"+s.Trim().ToLower();}
	
	public virtual void Set(string k,string value){
		PlayerPrefs.SetString(key(k),value);
		PlayerPrefs.Save();
	}
	
	public virtual void Delete(string k){
		PlayerPrefs.DeleteKey(key(k));
		PlayerPrefs.Save();
	}
	
	public virtual THero gethero(){
		return THero.fromJSON(new JSONObject(Get("hero")));
	}
	/// <summary>
	/// The battle order JSON does not carry the hero; it is reattached from the slot's separately
	/// stored hero.
	/// </summary>
	public virtual TBattleOrder getBattleorder(){
		var r=TBattleOrder.fromJSON(new JSONObject(Get("battleOrder")));
		r.hero=gethero();
		return r;
	}
	public virtual void delete(){
		Delete("hero");
		Delete("battleOrder");
	}
	
	public virtual void save(THero h){
		Set("hero",h.toJSON().ToString());
	}
	
	public virtual void save(TBattleOrder o){
		Set("battleOrder",o.toJSON().ToString());
	}
}

public static class Settings{
	
	[NonSerialized]
	private static TSettings settings;
	
	[NonSerialized]
	private static int version=1;
	
	[NonSerialized]
	public static char separator='@';
	
	public static bool open(string s){
		if(!hasPrefix(s)) return false;
		settings=new TSettings(s,idOf(s));	
		Set("lastOpened",s);
		return true;	
	}
	
	/// <summary>
	/// Here id is an index into the prefix list, not the prefix text itself.
	/// </summary>
	public static bool open(int id){
		var ff=getPrefixes();
		if(id<0 || id>=ff.Length) return false;
		settings=new TSettings(ff[id],idOf(ff[id]));	
		Set("lastOpened",ff[id]);
		return true;	
	}
	
	public static TSettings current(){return settings;}
	
	public static bool hasPrefix(string s){
		var ff=getPrefixes();
		foreach (var f in ff) if(s==f) return true;
		return false;
	}
	
	/// <summary>
	/// Takes the last listed prefix plus one. Prefixes "1@2@3" give "4", and an empty list gives
	/// "1".
	/// </summary>
	private static string newPrefix(){
		var ff=getPrefixes();
		var r=ff.Length>0 ? UnityBuiltins.parseInt(ff[ff.Length-1]) : 0;
		return (r+1).ToString();
	}
	
	/// <summary>
	/// Wipes every PlayerPrefs key, including the saved game and lastOpened. It then creates four
	/// slots, which on the now empty list get prefixes "1" to "4", and opens the first.
	/// </summary>
	public static void createForNewGame(){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		var first=New(new THero());
		New(new THero());
		New(new THero());
		New(new THero());
		open(first);
	}
	
	/// <summary>
	/// The extended prefix list is saved before the TSettings constructor writes the slot's hero
	/// and battle order under the new prefix.
	/// </summary>
	public static string New(THero h){
		var ff=getPrefixes().ToList();
		var prefix=newPrefix();
		ff.Add(prefix);
		savePrefixes(ff.ToArray());
		new TSettings(prefix,h);		
		return prefix;
	}
	
	private static string[] getPrefixes(){
		var s=Get("players");
		return !String.IsNullOrEmpty(s) ? s.Split(separator) : new string[]{};
	}
	
	/// <summary>
	/// The separator goes only between entries, so ["1","2"] is stored as "1@2". An empty array
	/// stores an empty string, which getPrefixes reads back as no prefixes.
	/// </summary>
	private static void savePrefixes(string[] pf){
		var s=String.Empty;
		foreach (var f in pf) s+=(s!=String.Empty ? separator.ToString() : string.Empty)+f;
		Set("players",s);
	}
	
	/// <summary>
	/// Returns the position of the trimmed prefix in the list, or -1 when it is not listed.
	/// </summary>
	public static int idOf(string s){
		var ff=getPrefixes();
		s=s.Trim();
		for(var i=0;i<ff.Length;i++) if(ff[i]==s) return i;
		return -1;
	}	
	
	public static TSettings[] list(){
		var ff=getPrefixes();
		var r=new System.Collections.Generic.List<TSettings>();
		foreach (var f in ff) r.Add(new TSettings(f,idOf(f)));
		return r.ToArray();	
	}
	
	public static void Delete(TSettings s){
		var ff=getPrefixes().ToList();
		ff.Remove(s.prefix());
		savePrefixes(ff.ToArray());		
		s.delete();
	}
	
	/// <summary>
	/// The version is checked first, so a saveGame written under a different Config.version counts
	/// as absent.
	/// </summary>
	public static bool hasSavedGame(){
		var r = Settings.Get("saveGame_version",String.Empty)==Config.version.ToString();
		if(r){
			r=Settings.has("saveGame");
		}
		return r;
	}
	
	public static TGameMode getSavedGame(){
		return !hasSavedGame() ? null : TGameMode.fromJSON(new JSONObject(Get("saveGame")));
	}
	
	public static void deleteSavedGame(){
		Delete("saveGame");
		Delete("saveGame_version");
	}
	
	public static void saveGame(TGameMode m){
		Set("saveGame",m.toJSON().ToString());
		Settings.Set("saveGame_version",Config.version.ToString());
	}
	
	public static int playerCount(){
		return getPrefixes().Length;
	}	
	
	/// <summary>
	/// lastOpened holds a prefix; the parsed number is passed back as that prefix string, so a
	/// missing value gives -1 and opens nothing, and so does a prefix no longer listed.
	/// </summary>
	public static bool openLast(){
		var n=UnityBuiltins.parseInt(Get("lastOpened","-1"));
		return n>=0 && Settings.open(n.ToString());
	}
	
	
	public static bool Bool(string s){return Get(s,"False")=="True";}
	public static void  Bool(string s,bool v){Set(s,v.ToString());}
	
	public static string Get(string s){return Get(s,String.Empty);}
	public static string Get(string s,string def){
		return PlayerPrefs.GetString(key(s),def);
	}
	
	public static void Delete(string k){
		PlayerPrefs.DeleteKey(key(k));
		PlayerPrefs.Save();
	}
	
	private static string key(string s){return s.Trim().ToLower();}
	
	public static bool has(string k){
		return PlayerPrefs.HasKey(key(k));
	}
	
	public static void Set(string k,string value){
		PlayerPrefs.SetString(key(k),value);
		PlayerPrefs.Save();
	}
}
