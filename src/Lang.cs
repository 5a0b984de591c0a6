/*
 * Holds localized text. Lang trims an id and asks the locale object returned by Config.locale()
 * for a TLangPack, and it substitutes an empty pack when the answer is null. Callers then take a
 * string from the pack with Get or random, which wrap it in a TLocaleString. They fill %key%
 * placeholders through chained format calls before reading value().
 */
using System;
using System.Collections.Generic;
using System.Linq;


[Serializable]
public class TLocaleString{
	private string fvalue;
	public TLocaleString(string value){fvalue=value;}
	
	public virtual string value(){return fvalue;}
	
	/// <summary>
	/// Matches placeholders of the form %key% with the key lowercased, as format replaces them.
	/// </summary>
	public virtual bool haveKey(string key){return fvalue.IndexOf("%"+key.ToLower()+"%")>=0;}
	
	/// <summary>
	/// This changes this instance in place and returns it, so calls can be chained. Every
	/// occurrence is replaced, and only the key is lowercased, not the text. For example,
	/// format("dmg",5) on "Hit %dmg%" gives "Hit &lt;b&gt;5&lt;/b&gt;".
	/// </summary>
	public virtual TLocaleString format(string key,string value){
		fvalue=fvalue.Replace("%"+key.ToLower()+"%","<b>"+value+"</b>");
		return this;
	}
	
	public virtual TLocaleString format(string key,int value){
		return format(key,value.ToString());
	}
}


[Serializable]
public class TLangPack{
	private Dictionary<string,string> data;
	private bool initialized;
	
	/// <summary>
	/// Each constructor starts with an empty dictionary; initialized is always false at that
	/// point.
	/// </summary>
	public TLangPack(){
		if(initialized==false){
			data=new Dictionary<string,string>();
			initialized=true;
		}
	}
	
	public TLangPack(string k,string v){
		if(initialized==false){
			data=new Dictionary<string,string>();
			initialized=true;
		}
		Set(k,v);
	}

	public virtual TLangPack Set(string k,string v){
		data[k]=v;
		return this;
	}
	
	/// <summary>
	/// The values are copied to a list and one is picked at random. The int overload of
	/// Random.Range excludes its maximum, so Range(0,Count) always yields a valid index. An empty
	/// pack gives the error marker.
	/// </summary>
	public virtual TLocaleString random(){
		if(data.Count>0){
			var r=data.Values.ToList();
			return new TLocaleString(r[UnityEngine.Random.Range(0,r.Count)]);
		}
		else return new TLocaleString("#Locale error#");
	}
	
	/// <summary>
	/// Returns whichever value the dictionary enumerates first, or the error marker when the pack
	/// is empty.
	/// </summary>
	public virtual TLocaleString Get(){
		return data.Count>0 ? new TLocaleString(data.First().Value) : new TLocaleString("#Locale error#");
	}
	
	public virtual TLocaleString Get(string k){
		return !data.ContainsKey(k) ? new TLocaleString("#Locale error#") : new TLocaleString(data[k]);
	}
}

[Serializable]
public class TLocale{
	/// <summary>
	/// Every lookup returns null here, which Lang turns into an empty pack. All text therefore
	/// resolves to "#Locale error#" unless a subclass overrides these methods.
	/// </summary>
	public virtual TLangPack aura(string id){
		return null;
	}
	
	public virtual TLangPack spell(string id){
		return null;
	}
	
	public virtual TLangPack npc(string id){
		return null;
	}
	
	public virtual TLangPack menu(string id){
		return null;
	}
}

public static class Lang{
	
	/// <summary>
	/// A null from the locale becomes an empty pack, so callers can call Get without a null check.
	/// </summary>
	private static TLangPack answer(TLangPack a){
		return a!=null ? a : new TLangPack();
	}
	
	public static TLangPack npc(string s){
		return answer(Config.locale().npc(s.Trim()));
	}
	
	public static TLangPack menu(string s){
		return answer(Config.locale().menu(s.Trim()));
	}
	
	public static TLangPack spell(string id){
		return answer(Config.locale().spell(id.Trim()));
	}
	
	public static TLangPack aura(string id){
		return answer(Config.locale().aura(id.Trim()));
	}
}
