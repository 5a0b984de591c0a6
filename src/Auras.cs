using System;
using System.Collections.Generic;

// The auras the spells apply by name (SpellBook.GetAura). Lengths count ticks: an aura loses one
// on the begin and one on the end tick of its tickNpc's turn, so one turn of a tooltip is 2.
// setup() also builds the templates stackOf uses, so it sets constants only; whatever needs the
// spell, target or data goes in prepare() or apply().

///////// Default /////////
[System.Serializable]
public class ADefaultWait:TAura{// Защита
	public override void setup(){
		length=2;
		buffs=new TBuff[]{
			new TBuff(DefaultWait.armor, Stat.resist_phys, this),
			new TBuff(DefaultWait.resist, Stat.resist_magic, this)};}}
///////// Knight /////////
[System.Serializable]
public class AKnight_charge:TAura{// Рывок
	public override void setup(){
		length=2;
		buffs=new TBuff[]{
			new TBuff(Knight_Charge.bonus_speed, Stat.speed, this),
			new TBuff(Knight_Charge.bonus_armor, Stat.resist_phys, this)};}}
[System.Serializable]
public class AKnight_Threat:TAura{// Угроза
	public override void setup(){
		debuff=true;
		length=2;}
	/// <summary>
	/// The threatened unit's own move or spell draws the knight's strike before it resolves; a
	/// forced push (StepFromTarget) is not the unit's own move, nor is a counterattack (some are
	/// spells) its own cast.
	/// </summary>
	public override bool affect(TSpell s, bool isCaster){
		if (!isCaster || s.caster!=target || s is StepFromTarget) return false;
		if (s.school!=SpellSchool.sys_move && s.type!=SpellType.spell) return false;
		if (s.id()==target.info.spellbook.Get("counterattack")) return false;
		TNpc knight=spell.caster;
		if (knight==null || knight.info.dead || target.info.dead) return false;
		if (SpellBook.Check("Knight_Threat_attack", knight, target, null))
			SpellBook.Cast("Knight_Threat_attack", knight, target, null);
		return false;}}
[System.Serializable]
public class AKnight_ShieldHit:TAura{// Удар щитом
	[System.NonSerialized]
	public static int speed=3;// the tooltip's "speed" (Knight_ShieldHit.fillTooltip)
	public override void setup(){
		debuff=true;
		length=2;
		buffs=new TBuff[]{new TBuff(-speed, Stat.speed, this)};}}
[System.Serializable]
public class AKnight_Swipe:TAura{// Размах
	public override void setup(){
		length=4;
		spells_replace["attack"]="Knight_Swipe_attack";
		spells_replace["counterattack"]="Knight_Swipe_counterattack";}}
[System.Serializable]
public class AKnight_DefenceStance:TAura{// Стойка защиты
	public override void setup(){
		length=2;
		buffs=new TBuff[]{
			new TBuff(Knight_DefenceStance.bonus_armor, Stat.resist_phys, this),
			new TBuff(Knight_DefenceStance.bonus_cc, Stat.counterattack, this)};}}
[System.Serializable]
public class AStun:TAura{// Оглушение
	public override void setup(){
		debuff=true;
		length=2;
		blockAll();}
	/// <summary>
	/// Ticked by the target's own turns, so the stunned unit skips exactly its next turn and the
	/// stun still ends if the caster dies.
	/// </summary>
	public override void prepare(){
		tickNpc=target;}}
[System.Serializable]
public class AKnight_Mace_Strike:TAura{// Удар
	public override void setup(){
		debuff=true;
		length=2;
		buffs=new TBuff[]{new TBuff(-Knight_Mace_Strike.debuff_armor, Stat.resist_phys, this)};}}
