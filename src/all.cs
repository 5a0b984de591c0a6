/*
 * Defines battle spells for several unit kinds, built on TSpell, PassiveSpell or the Default
 * attack, counterattack, move and wait bases. Each class sets its cast fields in prepare and in
 * perform applies numbered effects and named auras. Where present, effects returns a coefficient
 * by id, and fillTooltip fills placeholders from static tuning values. Some spells chain further
 * casts by name through SpellBook.Cast, such as a push followed by a strike, or a unit attacking
 * itself. The Pikeman spells share one piece of state, a cell stored on an APikeman_position aura
 * on the caster, which the other Pikeman spells read back.
 */
using System.Collections.Generic;

/// <summary>
/// Sets nextTurn to true and puts ADefaultWait on the caster. In the shown code, armor and resist
/// feed only the tooltip. Araneskhi_pray inherits prepare, fillTooltip and perform from this class
/// and builds on them through base calls.
/// </summary>
[System.Serializable]
public class DefaultWait:TSpell{
	[System.NonSerialized]
	public static int armor=10;
	[System.NonSerialized]
	public static int resist=15;
	public override void prepare(){
		type=SpellType.system;
		school=SpellSchool.sys_wait;
		castingAnimation=Anim.None;
		targets_select=SpellTargets.self;
		range=-1;}
	public override TLocaleString fillTooltip(TLocaleString s){
		return s.format("armor",armor).format("resist",resist);}
	public override void perform(){
		nextTurn=true;
		applyAura("ADefaultWait");}}
///////// Knight /////////
[System.Serializable]
public class Knight_Charge:TSpell{
	/// <summary>
	/// Tooltip values only; perform just applies AKnight_charge and leaves nextTurn false.
	/// </summary>
	[System.NonSerialized]
	public static int bonus_armor=20;
	[System.NonSerialized]
	public static int bonus_speed=2;
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.None;
		nextTurn=false;
		range=-1;
		Cooldown=3;
		targets_select=SpellTargets.self;}
	public override TLocaleString fillTooltip(TLocaleString s){
		return s.format("speed", bonus_speed).format("armor",bonus_armor);}
	public override void perform(){applyAura("AKnight_charge");}}
/// <summary>
/// Selected on the caster with radius 1 and enemy results; perform only applies AKnight_Threat, and
/// its 2.5 hp coefficient is the same one Knight_Threat_attack deals.
/// </summary>
[System.Serializable]
public class Knight_Threat:TSpell{// Угроза
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.None;
		Cooldown=3;
		nextTurn=false;
		radius=1;
		targets_select=SpellTargets.self;
		targets_result=SpellTargets.enemy;
		}
	public override TEffect effects(int id){
		return (new TEffect()).setup(2.5f, true, Stat.hp, this);}
	public override void perform(){
		applyAura("AKnight_Threat");}}
/// <summary>
/// Strike that cannot be counterattacked and leaves nextTurn false; it deals its single effect 0.
/// </summary>
[System.Serializable]
public class Knight_Threat_attack: TSpell{// удар
	public override void prepare(){
		castingAnimation=Anim.Attack;
		counterattackable=false;
		nextTurn=false;}
	public override TEffect effects(int id){
		return (new TEffect()).setup(2.5f, true, Stat.hp, this);}
	public override void perform(){
		applyEffect(0);}}
/// <summary>
/// Melee hit at range 1 that may move first; any id other than 0 returns null from effects, so
/// callers must only ask for 0.
/// </summary>
[System.Serializable]
public class Knight_ShieldHit:TSpell{// Удар щитом
	public override void prepare(){
		castingAnimation=Anim.Attack;
		range=1;
		movable=true;
		Cooldown=2;}
	public override TLocaleString fillTooltip(TLocaleString s){
		// The speed shown comes from the aura class's static, not from this spell.
		return base.fillTooltip(s).format("speed", AKnight_ShieldHit.speed);}
	public override TEffect effects(int id){
		switch (id){
			case 0:{
				return (new TEffect()).setup(1, true, Stat.hp, this);}
			default:{
				return null;}}}
	public override void perform(){
		// Damage is applied before the aura.
		applyEffect(0);
		applyAura("AKnight_ShieldHit");}}
[System.Serializable]
public class Knight_Swipe:TSpell{// Размах
	public override void prepare(){
		Cooldown=3;
		targets_select=SpellTargets.self;
		nextTurn=false;}
	public override void perform(){applyAura("AKnight_Swipe");}}
