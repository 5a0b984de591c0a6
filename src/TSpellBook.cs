/*
 * Resolves spell keys to spell names. Fixed action keys such as "attack", "move", "death",
 * "counterattack" and "wait" are looked up in a system dictionary. Keys of the form "slot" plus a
 * number index into a list of learned spells that holds no duplicates. After either lookup, every
 * aura in the aura system may replace the result for that key, and the last matching aura wins.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[System.Serializable]
public class TSpellBook {
	Dictionary<string, string>  system = new Dictionary<string, string>();

	List<string> book = new List<string>();

	TAuraSystem auraSys;

	public TSpellBook(TAuraSystem auraSys){
		system["attack"] = "DefaultMeeleAttack";
		system["move"] = "DefaultMove";
		system["death"] = "DefaultDeath";
		system["counterattack"] = "DefaultCounterattack";
		system["wait"] = "DefaultWait";
		
		this.auraSys = auraSys;
	}

	public virtual int count(){
		return book.Count();
	}

	public virtual void Add(string s){
		// Duplicates are ignored, so each spell name appears once and the slot numbers of the
		// other spells stay unchanged.
		if(book.IndexOf(s) < 0)
			book.Add(s);
	}

	public virtual void Add(string[] spells){
		foreach(string s in spells)
			Add(s);
	}

	public virtual void Set(string k, string spell){
		this.system[k] = spell;
	}

	public virtual string[] spells(){
		string[] result = new string[this.book.Count()];
		for(int i = 0; i < result.Length; i++)
			result[i] = Get(i);
		return result;
	}

	int to_index(string k){
		// "slot2" yields 2; keys that do not start with "slot" yield -1, which makes Get treat
		// them as system keys.
		return k.StartsWith("slot") ? System.Convert.ToInt32(k.Substring(4)) : -1;
	}

	public virtual string Get(int i){
		return book[i];
	}

	public virtual string Get(string name){
		int index = to_index(name);
		string spell = null;
		if(index < 0)
			spell = system[name]; 
		else
			spell = book[index];
		// Replacements are matched on the requested key (for example "attack" or "slot0"), not on
		// the resolved spell name.
		foreach(TAura a in auraSys.auras){
			if(a.spells_replace.ContainsKey(name)){
				spell = a.spells_replace[name];
			}
		}
		return spell;
	}
}