[System.Serializable]
public class AKnight_Mace_Suppress:TAura{// Дисоциация
	// The numbers Knight_Mace_Suppress.fillTooltip shows.
	[System.NonSerialized]
	public static int power=15;
	[System.NonSerialized]
	public static int speed=1;
	[System.NonSerialized]
	public static int counterattack=1;
	public override void setup(){
		debuff=true;
		length=2;
		buffs=new TBuff[]{
			new TBuff(-speed, Stat.speed, this),
			new TBuff(-counterattack, Stat.counterattack, this),
			new TBuff(-power, Stat.power, this)};}}
///////// Warrior /////////
[System.Serializable]
public class AWarrior_SecondWind:TAura{// Второе дыхание
	/// <summary>
	/// Lasts to the end of this turn; the first own action that would end the turn doesn't, and
	/// uses the charge. Waiting and dying still end it.
	/// </summary>
	public override void setup(){
		length=1;
		consumable=true;
		consumable_charge=1;}
	public override bool affect(TSpell s, bool isCaster){
		if (!isCaster || !s.nextTurn || s.heroic) return false;
		if (s.school==SpellSchool.sys_wait || s.school==SpellSchool.sys_death) return false;
		s.nextTurn=false;
		return true;}}
[System.Serializable]
public class AWarrior_Shout_friends:TAura{// Боевой клич (союзники в радиусе)
	[System.NonSerialized]
	public static int speed=1;// Warrior_Shout.fillTooltip "speed"
	public override void setup(){
		length=4;
		buffs=new TBuff[]{new TBuff(speed, Stat.speed, this)};}}
[System.Serializable]
public class AWarrior_Shout_friend:TAura{// Боевой клич (союзник)
	[System.NonSerialized]
	public static int speed=2;// Warrior_Shout.fillTooltip "speed_friend"
	public override void setup(){
		length=4;
		buffs=new TBuff[]{new TBuff(speed, Stat.speed, this)};}}
[System.Serializable]
public class AWarrior_Shout:TAura{// Боевой клич (воин)
	public override void setup(){
		length=4;}
	/// <summary>
	/// The power comes from the spell's data: count of affected allies times the coefficient.
	/// </summary>
	public override void prepare(){
		int p=(data!=null && data.ContainsKey("power"))?Convert.ToInt32(data["power"]):0;
		buffs=new TBuff[]{new TBuff(p, Stat.power, this)};}}
///////// Pikeman /////////
[System.Serializable]
public class APikeman_position:TAura{// Позиция
	/// <summary>
	/// The return point; Pikeman_position.perform sets it after the aura is applied.
	/// </summary>
	public TCell pos;
	public override void setup(){
		length=-1;}}
[System.Serializable]
public class ASilence:TAura{// Безмолвие
	public override void setup(){
		debuff=true;
		length=2;
		blockType=new SpellType[]{SpellType.spell};}
	/// <summary>
	/// Ticked by the target's own turns, like the stun.
	/// </summary>
	public override void prepare(){
		tickNpc=target;}}
///////// Bowman /////////
[System.Serializable]
public class ABowman_flame_arrow:TAura{// Пламенная стрела (горение)
	/// <summary>
	/// Burns at the start of each of the bowman's next two turns with effect 1 (fire).
	/// </summary>
	public override void setup(){
		debuff=true;
		length=4;}
	public override void beginTick(){
		if (target.info.dead) return;
		spell.applyEffect(1, new TNpc[]{target});}}
[System.Serializable]
public class ABowman_signal_arrow:TAura{// Сигнальная стрела
	public override void setup(){
		length=2;
		buffs=new TBuff[]{new TBuff(Bowman_signal_arrow.bonus, Stat.power, this)};}}
///////// Hiit Witch /////////
[System.Serializable]
public class AHiit_Witch_attack:TAura{// атака ведьмы
	[System.NonSerialized]
	public static int power=12;// npc_hiit_witch: "reduce target ability power for 12"
	public override void setup(){
		debuff=true;
		length=2;
		buffs=new TBuff[]{new TBuff(-power, Stat.power, this)};}}
