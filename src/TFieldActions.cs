/*
 * Keeps the ordered log of every performed action. The log can be written out as one '@'-joined
 * string and replayed from one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

[Serializable]
public class TFieldActions
{
	[NonSerialized]
	public static char separator = '@';
	
	public List<TFieldAction> log;

	public TFieldActions()
	{
		log = new List<TFieldAction>();
	}

	public virtual void  perform(TFieldAction a)
	{
		// An action is posted only for a human caster, only while online and started, and only if
		// it is marked for sending. Its index is log.Count before the add, which is its place in
		// the log.
		bool online = Battle.net != null &&
						Battle.started &&
						a.caster().info.owner.AI == AITypes.Player &&
						a.network_send;

		if(online)
			TNet.post(new TSendAction(a.toString(), log.Count));

		log.Add(a);

		a.perform();
		if(Battle.started)
			Game.save();
	}
	
	public virtual int count()
	{
		return log.Count();
	}
	
	public virtual string toString()
	{
		var s = string.Empty;
		foreach(TFieldAction a in log)
		{
			s+= (s!=string.Empty)?(separator+a.toString()):a.toString();
		}
		return s;
	}
	
	/// <summary>
	/// The input must not be empty: "" splits to one empty entry that cannot be parsed. Each entry
	/// is replayed through perform, so it is logged again.
	/// </summary>
	public virtual void  fromString(string s)
	{
		var arr=s.Split(separator);
		foreach(var a in arr)
			perform(new TFieldAction(a));
	}

}
