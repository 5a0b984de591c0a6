/*
 * Serializable base stats and default spell names for a unit, passed to TNpcInfo to build its
 * stats and spellbook. Defaults: 100 hp, 5 speed, 50 power, 1 counterattack and 10 armor.
 * baseResistance stays 0, and spells and passive stay unset.
 */
using System;
using UnityEngine;

[System.SerializableAttribute]
public class TNpcDefalts
{
	public AImodes AIMode;
	public BattleRole role;
	[Header("Base stats")]
	public int baseHp;
	public int baseSpeed;
	public int basePower;
	public int baseCounterattack;
	public int baseArmor;
	public int baseResistance;
	[Header("Base spells")]
	public string attack;
	public string move;
	public string death;
	public string counterattack;
	public string wait;
	public string[] spells;
	public string[] passive;
	public TNpcDefalts()
	{
		baseHp = 100;
		baseSpeed = 5;
		basePower = 50;
		baseCounterattack = 1;
		baseArmor = 10;
		attack = "DefaultMeeleAttack";
		move = "DefaultMove";
		death = "DefaultDeath";
		counterattack = "DefaultCounterattack";
		wait = "DefaultWait";
	}
}