[System.Serializable]
public class AHiit_Witch_white_water_self:TAura{// белая вода (на себя)
	[System.NonSerialized]
	public static int resist=10;// Hiit_Witch_white_water.fillTooltip "resist_self"
	public override void setup(){
		length=2;
		buffs=new TBuff[]{new TBuff(resist, Stat.resist_magic, this)};}}
[System.Serializable]
public class AHiit_Witch_white_water:TAura{// белая вода
	[System.NonSerialized]
	public static int resist=20;// Hiit_Witch_white_water.fillTooltip "resist"
	public override void setup(){
		length=2;
		buffs=new TBuff[]{new TBuff(resist, Stat.resist_magic, this)};}}
[System.Serializable]
public class AHiit_Witch_white_fire:TAura{// белый огонь
	[System.NonSerialized]
	public static int aoe_range=2;// Hiit_Witch_white_fire.fillTooltip "aoe_range"
	public override void setup(){
		debuff=true;
		length=4;}
	/// <summary>
	/// A physical hit on the target sends a wave of effect 1 over everyone within aoe_range of it
	/// (RU: "нанося всем"), the target included. The wave is not physical, so it can't chain.
	/// </summary>
	public override bool aftercast(TEffect e, bool isCaster){
		if (isCaster || e.target!=target || !e.isDamage || e.stat!=Stat.hp) return false;
		if (e.school!=SpellSchool.phys || e.spell.heroic) return false;
		spell.applyEffect(1, target.selector().select(S.range, aoe_range).data);
		return false;}}
///////// Brotherhood /////////
[System.Serializable]
public class ABrotherhood_thunder_armor_passive:TAura{// Молниеносная броня (пассивная)
	bool factive;
	public override void setup(){
		length=-1;
		visible=false;
		buffs=new TBuff[]{new TBuff(Brotherhood_thunder_armor.bonus_armor, Stat.resist_phys, this)};}
	/// <summary>
	/// The armor is on only while the unit may cast spells (no stun or silence).
	/// </summary>
	public virtual void refresh(){
		bool can=target.info.stats.auraSystem.available(SpellType.spell);
		if (can && !factive){
			factive=true;
			base.applyBuff();}
		else if (!can && factive){
			factive=false;
			base.removeBuff();}}
	public override void applyBuff(){
		refresh();}
	public override void removeBuff(){
		factive=false;
		base.removeBuff();}
	public override bool aftercast(TAura a, bool isCaster){
		if (!isCaster) refresh();
		return false;}
	public override bool removed(TAura a){
		refresh();
		return false;}}
[System.Serializable]
public class ABrotherhood_thunder_armor:TAura{// Молниеносная броня
	/// <summary>
	/// Negates the next stun or silence (any enemy debuff that blocks) and is spent by it.
	/// </summary>
	public override void setup(){
		length=4;
		consumable=true;
		consumable_charge=1;}
	public override bool affect(TAura a, bool isCaster){
		if (isCaster || a==this || !a.debuff || a.target!=target) return false;
		if (a.blockType.Length==0 && a.blockSchool.Length==0) return false;
		if (a.spell.caster.info.owner.friend(target.info.owner)) return false;
		a.negated=true;
		return true;}}
[System.Serializable]
public class ABrotherhood_catch_lighing:TAura{// Шалость
	/// <summary>
	/// At the start of the caster's next turn effect 1 hits the enemies next to the caster then.
	/// </summary>
	public override void setup(){
		length=2;}
	public override void beginTick(){
		TNpc c=spell.caster;
		if (c.info.dead) return;
		spell.applyEffect(1, c.selector().select(S.range, 1).select(S.enemy).data);}}
///////// Araneskhi /////////
[System.Serializable]
public class AAraneskhi_Mark:TAura{// Метка Ара'нешхи
	/// <summary>
	/// Marks of every caster share one stack with no cap (no text gives one), so any Ara'neskhi's
	/// marks feed the pray and the fireball; a new mark refreshes them all.
	/// </summary>
	public override void setup(){
		debuff=true;
		length=4;
		applyMode=SpellApplyMode.stack;
		maxStack=int.MaxValue;
		stackPerCaster=false;}}
