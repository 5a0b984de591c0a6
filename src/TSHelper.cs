/// <summary>
/// Tells which kind of test a selector key is: a number compared with a limit, a yes/no test, a
/// count of aura stacks, or (none) a comparison operator.
/// </summary>
public static class TSHelper {
	public static SType type(S s) {
		switch (s) {
		case S.range:
		case S.moveRange:
		case S.x:
		case S.y:
		case S.hp:
		case S.hpPercent:
		case S.speed:
		case S.power:
		case S.armor:
			return SType.@int;
		case S.empty:
		case S.npc:
		case S.enemy:
		case S.friend:
			return SType.@bool;
		case S.aura:
			return SType.subInt;
		default:
			return SType.none;
		}
	}
}
