/*
 * Supplies the Russian text for game content through the same four TLocale lookups as EngLang,
 * using the same ids and the same pack keys. Only the values are translated: names such as name,
 * desc, ability_desc, read, enter and the pvp_tabs keys stay in English, so code that selects
 * entries by key works unchanged in either locale. spell and npc answer most ids in switch cases
 * and the rest in if-chains inside default, menu uses per-screen keys with the empty key for
 * single strings, and aura yields null for every id. An id missing here returns null even when
 * EngLang knows it.
 */
using System;

/// <summary>
/// Overrides the four lookup methods of TLocale and declares no fields, so an instance carries no
/// state of its own.
/// </summary>
[Serializable]
public class RussianLang : TLocale
{
  public RussianLang()
  {
  }

  /// <summary>
  /// No aura text is defined, so every id, null included, produces null.
  /// </summary>
  public override TLangPack aura(string id)
  {
    return null;
  }

  /// <summary>
  /// Looks up a spell's name and description by the same ids as EngLang.spell. Comparison is
  /// ordinal and case-sensitive through switch cases and the string == operator, and an unmatched
  /// or null id yields null.
  /// </summary>
  public override TLangPack spell(string id)
  {
    switch (id)
    {
      // Placeholder names between percent signs stay in English and unchanged inside the Cyrillic
      // text; they must match the English placeholders letter for letter. In %armor%% the last
      // percent sign stands outside the placeholder name.
      case "DefaultWait":
        {
          return new TLangPack(
    "name", "Защита"
 ).Set(
    "desc", "Вы пропускаете ход и получаете %armor%% брони и %resist%% сопротивления магии."
 );
        }

      case "Knight_Charge":
        {
          return new TLangPack(
    "name", "Рывок"
 ).Set(
    "desc", "Вы получаете %speed% скорости и %armor%% брони."
 );
        }

      case "Knight_Threat":
        {
          return new TLangPack(
    "name", "Угроза"
 ).Set(
    "desc", "Вы угрожаете врагам вокруг себя, если кто либо попытается двигаться или произнести заклинание, то вы атакуете на %e% урона."
 );
        }

      case "Knight_ShieldHit":
        {
          return new TLangPack(
    "name", "Удар щитом"
 ).Set(
    "desc", "Наносит %e% урона и снижает скорость цели на %speed%."
 );
        }

      // The 2-turn duration is written into the text, not read from a placeholder, so it changes
      // only by editing this string along with the English one.
      case "Knight_Swipe":
        {
          return new TLangPack(
    "name", "Размах"
 ).Set(
    "desc", "Ваши атаки и контратаки начинают наносить урон всем противникам вокруг вас. Длительность 2 хода."
 );
        }

      case "Knight_Execution":
        {
          return new TLangPack(
    "name", "Казнь"
 ).Set(
    "desc", "Вы пытаетесь произвести сильную атаку на %e% урона, цель попытается уклониться от атаки отойдя в одну из трех клеток позади себя."
 );
        }

      case "Knight_DefenceStance":
        {
          return new TLangPack(
    "name", "Защитная стойка"
 ).Set(
    "desc", "Вы получаете %defence%% брони и %cc% контратаку."
 );
        }

      case "Knight_Mace_Crush":
        {
          return new TLangPack(
    "name", "Сокрушение"
 ).Set(
    "desc", "Наносит %e% урона и оглушает цель на %length% ход."
 );
        }

      // Unlike the English entry, the armor placeholder here is followed by a literal percent
      // sign.
      case "Knight_Mace_Strike":
        {
          return new TLangPack(
    "name", "Замах"
 ).Set(
    "desc", "Наносит %e% урона и снижает броню цели на %armor%%"
 );
        }

      // Carries the same four placeholders as the English Knight_Mace_Suppress text: %e%, %speed%,
      // %counterattack% and %power%.
      case "Knight_Mace_Suppress":
        {
          return new TLangPack(
    "name", "Подавление"
 ).Set(
    "desc", "Наносит %e% урона всем вокруг, снижает скорость на %speed%, контратаку на %counterattack% и силу способностей на %power%."
 );
        }

      case "Warrior_SecondWind":
        {
          return new TLangPack(
    "name", "Второе дыхание"
 ).Set(
    "desc", "Ваше следующее действие не завершит ход."
 );
        }

      case "Warrior_FirstAid":
        {
          return new TLangPack(
    "name", "Первая помощь"
 ).Set(
    "desc", "Вы исцеляете себя или стоящего рядом союзника на %e% здоровья."
 );
        }

      // The self mode and the ally mode use separate placeholders, %speed_friend% and
      // %power_friend% beside %speed% and %power%, as in EngLang.
      case "Warrior_Shout":
        {
          return new TLangPack(
    "name", "Сигнал к атаке"
 ).Set(
    "desc", "Использование на себя: союзники в радиусе %radius% получают +%speed% скорости, за каждого союзника вы получаете %power% силы способностей. Использование на союзника: цель получает +%speed_friend% скорости и вы %power_friend% силы способностей."
 );
        }

      case "Pikeman_position":
        {
          return new TLangPack(
    "name", "Позиция"
 ).Set(
    "desc", "Указанная точка становится вашей позицией. После успешной атаки, если возможно вы отходите на позицию."
 );
        }

      case "Pikeman_flang":
        {
          return new TLangPack(
    "name", "Атака с фланга"
 ).Set(
    "desc", "Вы наносите цели %e% урона и дополнительно %e1% за каждого вашего союзника рядом с целью. На %length% ход цель теряет возможность произносить заклинания."
 );
        }

      // The escaped quotes wrap the Russian name returned for Pikeman_position above, so renaming
      // that spell means editing this description too.
      case "Pikeman_march":
        {
          return new TLangPack(
    "name", "Марш"
 ).Set(
    "desc", "Приказывает союзнику отправиться на точку указанную способностью \"Позиция\", если та ближе %walk_range% шагов."
 );
        }

      // Ids not listed as cases fall into this if-chain. Each test puts the literal first, so a
      // null id never matches and reaches the break.
      default:
        {
          // Hiit_Witch_white_water adds a percent sign after both %resist_self% and %resist%, and
          // Brotherhood_storm keeps three placeholders (%e1%, %e2% and %e%); new entries must come
          // before the break.
          if ("Bowman_moveAttack" == id) return new TLangPack("name", "Атака в движении").Set("desc", "Вы атакуете с возможностью изменить позицию.");
          else if ("Bowman_flame_arrow" == id) return new TLangPack("name", "Горящая стрела").Set("desc", "Наносит цели %e% урона и запрещает на %length_silence% ход произносить заклинания. В течении %length% ходов, каждый ход цель дополнительно получает %e1% урона.");
          else if ("Bowman_signal_arrow" == id) return new TLangPack("name", "Сигнальный выстрел").Set("desc", "Все союзники (кроме вас) получают %power% силы способностей.");
          else if ("Hiit_Witch_fear" == id) return new TLangPack("name", "Помутнение рассудка").Set("desc", "Цель атакует сама себя атакой ближнего боя и отходит на %step% шага.");
          else if ("Hiit_Witch_white_water" == id) return new TLangPack("name", "Вода белого источника").Set("desc", "Вы исцеляете себя на %e1% и повышаете сопротивление магии на %resist_self%%. Исцеляете цель на %e% и повышаете сопротивление к магии на %resist%%.");
          else if ("Hiit_Witch_white_fire" == id) return new TLangPack("name", "Белый огонь").Set("desc", "Наносит цели %e% урона, в течении %length% ходов физические атаки по цели будут вызывать волну огня в радиусе %aoe_range% нанося всем %e1% урона.");
          else if ("Brotherhood_thunder_armor" == id) return new TLangPack("name", "Грозовой доспех").Set("desc", "Пассивно: пока вы можете применять заклинания броня повышена на %armor%%. Активно: неуязвимость к следующему эффекту контроля или эффекту запрещающему произносить заклинания.");
          else if ("Brotherhood_catch_lighing" == id) return new TLangPack("name", "Удар молнии").Set("desc", "Наносит %e% урон в радиусе 1, в начале следующего хода наносит еще %e1% урона.");
          else if ("Brotherhood_storm" == id) return new TLangPack("name", "Гроза").Set("desc", "Наносит суммарно от %e1% до %e2% (%e%) урона всем противникам, зависит от близости заклинателя к центру поля.");
          else if ("Araneskhi_pray" == id) return new TLangPack("name", "Молитва").Set("desc", "Все помеченные враги получают %e1% урона за каждую метку, все союзники получают %resist%% сопротивления магии.");
          else if ("Araneskhi_inspiration" == id) return new TLangPack("name", "Воодушевление").Set("desc", "Цель получает %power% силы способностей и ее атаки ближнего боя накладывают метку Ара'несхи. Длительность %length% хода. Нельзя использовать на себя.");
          else if ("Araneskhi_fireball" == id) return new TLangPack("name", "Огненный шар").Set("desc", "Наносит %e1% урона и дополнительно %e2% урона за каждую метку Ара'несхи на цели.");
          else if ("Araneskhi_rush" == id) return new TLangPack("name", "Раш").Set("desc", "Повышает сопротивление магии цели на %resist%%, при получении урона цель получает 1 скорость и %power% силы способностей. Эффект срабатывает не более %charges% раз.");
          else if ("Hiit_hunter_command" == id) return new TLangPack("name", "Команда").Set("desc", "Приказать вашему питомцу двигаться или атаковать.");
          else if ("Hiit_hunter_guard" == id) return new TLangPack("name", "Охрана").Set("desc", "Вы идете на позицию и готовитесь ее защищать, каждый кто подойдет к вам будет атакован на %e% урона. Если в радиусе атаки нет врагов, урон увеличится до %e1%.");
          else if ("Hiit_hunter_battle_trance" == id) return new TLangPack("name", "Боевой транс").Set("desc", "Вы и питомец получаете %e2% силы способностей и восстанавливаете %e% здоровья. Эффект удваивается если между вами и питомцем нет вражеских юнитов.");
          // Reached only when no comparison matched; control then leaves the switch for the null
          // return.
          break;
        }
    }
    // Null marks an unknown spell id, and nothing here throws.
    return null;
  }