[System.Serializable]
public class AAraneskhi_pray:TAura{// Молитва
	public override void setup(){
		length=2;
		buffs=new TBuff[]{new TBuff(Araneskhi_pray.spellResist, Stat.resist_magic, this)};}}
[System.Serializable]
public class AAraneskhi_inspiration:TAura{// Вдохновение
	public override void setup(){
		length=4;
		buffs=new TBuff[]{new TBuff(Araneskhi_inspiration.power_coif, Stat.power, this)};}
	/// <summary>
	/// Each melee hit the target lands on another unit marks that unit; the Ara'neskhi attacks
	/// mark by themselves.
	/// </summary>
	public override bool aftercast(TEffect e, bool isCaster){
		if (!isCaster || e.spell.caster!=target || e.target==null || e.target==target || e.target.info.dead) return false;
		if (e.spell.type!=SpellType.meele || !e.isDamage || e.stat!=Stat.hp || e.isSystem()) return false;
		if (e.spell is AraneskhiMeeleAttack || e.spell is AraneskhiCounterattack) return false;
		e.spell.applyAura("AAraneskhi_Mark", new TNpc[]{e.target});
		return false;}}
[System.Serializable]
public class AAraneskhi_rush:TAura{// Натиск
	int ftriggers;
	[System.NonSerialized]
	public static int speed=1;// the text's "gain 1 speed"
	public override void setup(){
		length=2;
		buffs=new TBuff[]{new TBuff(Araneskhi_rush.resist, Stat.resist_magic, this)};}
	/// <summary>
	/// Each damage taken gives speed and power, at most Araneskhi_rush.charges times; the gains
	/// join buffs, so they go when the aura does.
	/// </summary>
	public override bool aftercast(TEffect e, bool isCaster){
		if (isCaster || e.target!=target || !e.isDamage || e.stat!=Stat.hp || e.isSystem()) return false;
		if (ftriggers>=Araneskhi_rush.charges || target.info.dead || e.value()<=0) return false;
		ftriggers++;
		var gain=new List<TBuff>(buffs);
		foreach (var b in new TBuff[]{new TBuff(speed, Stat.speed, this), new TBuff(Araneskhi_rush.power_bonus, Stat.power, this)}){
			target.info.stats.stat[(int)b.stat].add(b);
			gain.Add(b);}
		buffs=gain.ToArray();
		return false;}}
///////// Hiit Hunter /////////
[System.Serializable]
public class AHiit_hunter_pet:TAura{// питомец
	/// <summary>
	/// The wolf, spawned beside the hunter when the aura arrives.
	/// </summary>
	public TNpc pet;
	public override void setup(){
		length=-1;
		visible=false;}
	/// <summary>
	/// The wolf stands on the free cell the hunter faces, else the first free neighbour, else the
	/// nearest free cell: the same cell for the same board, so a replayed game matches. It acts
	/// through the hunter's Command; an AI side's wolf takes its own turns instead.
	/// </summary>
	public override void apply(){
		if (pet!=null) return;
		TCell c=petCell();
		if (c==null) return;
		pet=target.info.owner.add("npc_hiit_hunter_pet", c);
		pet.info.haveTurn=(target.info.owner.AI==AITypes.AI);}
	public virtual TCell petCell(){
		TCell at=target.info.position;
		int dir=target.info.direction;
		for (int d=0; d<6; d++){
			TCell n=at.neighbor((dir+d)%6);
			if (free(n)) return n;}
		TField f=BattleMap.field;
		for (int r=2; r<f.width+f.height; r++)
			for (int x=0; x<f.width; x++)
				for (int y=0; y<f.height; y++)
					if (at.range(f.cells[x,y])==r && free(f.cells[x,y])) return f.cells[x,y];
		return null;}
	/// <summary>
	/// While the teams are placed, a cell kept for a unit not yet placed isn't free either.
	/// </summary>
	bool free(TCell c){
		if (c==null || c.blocked()) return false;
		if (Battle.ready || Battle.fight==null || Battle.fight.players==null) return true;
		foreach (TBattleOrder o in Battle.fight.players)
			foreach (TBattleOrderHero h in o.getHeroes())
				if (h.position!=null && h.cell()==c) return false;
		return true;}}