/// <summary>
/// Hits every enemy within the spell's range of the caster instead of a single target.
/// </summary>
[System.Serializable]
public class Knight_Swipe_attack:DefaultMeeleAttack{// размах (удар)
	public override TNpcSelector targets(){
		return caster.selector().select(S.range, range).select(S.enemy);}}
[System.Serializable]
public class Knight_Swipe_counterattack:DefaultCounterattack{// Размах (контрудар)
	public override TNpcSelector targets(){
		return caster.selector().select(S.range, range).select(S.enemy);}}
/// <summary>
/// A two-step execution: the target is pushed, then struck by a separate spell.
/// </summary>
[System.Serializable]
public class Knight_Execution:TSpell{// Казнь
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.None;
		range=1;
		Cooldown=2;
		movable=true;}
	public override TEffect effects(int id){
		return (new TEffect()).setup(4, true, Stat.hp, this);}
	public override void perform(){
		// The target is the caster of StepFromTarget, stepping away from the caster's cell. Only
		// after that does the caster cast the non-counterattackable 4× strike on it, so the order
		// of these two casts decides where the strike lands.
		SpellBook.Cast("StepFromTarget", target as TNpc, caster.info.position, null);
		SpellBook.Cast("Knight_Execution_attack", caster, target);}}
[System.Serializable]
public class Knight_Execution_attack:TSpell{// Казнь (удар)
	public override void prepare(){
		castingAnimation=Anim.Attack;
		counterattackable=false;
		nextTurn=false;}
	public override TEffect effects(int id){
		return (new TEffect()).setup(4, true, Stat.hp, this);}
	public override void perform(){
		applyEffect(0);}}
[System.Serializable]
public class Knight_DefenceStance:TSpell{// Стойка защиты
	/// <summary>
	/// Shown in the tooltip under the keys defence and cc; the aura applied in perform is
	/// AKnight_DefenceStance.
	/// </summary>
	[System.NonSerialized]
	public static int bonus_armor=21;
	[System.NonSerialized]
	public static int bonus_cc=1;
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.None;
		nextTurn=false;
		range=-1;
		Cooldown=3;
		targets_select=SpellTargets.self;}
	public override TLocaleString fillTooltip(TLocaleString s){
		return base.fillTooltip(s).format("defence", bonus_armor).format("cc", bonus_cc);}
	public override void perform(){
		applyAura("AKnight_DefenceStance");}}
/// <summary>
/// Deals 2× damage, then stuns the same target with AStun.
/// </summary>
[System.Serializable]
public class Knight_Mace_Crush:TSpell{// Сокрушение
	public override void prepare(){
		castingAnimation=Anim.Attack;
		range=1;
		movable=true;
		Cooldown=4;}
	public override TEffect effects(int id){
		return (new TEffect()).setup(2, true, Stat.hp, this);}
	public override void perform(){
		applyEffect(0);
		applyAura("AStun");}}
[System.Serializable]
public class Knight_Mace_Strike:TSpell{// Удар
	/// <summary>
	/// Shown in the tooltip as armor; perform deals 1× damage, then applies AKnight_Mace_Strike.
	/// </summary>
	[System.NonSerialized]
	public static int debuff_armor=25;
	public override void prepare(){
		castingAnimation=Anim.Attack;
		range=1;
		Cooldown=3;
		movable=true;}
	public override TEffect effects(int id){
		return (new TEffect()).setup(1, true, Stat.hp, this);}
	public override TLocaleString fillTooltip(TLocaleString s){
		return base.fillTooltip(s).format("armor", debuff_armor);}
	public override void perform(){
		applyEffect(0);
		applyAura("AKnight_Mace_Strike");}}