  /// <summary>
  /// Returns a unit's display pack. Every hit sets name, desc and ability_desc, with the empty
  /// string where there is no text, so all three keys exist for any known id; unknown or null ids
  /// yield null.
  /// </summary>
  public override TLangPack npc(string id)
  {
    switch (id)
    {
      case "npc_brotherhood_wizard":
        {
          // The description is built from two literals joined with +, and the 20% is literal text
          // rather than a placeholder.
          return new TLangPack(
    "name", "Маг Братства"
 ).Set(
    "desc",
     "Атакует цепной молнией которая переходит между стоящими "
      + "рядом врагами и союзниками, наносит врагам урон равный 20% силы способностей. Не завершает ход."
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_heavy_armor_araneskhi":
        {
          return new TLangPack(
    "name", "Страж Ара'несхи"
 ).Set(
    "desc", "Атаки и заклинания накладывают метку Ара'несхи"
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_heavy_armor_knight":
        {
          return new TLangPack(
    "name", "Тяжелый Рыцарь"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_heavy_armor_mace":
        {
          return new TLangPack(
    "name", "Рыцарь с булавой"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_heavy_armor_swordsman":
        {
          return new TLangPack(
    "name", "Рыцарь с мечом"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_hiit_hunter":
        {
          return new TLangPack(
    "name", "Охотник Хиитов"
 ).Set(
    "desc", "При смерти охотника погибает и питомец. Атакует в ближнем бою с расстояния 2."
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_hiit_hunter_pet":
        {
          return new TLangPack(
    "name", "Волк"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", "Питомец Охотника Хиитов"
 );
        }

      // The 50% and the value 12 are written into the string, so they change only by editing this
      // text.
      case "npc_hiit_witch":
        {
          return new TLangPack(
    "name", "Ведьма Хиитов"
 ).Set(
    "desc", "Базовая атака наносит 50% урона и снижает силу способностей цели на 12."
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_medium_armor_araneshi":
        {
          return new TLangPack(
    "name", "Служитель Ара'несхи"
 ).Set(
    "desc", "Атаки помечают цель. Молитва наносит урон помеченным целям."
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_medium_armor_knight":
        {
          return new TLangPack(
    "name", "Солдат"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_medium_armor_spearman":
        {
          return new TLangPack(
    "name", "Копейщик"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_shadow_wizard":
        {
          return new TLangPack(
    "name", "Заклинатель Теней"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_bowman":
        {
          return new TLangPack(
    "name", "Лучник"
 ).Set(
    "desc", "Если противник находится в ближнем бою урон Лучника снижается на 25%"
 ).Set(
    "ability_desc", ""
 );
        }

      // Trial units use the same if-chain form. The four spider ids share one name and differ only
      // in ability_desc, so the name alone does not identify the variant.
      default:
        {
          if ("npc_trial_meele_weak" == id) return new TLangPack("name", "Скелет").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_range_weak" == id) return new TLangPack("name", "Скелет лучник").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_meele" == id) return new TLangPack("name", "Скелет воин").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_meele_fast" == id) return new TLangPack("name", "Скелет налетчик").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_caster_single" == id) return new TLangPack("name", "Ледяной скелет").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_caster_heal" == id) return new TLangPack("name", "Скелет некромант").Set("desc", "").Set("ability_desc", "Исцеляет");
          else if ("npc_trial_caster_aoe" == id) return new TLangPack("name", "Огненный скелет").Set("desc", "").Set("ability_desc", "Наносит урон по площади");
          else if ("npc_trial_meele_strong" == id) return new TLangPack("name", "Скелет рыцарь").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_spider_cleave" == id) return new TLangPack("name", "Паук").Set("desc", "").Set("ability_desc", "Атакует всех вокруг себя");
          else if ("npc_trial_spider_explode" == id) return new TLangPack("name", "Паук").Set("desc", "").Set("ability_desc", "Взрывается при смерти");
          else if ("npc_trial_spider_stun" == id) return new TLangPack("name", "Паук").Set("desc", "").Set("ability_desc", "Третье отравление оглушает");
          else if ("npc_trial_spider_vamp" == id) return new TLangPack("name", "Паук").Set("desc", "").Set("ability_desc", "Вампирический яд");
          // No trial id matched, so control falls out of the switch to return null.
          break;
        }
    }
    return null;
  }

  /// <summary>
  /// Returns interface text by screen id. Single strings sit under the empty key, and multi-part
  /// screens such as pvp, exit and dialog use the same English keys as EngLang.menu; unknown or
  /// null ids return null.
  /// </summary>
  public override TLangPack menu(string id)
  {
    switch (id)
    {
      case "player1":
        {
          return new TLangPack(
    "", "Игрок 1"
 );
        }

      case "player2":
        {
          return new TLangPack(
    "", "Игрок 2"
 );
        }

      // read and enter hold the two game-code prompts, and the caller picks one by key.
      case "pvp_game_code":
        {
          return new TLangPack(
    "read", "Код вашей игры:"
 ).Set(
    "enter", "Укажите код игры:"
 );
        }

      case "pvp_connect":
        {
          return new TLangPack(
    "", "Присоединиться"
 );
        }

      case "pvp_create":
        {
          return new TLangPack(
    "", "Создать"
 );
        }

      // The keys stay in English because TMenuPvp.openPage looks them up with a page object's
      // name. Only the displayed titles change with the locale, so pvp friend, with its space,
      // must still match that GameObject name.
      case "pvp_tabs":
        {
          return new TLangPack(
    "pvp", "Быстрая онлайн игра"
 ).Set(
    "pvp friend", "Создать игру"
 ).Set(
    "hotseat", "Игра на одном устройстве"
 );
        }

      // %time% appears in both q_time_global and q_timer, and stat holds %win% and %lost%, the
      // same placeholders as the English pack.
      case "pvp":
        {
          return new TLangPack(
    "go_in", "Найти матч"
 ).Set(
    "go_out", "Остановить поиск"
 ).Set(
    "loading", "Старт игры.."
 ).Set(
    "q_time_global", "Среднее время ожидания: %time% секунд"
 ).Set(
    "stat", "Победы %win% - %lost% Поражения"
 ).Set(
    "q_timer", "Прошло времени: %time% сек"
 ).Set(
    "enemy_turn", "Ход противника"
 );
        }

      // Tips are keyed by the strings "0" to "9", so a numeric index must be converted to its
      // string form before lookup.
      case "tips":
        {
          // After the ten numbered tips, this pack adds one more entry under the empty key, which
          // EngLang's tips does not have; a lookup by digit string never reaches it.
          return new TLangPack(
    "0", "Длина большинства заклинаний и эффектов 1 ход"
 ).Set(
    "1", "Длина заклинаний измеряется ходами того кто произнес заклинание"
 ).Set(
    "2", "Большинство заклинаний наносящих периодический урон наносят его в начале хода заклинателя"
 ).Set(
    "3", "Атаки дальнего боя наносят меньше урона удаленным целям"
 ).Set(
    "4", "Урон юнитов дальнего боя (например Лучников) снижается если рядом с ним находится враг"
 ).Set(
    "5", "Контратаки равны по силе 1/3 обычной атаки"
 ).Set(
    "6", "Сила способностей (иконка кулака) влияет на все атакующие и исцеляющие способности"
 ).Set(
    "7", "Количество контратак юнита восстанавливается в начале его хода"
 ).Set(
    "8", "Иконка \"перечеркнутые часы\" в описании заклинания означает что оно не завершает ход"
 ).Set(
    "9", "Иконка \"бегущего человека\" в описании заклинания означает что оно позволяет двигаться"
 ).Set(
    "", "Цель не может двигаться если ее скорость 0, даже если на нее использовать заклинание предполагающее движение"
 );
        }

      case "loading":
        {
          return new TLangPack(
    "", "Загрузка"
 );
        }

      case "net_error":
        {
          return new TLangPack(
    "", "Ошибка соединения."
 );
        }

      // %i% here and %count% in trial_best are stored as literal text; nothing in this class fills
      // them.
      case "trial_current_lvl":
        {
          return new TLangPack(
    "", "Уровень: %i%"
 );
        }

      case "trial_best":
        {
          return new TLangPack(
    "", "Лучшая сложность: %count%"
 );
        }

      // team_selector and team both map to the same word under separate ids.
      case "team_selector":
        {
          return new TLangPack(
    "", "Отряд"
 );
        }

      case "back":
        {
          return new TLangPack(
    "", "Назад"
 );
        }

      case "next":
        {
          return new TLangPack(
    "", "Далее"
 );
        }

      case "damage_stat":
        {
          return new TLangPack(
    "", "Нанесенный урон"
 );
        }

      case "draw":
        {
          return new TLangPack(
    "", "Ничья"
 );
        }

      case "lost":
        {
          return new TLangPack(
    "", "Поражение"
 );
        }

      case "win":
        {
          return new TLangPack(
    "", "Победа"
 );
        }

      case "play":
        {
          return new TLangPack(
    "", "Играть"
 );
        }

      case "team":
        {
          return new TLangPack(
    "", "Отряд"
 );
        }

      case "arena":
        {
          return new TLangPack(
    "", "Арена"
 );
        }

      case "show_tip":
        {
          return new TLangPack(
    "", "Удерживайте для описания"
 );
        }

      case "trial":
        {
          return new TLangPack(
    "", "Испытание"
 );
        }

      // The three exit prompts are keyed normal, pvp and pvp_waitTurn, matching the English keys.
      case "exit":
        {
          return new TLangPack(
    "normal", "Выйти из игры?"
 ).Set(
    "pvp", "Вы хотите сдаться?"
 ).Set(
    "pvp_waitTurn", "Сдаться можно только в свой ход."
 );
        }

      // The ok key holds the same word as the next entry above.
      case "dialog":
        {
          return new TLangPack(
    "yes", "Да"
 ).Set(
    "no", "Нет"
 ).Set(
    "ok", "Далее"
 );
        }

      // Any menu id not listed, null included, leaves the switch and returns null.
      default:
        {
          break;
        }
    }
    return null;
  }
}
