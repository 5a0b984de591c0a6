/// <summary>
/// Classifies spell schools: resist picks the resistance stat that applies (physical for phys,
/// magic for the listed elemental schools, none for any other), and isSystem flags the sys_ schools
/// used for internal actions.
/// </summary>
public static class TSpellHelper{
	public static Stat resist(SpellSchool s){
		switch(s){
		case SpellSchool.phys: return Stat.resist_phys;
		case SpellSchool.fire: return Stat.resist_magic;
		case SpellSchool.shadow: return Stat.resist_magic;
		case SpellSchool.mind: return Stat.resist_magic;
		case SpellSchool.lighing: return Stat.resist_magic;
		case SpellSchool.araneskhi: return Stat.resist_magic;
		case SpellSchool.poison: return Stat.resist_magic;
		default:
			return Stat.none;
		}
	}

	public static bool isSystem(SpellSchool s){
		return s == SpellSchool.sys_other ||
				s == SpellSchool.sys_move ||
				s == SpellSchool.sys_wait ||
				s == SpellSchool.sys_passive ||
				s == SpellSchool.sys_death;
	}


}