/// <summary>
/// Area hit around the caster: range 0 and radius 1 with enemy results, dealing effect 0 and then
/// the suppress aura. The tooltip values come from AKnight_Mace_Suppress's statics, with length
/// fixed at 1.
/// </summary>
[System.Serializable]
public class Knight_Mace_Suppress:TSpell{// Дисоциация
	public override void prepare(){
		castingAnimation=Anim.Attack;
		range=0;
		radius=1;
		Cooldown=3;
		targets_select=SpellTargets.self;
		targets_result=SpellTargets.enemy;
		nextTurn=false;}
	public override TEffect effects(int id){
		return (new TEffect()).setup(1, true, Stat.hp, this);}
	public override TLocaleString fillTooltip(TLocaleString s){
		s.format("power", AKnight_Mace_Suppress.power);
		s.format("speed", AKnight_Mace_Suppress.speed);
		s.format("counterattack", AKnight_Mace_Suppress.counterattack);
		return s.format("length", 1);}
	public override void perform(){
		applyEffect(0);
		applyAura("AKnight_Mace_Suppress");}
}
///////// Warrior /////////
[System.Serializable]
public class Warrior_SecondWind:TSpell{// Второе дыхание
	/// <summary>
	/// Self-targeted action on a 2-turn cooldown that only applies AWarrior_SecondWind.
	/// </summary>
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.None;
		nextTurn=false;
		Cooldown=2;
		targets_select=SpellTargets.self;
		}
	public override void perform(){
		applyAura("AWarrior_SecondWind");
	}
}
/// <summary>
/// Friend-targeted first aid; the coefficient 1.6 is set up with false as its second argument,
/// unlike the damage spells here, which pass true.
/// </summary>
[System.Serializable]
public class Warrior_FirstAid:TSpell{// Оказать первую помощь
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.Spell;
		targets_select=SpellTargets.friends;
		Cooldown=3;
		nextTurn=false;
		}
	public override TEffect effects(int id){
		return (new TEffect()).setup(1.6f, false, Stat.hp, this);}
	public override void perform(){
		applyEffect(0);}
}
/// <summary>
/// Battle cry whose self-buff scales with how many allies it reaches. The tooltip shows power 10
/// per ally, 20 for a single ally, and length 2.
/// </summary>
[System.Serializable]
public class Warrior_Shout:TSpell{// Боевой клич
	[System.NonSerialized]
	public static int power_coif=10;
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.Spell;
		nextTurn=false;
		Cooldown=2;
		range=-1;
		radius=2;
		targets_select=SpellTargets.friends;
		targets_result=SpellTargets.otherFriends;}
	public override TLocaleString fillTooltip(TLocaleString s){
		s.format("power", power_coif);
		s.format("speed", AWarrior_Shout_friends.speed);
		s.format("power_friend", power_coif*2);
		s.format("speed_friend", AWarrior_Shout_friend.speed);
		return s.format("length", 2);}
	/// <summary>
	/// Casting on oneself picks every other friend within radius 2; casting on anyone else narrows
	/// the targets to that one NPC.
	/// </summary>
	public override TNpcSelector targets(){
		if(caster==target){
			return caster.selector().select(S.range, radius).select(SpellTargets.otherFriends);}
		else{
			return (new TNpcSelector(caster)).fill(new TNpc[]{target as TNpc});}}
	public override void perform(){
		// Carries the power value into the caster's AWarrior_Shout aura.
		var @params = new Dictionary<string, object>();
		if (caster == target){
			// applyAura returns the auras it placed, so their count is the number of allies
			// reached. For example, 3 allies give power 3×10 = 30. With no ally in reach the
			// caster gets no AWarrior_Shout at all.
			var count=applyAura("AWarrior_Shout_friends").Length;
			if (count>0){
				@params["power"]=count*power_coif;
				applyAura("AWarrior_Shout", new TNpc[]{caster}, @params);}}
		else{
			// Targeting one ally gives a fixed power of 2×10 = 20, and that ally receives
			// AWarrior_Shout_friend.
			@params["power"]=2*power_coif;
			applyAura("AWarrior_Shout_friend");
			applyAura("AWarrior_Shout", new TNpc[]{caster}, @params);}}
}
///////// Pikeman /////////
[System.Serializable]
public class Pikeman_move:DefaultMove{
	/// <summary>
	/// Keeps the default move's setup but clears nextTurn. Pikeman_Attack and Pikeman_flang cast
	/// this move to return the pikeman to its stored cell.
	/// </summary>
	public override void prepare(){
		base.prepare();
		nextTurn=false;}
	/// <summary>
	/// Usable only while the caster carries an APikeman_position aura.
	/// </summary>
	public override bool available(){return stackOf("APikeman_position").Length > 0;}
}
/// <summary>
/// After an ordinary melee attack, walks the caster back to the cell stored by Pikeman_position, if
/// that aura is present.
/// </summary>
[System.Serializable]
public class Pikeman_Attack: DefaultMeeleAttack{
	public override void end(){
		if (stackOf("APikeman_position").Length > 0){
			SpellBook.Cast("Pikeman_move", caster, (stackOf("APikeman_position")[0] as APikeman_position).pos);}}}
