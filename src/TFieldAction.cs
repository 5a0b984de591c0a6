/*
 * A single battle move: a spell name plus the int ids of the caster, the target and an optional
 * cell. It can be written to and rebuilt from a "spell|caster|target|position" string, such as
 * "attack|3|5|0", and perform turns the ids back into objects and casts. Target and cell ids share
 * one field: perform tries an NPC first and falls back to a cell. A Position of 0 means no cell,
 * and a target of 0 means the caster.
 */
using UnityEngine;
using System;

[Serializable]
public class TFieldAction
{
	public string Spell;
	public int Caster;
	public int Target;
	public int Position;
	public bool network_send;
	/// <summary>
	/// initialized is false on every new instance, so each constructor sets network_send to true.
	/// </summary>
	private bool initialized;

	[NonSerialized]
	static char separator='|';
	
	public TFieldAction(string s)
	{
        if(!initialized)
        {
            network_send = true;
            initialized = true;
        }

		// A string containing "$" becomes a wait by the current NPC. It is not sent over the
		// network and is not parsed; any other string needs four '|' fields with ints in the last
		// three.
		if(s.IndexOf("$") < 0) {
			var arr = s.Split(separator);
			setup(arr[0], int.Parse(arr[1]), int.Parse(arr[2]), int.Parse(arr[3]));
		}
		else {
			var t = Battle.player().current();
			setup(t.info.spellbook.Get("wait"), t, t, null);
			network_send = false;
		}
	}
	
	public TFieldAction(string spell, int caster, int target, int position)
	{
        if(!initialized)
        {
            network_send = true;
            initialized = true;
        }

		setup(spell, caster, target, position);
	}
	
	public TFieldAction(string spell, TNpc caster, System.Object target, TCell position)
	{
        if(!initialized)
        {
            network_send = true;
            initialized = true;
        }

		setup(spell, caster, target, position);
	}
	
	public virtual string toString()
	{
		return Spell+separator+Caster+separator+Target+separator+Position;
	}
	
	public virtual TNpc caster()
	{
		return TNpc.find(Caster);
	}

	public virtual TNpc target()
	{
		return TNpc.find(Target);
	}
	
	public virtual TFieldAction perform()
	{
		System.Object target = this.target();
		if(target == null)
			target = TCell.find(Target);
		TCell position = (Position == 0)?null:TCell.find(Position);
		SpellBook.Cast(Spell, caster(), target, position);
		return this;
	}
	
	private void setup(string spell, int caster, int target, int position)
	{
		Spell = spell;
		Caster = caster;
		Target = target;
		if(target == 0)
			Target = caster;
		Position = position;
	}
	
	private void setup(string spell, TNpc caster, System.Object target, TCell position)
	{
		int t=caster.info.id;
		if(target !=null)
			 t = (target.GetType() == typeof(TNpc))?((TNpc)target).info.id:((TCell)target).id;
		setup(spell, caster.info.id, t, (position!=null)?position.id:0);
	}
}