[System.Serializable]
public class AHiit_hunter_guard:TAura{// Охрана
	/// <summary>
	/// On each enemy: its first move (a push too) that ends within 2 of the hunter draws his strike,
	/// strong when no enemy was that close at the cast. Length 3, not 2: a move that ends the
	/// enemy's turn reaches aftercast only after the next turn began, which may be the hunter's.
	/// </summary>
	public override void setup(){
		debuff=true;
		length=3;
		consumable=true;
		consumable_charge=1;}
	public override bool aftercast(TSpell s, bool isCaster){
		if (!isCaster || s.caster!=target || s.school!=SpellSchool.sys_move) return false;
		TNpc hunter=spell.caster;
		if (target.info.dead || hunter.info.dead) return false;
		if (target.info.position.range(hunter.info.position)>2) return false;
		bool strong=data!=null && data.ContainsKey("strong") && (bool)data["strong"];
		string attack=strong?"Hiit_hunter_guard_attack_strong":"Hiit_hunter_guard_attack_weak";
		if (!SpellBook.Check(attack, hunter, target, null)) return false;
		SpellBook.Cast(attack, hunter, target, null);
		return true;}}
[System.Serializable]
public class AHiit_hunter_battle_trance_strong:TAura{// Боевой транс
	/// <summary>
	/// Lasts through the hunter's next turn (the spell ends this one); replaces the weak one.
	/// </summary>
	public override void setup(){
		length=3;
		buffs=new TBuff[]{new TBuff(Hiit_hunter_battle_trance.bonus_power, Stat.power, this)};}
	public override void apply(){
		foreach (var a in target.info.stats.auraSystem.stackOf("AHiit_hunter_battle_trance_weak", spell.caster))
			target.info.stats.auraSystem.Remove(a);}}
[System.Serializable]
public class AHiit_hunter_battle_trance_weak:TAura{// Боевой транс
	public override void setup(){
		length=3;
		buffs=new TBuff[]{new TBuff(Hiit_hunter_battle_trance.base_power, Stat.power, this)};}
	public override void apply(){
		foreach (var a in target.info.stats.auraSystem.stackOf("AHiit_hunter_battle_trance_strong", spell.caster))
			target.info.stats.auraSystem.Remove(a);}}
///////// Npc /////////
[System.Serializable]
public class ASpider_stun:TAura{// Яд (оглушающий)
	/// <summary>
	/// Counts poisonings: two are kept, the third (Npc_poison_stun_attack) turns them into a stun.
	/// </summary>
	public override void setup(){
		debuff=true;
		length=4;
		applyMode=SpellApplyMode.stack;
		maxStack=2;
		stackPerCaster=false;}}
[System.Serializable]
public class ASpider_vamp:TAura{// Яд (вампирический)
	/// <summary>
	/// The spider heals by the damage its hits deal to the poisoned target (effect 99 of its
	/// attack or counterattack).
	/// </summary>
	public override void setup(){
		debuff=true;
		length=2;}
	public override bool aftercast(TEffect e, bool isCaster){
		if (isCaster || e.target!=target || !e.isDamage || e.stat!=Stat.hp || e.isSystem()) return false;
		if (e.spell.caster!=spell.caster || spell.caster.info.dead) return false;
		int dmg=e.value();
		if (dmg<=0) return false;
		if (spell is Npc_poison_vamp_attack) (spell as Npc_poison_vamp_attack).heal_value=dmg;
		else if (spell is Npc_poison_vamp_counterattack) (spell as Npc_poison_vamp_counterattack).heal_value=dmg;
		else return false;
		spell.applyEffect(99, new TNpc[]{spell.caster});
		return false;}}