[System.Serializable]
public class Pikeman_position: TSpell{
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.None;
		nextTurn=false;
		Cooldown=1;
		range=-1;
		targets_select=SpellTargets.emptyCell;
		}
	public override void perform(){
		// Takes the first aura returned, which requires applyAura to return at least one for the
		// caster. The chosen cell is then written onto that aura.
		var aura=applyAura("APikeman_position", new TNpc[]{caster})[0];
		(aura as APikeman_position).pos=target as TCell;}
}
/// <summary>
/// Flank attack whose damage grows with how many NPCs surround the target.
/// </summary>
[System.Serializable]
public class Pikeman_flang: TSpell{
	[System.NonSerialized]
	public static float base_dmg=1;
	[System.NonSerialized]
	public static float perFrined_dmg=1;
	public override void prepare(){
		castingAnimation=Anim.Attack;
		Cooldown=2;
		movable=true;}
	public override TEffect effects(int id){
		switch (id){
			case 0:{
				return (new TEffect()).setup(base_dmg, true, Stat.hp, this);}
			case 1:{
				return (new TEffect()).setup(perFrined_dmg, true, Stat.hp, this);}
			case 2:{
				// Counts NPCs within range 1 of the target that its own selector marks as enemy,
				// leaving out the caster. With 2 such NPCs the coefficient is 1 + 1×2 = 3.
				var count=(target as TNpc).selector().select(S.range, 1).select(S.enemy).remove(caster).count();
				return (new TEffect()).setup(base_dmg+perFrined_dmg*count, true, Stat.hp, this);}
			default:{
				return null;}}}
	/// <summary>
	/// Shows the combined effect 2, so the displayed value already includes the neighbour bonus.
	/// </summary>
	public override TEffect dispalyEffect(){
		return effects(2);}
	/// <summary>
	/// Returns the caster to the stored post, the same way Pikeman_Attack.end does.
	/// </summary>
	public override void end(){
		if (stackOf("APikeman_position").Length > 0){
			SpellBook.Cast("Pikeman_move", caster, (stackOf("APikeman_position")[0] as APikeman_position).pos);}
		}
	public override void perform(){
		// The target gets the combined damage, then ASilence.
		applyEffect(2);
		applyAura("ASilence");}
}
/// <summary>
/// Orders another friend to walk to the pikeman's stored cell.
/// </summary>
[System.Serializable]
public class Pikeman_march: TSpell{
	/// <summary>
	/// Largest move range, in cells, that the ally may need to reach the post; also shown in the
	/// tooltip.
	/// </summary>
	public int max_walk_range = 2;
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.None;
		targets_select=SpellTargets.otherFriends;
		Cooldown=3;
		range=-1;
		nextTurn=false;}
	public override bool available(){return stackOf("APikeman_position").Length > 0;}
	public override TLocaleString fillTooltip(TLocaleString s){
		return s.format("walk_range", max_walk_range);}
	public override void perform(){
		var pos=(stackOf("APikeman_position")[0] as APikeman_position).pos;
		// Moves only when the stored cell lies within 2 move-range steps of the ally. The ally's
		// own "move" spell performs the walk, with the ally as caster; otherwise nothing happens.
		if ((target as TNpc).info.position.selector().select(S.moveRange, max_walk_range).have(pos)){
			SpellBook.Cast((target as TNpc).info.spellbook.Get("move"), target as TNpc, pos);}}
}
///////// Bowman /////////
[System.Serializable]
public class Bowman_flame_arrow: TSpell{// Пламенная стрела
	/// <summary>
	/// Ranged 2× hit, then ASilence and ABowman_flame_arrow on the same target; the tooltip gives
	/// lengths 2 and 1.
	/// </summary>
	public override void prepare(){
		type=SpellType.range;
		castingAnimation=Anim.Attack;
		range=-1;
		Cooldown=3;
		targets_select=SpellTargets.enemy;}
	public override TEffect effects(int id){
		switch (id){
			case 0:{
				return (new TEff_rangeAttack()).setup(2, true, Stat.hp, this);}
			case 1:{
				return (new TEffect()).setup(1, true, Stat.hp, this).setSchool(SpellSchool.fire);}
			default:{
				return null;}}}
	public override TLocaleString fillTooltip(TLocaleString s){
		s.format("length", 2);
		return s.format("length_silence", 1);}
	public override void perform(){
		applyEffect(0);
		applyAura("ASilence");
		applyAura("ABowman_flame_arrow");}}
