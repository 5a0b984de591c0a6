using System;

/// <summary>
/// A unit's stats. The value is the index into TStats.stat and into TNpcInfo's base stats, so the
/// values run 0..N-1 without gaps or aliases (TStats and TBattleOrder size arrays by GetValues).
/// none means "no resistance": its slot always holds 0, so it takes nothing off.
/// </summary>
[Serializable]
public enum Stat : int
{
	hp = 0,
	speed = 1,
	power = 2,
	counterattack = 3,
	resist_phys = 4,
	resist_magic = 5,
	none = 6
}

/// <summary>
/// Selector keys; TSHelper.type tells which kind of test each one is.
/// </summary>
[Serializable]
public enum S : int
{
	range, moveRange, x, y, hp, hpPercent, speed, power, armor,
	empty, npc, enemy, friend,
	aura,
	less, more, lessEq, moreEq, eq, notEq
}

[Serializable]
public enum SType : int
{
	none, @int, @bool, subInt
}

[Serializable]
public enum SpellSchool : int
{
	phys, fire, shadow, mind, lighing, araneskhi, poison,
	sys_other, sys_move, sys_wait, sys_passive, sys_death
}

[Serializable]
public enum LookSide : int
{
	face, side, back
}

[Serializable]
public enum SpellType : int
{
	meele, range, spell, action, system
}

/// <summary>
/// enemy is the zero value: TPlayer reads a relation never set as 0, so the sides of a battle are
/// enemies unless set otherwise.
/// </summary>
[Serializable]
public enum Relations : int
{
	enemy = 0,
	friend = 1
}

/// <summary>
/// Kinds of cell highlight, drawn in this order (a later kind wins on a shared cell).
/// </summary>
[Serializable]
public enum CellEffects : int
{
	autoattack, movable, castable, castableFriend, castableEnemy, nextTurn
}

/// <summary>
/// The names are saved (ToString / Enum.Parse), so their spelling must stay.
/// </summary>
[Serializable]
public enum AITypes : int
{
	Player, AI, Script, online
}

[Serializable]
public enum Vector3Axis : int
{
	x = 0,
	y = 1,
	z = 2
}

/// <summary>
/// All values are non-negative: TSpell uses (SpellTargets)(-1) for "not set".
/// </summary>
[Serializable]
public enum SpellTargets : int
{
	self, friends, otherFriends, enemy, cell, emptyCell
}

/// <summary>
/// The value is the start column counted from the team's back edge (TBattleOrder).
/// </summary>
[Serializable]
public enum BattleRole : int
{
	range = 0,
	support = 1,
	meele = 2
}

[Serializable]
public enum PvPq : int
{
	off, on, connect
}

/// <summary>
/// The value is the Animator's "Action" parameter.
/// </summary>
[Serializable]
public enum Anim : int
{
	None = 0,
	Idle = 1,
	Walk = 2,
	Attack = 3,
	Spell = 4,
	Death = 5
}

/// <summary>
/// The zero value must have an AI in TAI.find.
/// </summary>
[Serializable]
public enum AImodes : int
{
	meele_close = 0,
	range_lowHP = 1,
	meele_lowArmor = 2,
	selfcast_spell1 = 3
}

[Serializable]
public enum WindowMode : int
{
	normal, fit, stretch
}

/// <summary>
/// The negated value is the Animator's attack action (TModel_human), so none is 0.
/// </summary>
[Serializable]
public enum WeaponTypes : int
{
	Sword = 1,
	Oversize = 2
}

/// <summary>
/// Auras are processed in ascending order of this value.
/// </summary>
[Serializable]
public enum SpellPriority : int
{
	standart = 0
}

[Serializable]
public enum SpellApplyMode : int
{
	replace, free, stack
}