/// <summary>
/// Chosen on the caster, but targets() widens it to every other friend with no range filter, and
/// each gets ABowman_signal_arrow.
/// </summary>
[System.Serializable]
public class Bowman_signal_arrow: TSpell{// Сигнальная стрела
	[System.NonSerialized]
	public static int bonus = 18;
	public override void prepare(){
		type=SpellType.action;
		castingAnimation=Anim.Attack;
		range=-1;
		Cooldown=3;
		nextTurn=false;
		targets_select=SpellTargets.self;}
	public override TNpcSelector targets(){return caster.selector().select(SpellTargets.otherFriends);}
	public override TLocaleString fillTooltip(TLocaleString s){
		return s.format("power", bonus);}
	public override void perform(){applyAura("ABowman_signal_arrow");}
}
/// <summary>
/// The default ranged attack, on a 2-turn cooldown and allowed to move first.
/// </summary>
[System.Serializable]
public class Bowman_moveAttack: DefaultRangeAttack{
	public override void prepare(){
		base.prepare();
		Cooldown=2;
		movable=true;}
}
///////// Hiit Witch /////////
[System.Serializable]
public class Hiit_Witch_attack: TSpell{// атака байта
	/// <summary>
	/// Mind spell dealing 0.5× damage, then AHiit_Witch_attack.
	/// </summary>
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.mind;
		range=-1;
		castingAnimation=Anim.Spell;}
	public override TEffect effects(int id){
		switch(id){
			case 0:{
				return (new TEffect()).setup(0.5f, true, Stat.hp, this);}
			default:{
				return null;}}}
	public override void perform(){
		applyEffect(0);
		applyAura("AHiit_Witch_attack");}}
/// <summary>
/// Melee attack aimed at its own caster, which cannot be counterattacked; Hiit_Witch_fear makes the
/// frightened target cast it on itself.
/// </summary>
[System.Serializable]
public class SelfAttack: DefaultMeeleAttack{
	public override void prepare(){
		base.prepare();
		targets_select=SpellTargets.self;
		targets_result=SpellTargets.self;
		counterattackable=false;}
}
/// <summary>
/// Frightens a target into hurting itself and backing off.
/// </summary>
[System.Serializable]
public class Hiit_Witch_fear: TSpell{// Испуг
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.mind;
		range=-1;
		castingAnimation=Anim.Spell;
		Cooldown=3;}
	public override TEffect effects(int id){
		switch(id){
			case 0:{
				return (new TEffect()).setup(1, true, Stat.hp, this);}
			case 1:{
				return (new TEff_UseTargetPower()).setup(1, true, Stat.hp, this);}
			default:{
				return null;}}}
	/// <summary>
	/// The shown value comes from TEff_UseTargetPower with coefficient 1, while the tooltip gives
	/// step 2.
	/// </summary>
	public override TEffect dispalyEffect(){
		return effects(1);}
	public override TLocaleString fillTooltip(TLocaleString s){
		return s.format("step", 2);}
	public override void perform(){
		// The target first strikes itself. It then takes two separate StepFromTarget moves away
		// from the caster's cell, which matches the tooltip's step 2.
		SpellBook.Cast("SelfAttack", target as TNpc, target);
		SpellBook.Cast("StepFromTarget", target as TNpc, caster.info.position);
		SpellBook.Cast("StepFromTarget", target as TNpc, caster.info.position);}}
/// <summary>
/// Heal that also benefits the caster.
/// </summary>
[System.Serializable]
public class Hiit_Witch_white_water: TSpell{// белая вода
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.araneskhi;
		castingAnimation=Anim.Spell;
		targets_select=SpellTargets.friends;
		Cooldown=2;
		range=-1;}
	public override TEffect effects(int id){
		switch (id){
			case 0:{
				return (new TEffect()).setup(1.5f, false, Stat.hp, this);}
			case 1:{
				return (new TEffect()).setup(0.5f, false, Stat.hp, this);}
			default:{
				return null;}}}
	public override TLocaleString fillTooltip(TLocaleString s){
		s.format("resist", AHiit_Witch_white_water.resist);
		s.format("resist_self", AHiit_Witch_white_water_self.resist);
		return s.format("length", 1);}
	public override void perform(){
		// The caster gets its 0.5 effect and self aura first; the chosen friend then gets the 1.5
		// effect and AHiit_Witch_white_water.
		applyEffect(1, new TNpc[]{caster});
		applyAura("AHiit_Witch_white_water_self", new TNpc[]{caster});
		applyEffect(0);
		applyAura("AHiit_Witch_white_water");}}
/// <summary>
/// Enemy spell dealing 0.5× damage and applying AHiit_Witch_white_fire, whose static aoe_range is
/// shown in the tooltip.
/// </summary>
[System.Serializable]
public class Hiit_Witch_white_fire: TSpell{// белый огонь
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.araneskhi;
		castingAnimation=Anim.Spell;
		targets_select=SpellTargets.enemy;
		Cooldown=3;
		range=-1;
		nextTurn=false;}
	public override TLocaleString fillTooltip(TLocaleString s){
		s.format("aoe_range", AHiit_Witch_white_fire.aoe_range);
		return s.format("length", 2);}
	public override TEffect effects(int id){
		switch (id){
			case 0:{
				return (new TEffect()).setup(0.5f, true, Stat.hp, this);}
			case 1:{
				return (new TEffect()).setup(0.5f, true, Stat.hp, this);}
			default:{
				return null;}}}
	public override void perform(){
		applyEffect(0);
		applyAura("AHiit_Witch_white_fire");}}
///////// Brotherhood /////////
[System.Serializable]
public class Brotherhood_attack: TSpell{
	/// <summary>
	/// Lightning strike that spreads through a chain of adjacent NPCs.
	/// </summary>
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.lighing;
		range=-1;
		Cooldown=1;
		castingAnimation=Anim.Spell;
		nextTurn=false;}
	public override TEffect effects(int id){
		switch(id){
			case 0:{
				return (new TEffect()).setup(0.5f, true, Stat.hp, this);}
			default:{
				return null;}}}
	/// <summary>
	/// Depth-first walk: every NPC within range 1 of the current one is added once and then
	/// explored in turn. The list check stops revisits, so a chain A–B–C gathers all three. A deep
	/// chain means deep recursion, and each IndexOf is a linear search.
	/// </summary>
	public static void getCloseTargets(TNpcSelector s, List<TNpc> data){
		TNpc[] targets=s.select(S.range, 1).data;
		for (var i=0; i<targets.Length; i++){
			if (data.IndexOf(targets[i])<0){
				data.Add(targets[i]);
				getCloseTargets(targets[i].selector(), data);}}}
	public static TNpcSelector targets(TNpc target){
		TNpcSelector s=target.selector();
		var data=new List<TNpc>();
		getCloseTargets(s, data);
		// Keeps only the gathered NPCs that a selector based on the target marks as friend.
		return (new TNpcSelector(target)).fill(data.ToArray()).select(S.friend);}
	public override TNpcSelector targets(){return targets(target as TNpc);}
	public override void perform(){
		applyEffect(0);}
}
/// <summary>
/// Counterattack version: the same chain of targets, with effect 0 cut to 0.17 and other ids left
/// to the default counterattack.
/// </summary>
[System.Serializable]
public class Brotherhood_cc_attack: DefaultCounterattack{
	public override void prepare(){
		base.prepare();
		type=SpellType.spell;
		school=SpellSchool.lighing;
		range=-1;
		castingAnimation=Anim.Spell;}
	public override TNpcSelector targets(){return Brotherhood_attack.targets(target as TNpc);}
	public override TEffect effects(int id){
		switch(id){
			case 0:{
				return (new TEffect()).setup(0.17f, true, Stat.hp, this);}
			default:{
				return base.effects(id);}}}
}
/// <summary>
/// Passive that applies ABrotherhood_thunder_armor_passive when performed.
/// </summary>
[System.Serializable]
public class Brotherhood_thunder_armor_passive:PassiveSpell{
	public override void perform(){
		applyAura("ABrotherhood_thunder_armor_passive");
		}}
/// <summary>
/// Friend-targeted armor buff; the tooltip shows armor 30 and length 2.
/// </summary>
[System.Serializable]
public class Brotherhood_thunder_armor:TSpell{// Молниеносная броня
	[System.NonSerialized]
	public static int bonus_armor=30;
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.lighing;
		castingAnimation=Anim.Spell;
		nextTurn=false;
		Cooldown=2;
		targets_select=SpellTargets.friends;
		range=-1;}
	public override TLocaleString fillTooltip(TLocaleString s){
		s.format("armor", bonus_armor);
		return s.format("length", 2);}
	public override void perform(){
		applyAura("ABrotherhood_thunder_armor");}}
/// <summary>
/// Deals 1× to enemies within radius 1 of the caster, then puts ABrotherhood_catch_lighing on the
/// caster. The tooltip's power 25 is a literal.
/// </summary>
[System.Serializable]
public class Brotherhood_catch_lighing:TSpell{// Шалость
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.lighing;
		castingAnimation=Anim.Spell;
		targets_select=SpellTargets.self;
		targets_result=SpellTargets.enemy;
		Cooldown=3;
		range=0;
		radius=1;
		nextTurn=false;}
	public override TLocaleString fillTooltip(TLocaleString s){
		s.format("aoe_range", radius);
		s.format("power", 25);
		return s.format("length", 2);}
	public override TEffect effects(int id){
		switch(id){
			case 0:{
				return (new TEffect()).setup(1, true, Stat.hp, this);}
			case 1:{
				return (new TEffect()).setup(3, true, Stat.hp, this);}
			default:{
				return null;}}}
	public override void perform(){
		applyEffect(0);
		applyAura("ABrotherhood_catch_lighing", new TNpc[]{caster});}}
/// <summary>
/// Storm whose strength depends on how close the caster stands to the field's centre.
/// </summary>
[System.Serializable]
public class Brotherhood_storm: TSpell{// Молниеносная буря
	/// <summary>
	/// Set in prepare only while a battle is active; when it is null, effects falls back to a
	/// middle distance.
	/// </summary>
	public TCell center;
	public int max_range=4;
	public float base_coif = 0.56f;
	public int targetCount=1;
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.lighing;
		range=-1;
		radius=-1;
		Cooldown=1;
		castingAnimation=Anim.Spell;
		targets_select=SpellTargets.self;
		if (Battle.active()) center=BattleMap.field.center();
		}
	public override TEffect effects(int id){
		// Distance from the centre is clamped to at most max_range - 1 = 3. With no centre the
		// distance is 4/2 = 2.
		var dist=(center!=null?center.range(caster.info.position):max_range/2);
		if (dist>=max_range) dist=max_range-1;
		// A side effect: when a centre exists, the current enemy count is stored in targetCount
		// each time effects is called.
		targetCount=(center!=null?targets().count():1);
		// The closer to the centre, the larger the value: distance 1 gives 0.56×3 = 1.68, while
		// distance 4 or more is clamped to 3 and gives 0.56.
		var value = base_coif*(max_range-dist);
		switch(id){
			case 0:{
				return (new TEff_splitDamage()).setTartgetsCount(targetCount).setup(value, true, Stat.hp, this);}
			case 1:{
				return (new TEffect()).setup(base_coif, true, Stat.hp, this);}
			case 2:{
				return (new TEffect()).setup(base_coif*max_range, true, Stat.hp, this);}
			case 3:{
				return (new TEff_splitDamage()).setTartgetsCount(1).setup(value, true, Stat.hp, this);}
			default:{
				return null;}}}
	public override TNpcSelector targets(){
		// All enemies of the caster, with no range limit.
		return caster.selector().select(S.enemy);}
	public override void perform(){
		// perform uses effect 3, which splits the distance-based value with a target count fixed
		// at 1 rather than the stored targetCount.
		applyEffect(3);}}

//////////////////////////////
[System.Serializable]
public class AraneskhiMeeleAttack:DefaultMeeleAttack{
	/// <summary>
	/// The normal melee attack, followed by an AAraneskhi_Mark on its target.
	/// </summary>
	public override void perform(){
		base.perform();
		applyAura("AAraneskhi_Mark");
	}
}
[System.Serializable]
public class AraneskhiCounterattack:DefaultCounterattack{
	/// <summary>
	/// The normal counterattack, also followed by an AAraneskhi_Mark.
	/// </summary>
	public override void perform(){
		base.perform();
		applyAura("AAraneskhi_Mark");
	}
}
/// <summary>
/// A wait that also prays: it takes the whole DefaultWait behaviour and adds an ally buff and
/// damage to marked enemies.
/// </summary>
[System.Serializable]
public class Araneskhi_pray:DefaultWait{
	[System.NonSerialized]
	public static int spellResist=10;
	[System.NonSerialized]
	public static float dmg_per_mark=0.1f;
	public override void prepare(){
		base.prepare();
		castingAnimation=Anim.Spell;
	}
	/// <summary>
	/// Every friend of the caster; virtual so a subclass can narrow who gets the pray aura.
	/// </summary>
	public virtual TNpc[] getFriends(){
		return caster.selector().select(S.friend).data;}
	/// <summary>
	/// Enemies whose selection by the AAraneskhi_Mark aura passes with the argument 1.
	/// </summary>
	public static TNpcSelector getMarked(TNpc caster){
		return caster.selector().select(S.enemy).select(S.aura, "AAraneskhi_Mark", 1);}
	public override TLocaleString fillTooltip(TLocaleString s){
		// The prayer's resist goes in before the wait's own (15) would fill the same key.
		return base.fillTooltip(s.format("resist", spellResist)).format("length", 1);}
	public override TEffect effects(int id){
		switch(id){
			case 0:{
				// Per-mark damage of 0.1 on a base of 0, marked as araneskhi school.
				return (new TEff_araneskhiPerAura()).setDmgPerMark(dmg_per_mark).setup(0, true, Stat.hp, this).setSchool(SpellSchool.araneskhi);}
			case 1:{
				return (new TEffect()).setup(dmg_per_mark, true, Stat.hp, this).setSchool(SpellSchool.araneskhi);}
			default:{
				return base.effects(id);}}}
	public override void perform(){
		// The inherited wait ends the turn and applies ADefaultWait before the pray aura and the
		// mark damage are added.
		base.perform();
		applyAura("AAraneskhi_pray", getFriends());
		applyEffect(0, getMarked(caster).data);}
}
[System.Serializable]
public class Araneskhi_inspiration:TSpell{
	[System.NonSerialized]
	public static int power_coif=25;
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.araneskhi;
		castingAnimation=Anim.Spell;
		nextTurn=false;
		Cooldown=2;
		range=-1;
		targets_select=SpellTargets.otherFriends;}
	public override TLocaleString fillTooltip(TLocaleString s){
		s.format("power", power_coif);
		return s.format("length", 2);}
	public override void perform(){
		applyAura("AAraneskhi_inspiration");}
}
/// <summary>
/// Enemy spell that deals damage and then marks the target.
/// </summary>
[System.Serializable]
public class Araneskhi_fireball:TSpell{
	[System.NonSerialized]
	public static float base_dmg=0.5f;
	[System.NonSerialized]
	public static float mark_dmg=0.8f;
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.araneskhi;
		castingAnimation=Anim.Spell;
		targets_select=SpellTargets.enemy;
		Cooldown=2;
		range=-1;
		nextTurn=false;}
	public override TEffect effects(int id){
		switch(id){
			case 0:{
				// Base 0.5 plus 0.8 per mark through TEff_araneskhiPerAura; ids 1 and 2 return the
				// two parts separately.
				return (new TEff_araneskhiPerAura()).setDmgPerMark(mark_dmg).setup(base_dmg, true, Stat.hp, this);}
			case 1:{
				return (new TEffect()).setup(base_dmg, true, Stat.hp, this);}
			case 2:{
				return (new TEffect()).setup(mark_dmg, true, Stat.hp, this);}
			default:{
				return null;}}}
	public override void perform(){
		// The damage effect runs before this cast adds its AAraneskhi_Mark.
		applyEffect(0);
		applyAura("AAraneskhi_Mark");}}
/// <summary>
/// Friend buff; the tooltip shows resist 20, charges 3, power 10 and length 1, and perform only
/// applies AAraneskhi_rush.
/// </summary>
[System.Serializable]
public class Araneskhi_rush:TSpell{
	[System.NonSerialized]
	public static int resist=20;
	[System.NonSerialized]
	public static int charges=3;
	[System.NonSerialized]
	public static int power_bonus=10;
	public override void prepare(){
		type=SpellType.spell;
		school=SpellSchool.araneskhi;
		castingAnimation=Anim.Spell;
		nextTurn=false;
		Cooldown=3;
		range=-1;
		targets_select=SpellTargets.friends;}
	public override TLocaleString fillTooltip(TLocaleString s){
		s.format("resist", resist);
		s.format("charges", charges);
		s.format("power", power_bonus);
		return s.format("length", 1);}
	public override void perform(){
		applyAura("AAraneskhi_rush");}}

///////// Hiit Hunter /////////
[System.Serializable]
public class Hiit_hunter_Attack:DefaultMeeleAttack{
	/// <summary>
	/// Default melee attack with range widened to 2.
	/// </summary>
	public override void prepare(){
		base.prepare();
		range=2;}
}
[System.Serializable]
public class Hiit_hunter_Counterattack:DefaultCounterattack{
	/// <summary>
	/// Default counterattack with the same range of 2.
	/// </summary>
	public override void prepare(){
		base.prepare();
		range=2;}
}
/// <summary>
/// Hands control to the hunter's pet rather than acting itself.
/// </summary>
[System.Serializable]
public class Hiit_hunter_command:TSpell{
	public override void prepare(){
		type=SpellType.action;
		school=SpellSchool.phys;
		Cooldown=1;
		range=0;
		castingAnimation=Anim.None;
		nextTurn=false;
		showEffect=false;
		targets_select=SpellTargets.self;}
	public override bool available(){
		// Offered only while getPet returns a pet that is not dead.
		var pet=Hiit_hunter_pet.getPet(caster);
		return (pet && !pet.info.dead);}
	/// <summary>
	/// Selects the pet as the NPC to control for this action.
	/// </summary>
	public override void setup(){
		control_npc=Hiit_hunter_pet.getPet(caster);}
	/// <summary>
	/// Left empty, so the action deals no effect or aura of its own.
	/// </summary>
	public override void perform(){}}
