/*
 * Supplies the English text for game content. Each override takes a string id and returns a
 * TLangPack of key/value strings, or null when the id is unknown. spell and npc handle most ids
 * through switch cases, then fall back to an if-chain in the default branch; every npc hit fills
 * name, desc and ability_desc. menu uses per-screen keys, with the empty key for single strings,
 * and aura returns null for every id. The ids mirror those in RussianLang, so a lookup that
 * succeeds in one locale succeeds in the other only while both lists are kept in step.
 */
using System;

/// <summary>
/// Overrides the four lookup methods of TLocale and declares no fields, so an instance carries no
/// state of its own.
/// </summary>
[Serializable]
public class EngLang : TLocale
{
  public EngLang()
  {
  }

  /// <summary>
  /// No aura strings exist in this locale, so any id, null included, yields null and callers must
  /// cope with the missing pack.
  /// </summary>
  public override TLangPack aura(string id)
  {
    return null;
  }

  /// <summary>
  /// Looks up a spell's name and description. Matching is ordinal and case-sensitive because it
  /// uses string switch cases and the string == operator, so "knight_charge" misses and returns
  /// null. A null id also returns null: the switch sends it to default, where no comparison
  /// matches.
  /// </summary>
  public override TLangPack spell(string id)
  {
    switch (id)
    {
      // Each spell pack passes the name key to the constructor and adds desc through Set; the
      // chain's result is returned as a TLangPack, so Set yields a pack that further Set calls can
      // extend.
      case "DefaultWait":
        {
          // Names between percent signs, such as %armor% and %resist%, stay in the text exactly as
          // written and nothing in this class fills them; in %armor%% the final percent sign
          // stands outside the placeholder name.
          return new TLangPack(
    "name", "Protection"
 ).Set(
    "desc", "You skip turn and gain %armor%% armor and %resist%% magic resistance."
 );
        }

      case "Knight_Charge":
        {
          return new TLangPack(
    "name", "Charge"
 ).Set(
    "desc", "You gain %speed% speed and %armor%% armor."
 );
        }

      case "Knight_Threat":
        {
          return new TLangPack(
    "name", "Threat"
 ).Set(
    "desc", "You threaten all enemies around you. If anybody tries to move or cast a spell you attack for %e% damage."
 );
        }

      case "Knight_ShieldHit":
        {
          return new TLangPack(
    "name", "Shield Slam"
 ).Set(
    "desc", "Deals %e% damage and reduce enemy speed for %speed%."
 );
        }

      // The duration here is fixed text, 2 turns, not a placeholder, so changing it means editing
      // this string and its Russian counterpart by hand.
      case "Knight_Swipe":
        {
          return new TLangPack(
    "name", "Swipe"
 ).Set(
    "desc", "Your attacks and counterattacks will damage all enemies around you. Duration 2 turns."
 );
        }

      case "Knight_Execution":
        {
          return new TLangPack(
    "name", "Execution"
 ).Set(
    "desc", "You are trying to make a strong attack for %e% damage, target will try to evade the attack by moving away in one of the three cells behind."
 );
        }

      case "Knight_DefenceStance":
        {
          return new TLangPack(
    "name", "Defensive Stance"
 ).Set(
    "desc", "You gain %defence%% armor and %cc% counterattack."
 );
        }

      case "Knight_Mace_Crush":
        {
          return new TLangPack(
    "name", "Crush"
 ).Set(
    "desc", "Deals %e% damage and stuns target for %length% turns."
 );
        }

      case "Knight_Mace_Strike":
        {
          return new TLangPack(
    "name", "Swing"
 ).Set(
    "desc", "Deals %e% damage and reduces target's armor by %armor%."
 );
        }

      // Four placeholders share this description, and their spellings match those in RussianLang's
      // Knight_Mace_Suppress entry.
      case "Knight_Mace_Suppress":
        {
          return new TLangPack(
    "name", "Suppression"
 ).Set(
    "desc", "Deals %e% damage to all enemies around you, reduces their speed by %speed%, counterattacks by %counterattack% and ability power by %power%."
 );
        }

      case "Warrior_SecondWind":
        {
          return new TLangPack(
    "name", "Second Breath"
 ).Set(
    "desc", "Your next action doesn't end your turn."
 );
        }

      case "Warrior_FirstAid":
        {
          return new TLangPack(
    "name", "First Aid"
 ).Set(
    "desc", "You restore %e% health to an ally or yourself."
 );
        }

      // The self mode and the ally mode get separate placeholders, %speed_friend% and
      // %power_friend% beside %speed% and %power%, so each mode has its own values.
      case "Warrior_Shout":
        {
          return new TLangPack(
    "name", "The Signal for the Attack"
 ).Set(
    "desc", "Use on yourself: allies in %radius% radius gain +%speed% speed, for every affected ally you gain %power% ability power. Use on ally: target gains +%speed_friend% speed and you gain %power_friend% ability power."
 );
        }

      case "Pikeman_position":
        {
          return new TLangPack(
    "name", "Position"
 ).Set(
    "desc", "After successful attack you move back to your chosen point if possible."
 );
        }

      case "Pikeman_flang":
        {
          return new TLangPack(
    "name", "Attack From The Flank"
 ).Set(
    "desc", "Deals %e% damage and %e1% additional damage for every ally around target. Silences target for %length% turns."
 );
        }

      // The escaped quotes wrap the word Position, which is the name returned for Pikeman_position
      // above; renaming that spell leaves this reference stale unless both strings change
      // together.
      case "Pikeman_march":
        {
          return new TLangPack(
    "name", "Marsh"
 ).Set(
    "desc", "Orders an ally to go to a point specified by the \"Position\" ability, if that point is within %walk_range% steps."
 );
        }

      // Ids beyond the named cases are handled by an if-chain inside default. Each test puts the
      // literal first, so a null id compares false everywhere and reaches the break.
      default:
        {
          // A new entry must be added before the break. Brotherhood_storm carries three
          // placeholders (%e1%, %e2% and %e%), and Hiit_Witch_white_water uses %resist_self%
          // beside %resist%.
          if ("Bowman_moveAttack" == id) return new TLangPack("name", "Attack On Move").Set("desc", "You may move before making an attack.");
          else if ("Bowman_flame_arrow" == id) return new TLangPack("name", "Fire Arrow").Set("desc", "Deals %e% damage and silences target for %length_silence% turns. Deals %e1% damage every turn for %length% turns.");
          else if ("Bowman_signal_arrow" == id) return new TLangPack("name", "Signal Arrow").Set("desc", "All allies (except you) gain %power% ability power.");
          else if ("Hiit_Witch_fear" == id) return new TLangPack("name", "Brain Damage").Set("desc", "Target deals attack damage to self and moves back %step% steps.");
          else if ("Hiit_Witch_white_water" == id) return new TLangPack("name", "Water of White Source").Set("desc", "You heal yourself for %e1% and increase magic resistance by %resist_self%. Heal target for %e% and increase magic resistance by %resist%.");
          else if ("Hiit_Witch_white_fire" == id) return new TLangPack("name", "White Fire").Set("desc", "Deals %e% damage. For %length% turns physical attacks will cause wave of flame within %aoe_range% range around the target dealing %e1% damage.");
          else if ("Brotherhood_thunder_armor" == id) return new TLangPack("name", "Storm armor").Set("desc", "Passive: while you are able to cast spells your armor is increased by %armor%%. Active: invulnerability against next stun or silence.");
          else if ("Brotherhood_catch_lighing" == id) return new TLangPack("name", "Lightning strike").Set("desc", "Deals %e% damage in 1 range, at the start of the next turn deals additional %e1% damage.");
          else if ("Brotherhood_storm" == id) return new TLangPack("name", "Thunderstorm").Set("desc", "Deals the total of  %e1% to %e2% (%e%) damage to all enemies. Damage depends on the caster's position, closer to the center of the field - more damage.");
          else if ("Araneskhi_pray" == id) return new TLangPack("name", "Pray").Set("desc", "All marked enemies take %e1% damage for each Ara'neskhi mark, all allies get %resist%% magic resistance.");
          else if ("Araneskhi_inspiration" == id) return new TLangPack("name", "Inspiration").Set("desc", "Increase target ability power by %power%. Target melee attacks will apply mark of Ara'neskhi. Duration %length% turns. Cannot be cast on self.");
          else if ("Araneskhi_fireball" == id) return new TLangPack("name", "Fireball").Set("desc", "Deals %e1% damage and additionally %e2% damage for each Ara'neskhi mark on target.");
          else if ("Araneskhi_rush" == id) return new TLangPack("name", "Rush").Set("desc", "Increase ally magic resistance by %resist%%, when target take damage target gain 1 speed and %power% ability power. Effect can't occur more than %charges% times.");
          else if ("Hiit_hunter_command" == id) return new TLangPack("name", "Command").Set("desc", "Order your pet to move or attack.");
          else if ("Hiit_hunter_guard" == id) return new TLangPack("name", "Guard").Set("desc", "You move on position and prepare to defend it. Every enemy that come close to you will be attacked for %e% damage. If the radius of the attack has no enemies, the damage will increase to %e1%.");
          else if ("Hiit_hunter_battle_trance" == id) return new TLangPack("name", "Battle Trance").Set("desc", "You and you pet gain %e2% ability power and restore %e% health. Effect is doubled if no enemies between Hunter and his pet.");
          // Reached only when no test in the chain matched; control then leaves the switch for the
          // null return below.
          break;
        }
    }
    // Null signals an unknown spell id. Nothing here throws, so a mistyped id shows up only as a
    // missing pack.
    return null;
  }

  /// <summary>
  /// Returns the display pack for a unit id. Every hit sets name, desc and ability_desc, using the
  /// empty string where a unit has no text, so a caller reading a known id finds all three keys; an
  /// unknown or null id yields null.
  /// </summary>
  public override TLangPack npc(string id)
  {
    switch (id)
    {
      case "npc_brotherhood_wizard":
        {
          // The description is split across two literals joined with + into one string, and the
          // 20% is literal text, not a placeholder.
          return new TLangPack(
    "name", "Mage of Brotherhood"
 ).Set(
    "desc",
     "Attacks with chain lightning that passes between nearby enemies and allies "
     + "and deal damage equal to 20% of ability power. Don't finish turn."
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_heavy_armor_araneskhi":
        {
          return new TLangPack(
    "name", "Sentinel of Ara'neskhi"
 ).Set(
    "desc", "Attacks and spells apply mark of Ara'neskhi"
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_heavy_armor_knight":
        {
          return new TLangPack(
    "name", "Heavy Armor Knight"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_heavy_armor_mace":
        {
          return new TLangPack(
    "name", "Knight with Mace"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_heavy_armor_swordsman":
        {
          return new TLangPack(
    "name", "Swordsman"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_hiit_hunter":
        {
          return new TLangPack(
    "name", "Hiit hunter"
 ).Set(
    "desc", "If hunter is killed his pet will die too. Attack range 2."
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_hiit_hunter_pet":
        {
          return new TLangPack(
    "name", "Wolf"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", "Hiit Hunter pet"
 );
        }

      case "npc_hiit_witch":
        {
          // The 50% and the ability-power reduction of 12 are literal numbers in the text, so they
          // change only by editing this string.
          return new TLangPack(
    "name", "Hiit Witch"
 ).Set(
    "desc", "Basic attack deals 50% less damage and reduce target ability power for 12."
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_medium_armor_araneshi":
        {
          return new TLangPack(
    "name", "Ara'neshi Acolyte"
 ).Set(
    "desc", "Attacks mark the target. Prayer causes damage marked targets."
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_medium_armor_knight":
        {
          return new TLangPack(
    "name", "Soldier"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_medium_armor_spearman":
        {
          return new TLangPack(
    "name", "Spearman"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_shadow_wizard":
        {
          return new TLangPack(
    "name", "Wizard of Shadow"
 ).Set(
    "desc", ""
 ).Set(
    "ability_desc", ""
 );
        }

      case "npc_bowman":
        {
          return new TLangPack(
    "name", "Archer"
 ).Set(
    "desc", "If opponent is in melee range Archer damage is reduced by 25%."
 ).Set(
    "ability_desc", ""
 );
        }

      default:
        {
          // Trial units are matched in the same kind of if-chain. The four spider ids all share
          // the name Spider and differ only in ability_desc, so showing the name alone cannot tell
          // them apart.
          if ("npc_trial_meele_weak" == id) return new TLangPack("name", "Skeleton").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_range_weak" == id) return new TLangPack("name", "Skeleton Archer").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_meele" == id) return new TLangPack("name", "Skeleton Warrior").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_meele_fast" == id) return new TLangPack("name", "Skeleton Raider").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_caster_single" == id) return new TLangPack("name", "Skeleton of Frost").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_caster_heal" == id) return new TLangPack("name", "Skeleton Necromant").Set("desc", "").Set("ability_desc", "Heals");
          else if ("npc_trial_caster_aoe" == id) return new TLangPack("name", "Skeleton of Fire").Set("desc", "").Set("ability_desc", "Area of Effect damage");
          else if ("npc_trial_meele_strong" == id) return new TLangPack("name", "Skeleton Knight").Set("desc", "").Set("ability_desc", "");
          else if ("npc_trial_spider_cleave" == id) return new TLangPack("name", "Spider").Set("desc", "").Set("ability_desc", "Cleave attack");
          else if ("npc_trial_spider_explode" == id) return new TLangPack("name", "Spider").Set("desc", "").Set("ability_desc", "Explode on death");
          else if ("npc_trial_spider_stun" == id) return new TLangPack("name", "Spider").Set("desc", "").Set("ability_desc", "Third poisoning stuns");
          else if ("npc_trial_spider_vamp" == id) return new TLangPack("name", "Spider").Set("desc", "").Set("ability_desc", "Vampiric poison");
          // No trial id matched, so control leaves the switch for the null return.
          break;
        }
    }
    return null;
  }

  /// <summary>
  /// Returns interface text grouped by screen. Single-string entries store their text under the
  /// empty key, while multi-part entries such as pvp, exit and dialog use one key per label;
  /// unknown or null ids return null.
  /// </summary>
  public override TLangPack menu(string id)
  {
    switch (id)
    {
      case "player1":
        {
          return new TLangPack(
    "", "Player 1"
 );
        }

      case "player2":
        {
          return new TLangPack(
    "", "Player 2"
 );
        }

      // read and enter hold two separate prompts for a game code, and a caller picks one by key.
      case "pvp_game_code":
        {
          return new TLangPack(
    "read", "Game code:"
 ).Set(
    "enter", "Enter game code:"
 );
        }

      case "pvp_connect":
        {
          return new TLangPack(
    "", "Join"
 );
        }

      case "pvp_create":
        {
          return new TLangPack(
    "", "Create"
 );
        }

      // TMenuPvp.openPage looks these keys up by a page object's name. The keys pvp, pvp friend
      // and hotseat, including the space in pvp friend, must therefore equal those GameObject
      // names exactly.
      case "pvp_tabs":
        {
          return new TLangPack(
    "pvp", "Quick online game"
 ).Set(
    "pvp friend", "Create game"
 ).Set(
    "hotseat", "Hot seat"
 );
        }

      // Both q_time_global and q_timer contain %time%, and stat carries %win% and %lost%.
      case "pvp":
        {
          return new TLangPack(
    "go_in", "Find match"
 ).Set(
    "go_out", "Stop search"
 ).Set(
    "loading", "Game start.."
 ).Set(
    "q_time_global", "Average waiting time: %time% seconds"
 ).Set(
    "stat", "Wins %win% - %lost% Defeats"
 ).Set(
    "q_timer", "Passed time: %time% seconds"
 ).Set(
    "enemy_turn", "Enemy turn"
 );
        }

      // Tips are keyed by the strings "0" through "9", not by numbers, so a caller choosing a tip
      // by index must first turn the index into its string form.
      case "tips":
        {
          return new TLangPack(
    "0", "Length of most spells and effects 1 turn."
 ).Set(
    "1", "The length of spell effects measured by caster's turns."
 ).Set(
    "2", "Most damage over time spells deal damage at the beginning of the caster's turn."
 ).Set(
    "3", "Ranged attacks do less damage to distant targets"
 ).Set(
    "4", "Ranged units (like Archer) do less damage if an enemy is within melee range"
 ).Set(
    "5", "Counterattack damage equals 1/3 of regular attack damage"
 ).Set(
    "6", "Ability power (fist icon) affects both damage and healing abilities."
 ).Set(
    "7", "The number of unit's counterattacks refills at the beginning of the unit's turn."
 ).Set(
    "8", "'Crossed out clock' icon in spell tooltip means that the spell doesn't end unit's turn"
 ).Set(
    "9", "\"Running man\" icon in spell tooltip means that the spell allows movement"
 );
        }

      case "loading":
        {
          return new TLangPack(
    "", "Loading"
 );
        }

      case "net_error":
        {
          return new TLangPack(
    "", "Connection failed"
 );
        }

      // %i% here and %count% in trial_best are stored as literal text; nothing in this class
      // replaces them.
      case "trial_current_lvl":
        {
          return new TLangPack(
    "", "Level: %i%"
 );
        }

      case "trial_best":
        {
          return new TLangPack(
    "", "Best difficulty level: %count%"
 );
        }

      // team_selector and team map to the same word, Squad, under separate ids.
      case "team_selector":
        {
          return new TLangPack(
    "", "Squad"
 );
        }

      case "back":
        {
          return new TLangPack(
    "", "Back"
 );
        }

      case "next":
        {
          return new TLangPack(
    "", "Continue"
 );
        }

      case "damage_stat":
        {
          return new TLangPack(
    "", "Damage done"
 );
        }

      case "draw":
        {
          return new TLangPack(
    "", "Draw"
 );
        }

      case "lost":
        {
          return new TLangPack(
    "", "Defeat"
 );
        }

      case "win":
        {
          return new TLangPack(
    "", "Victory"
 );
        }

      case "play":
        {
          return new TLangPack(
    "", "Play"
 );
        }

      case "team":
        {
          return new TLangPack(
    "", "Squad"
 );
        }

      case "arena":
        {
          return new TLangPack(
    "", "Arena"
 );
        }

      case "show_tip":
        {
          return new TLangPack(
    "", "Hold to show description"
 );
        }

      case "trial":
        {
          return new TLangPack(
    "", "Trial"
 );
        }

      // exit holds three prompts under normal, pvp and pvp_waitTurn, and the caller chooses among
      // them by key.
      case "exit":
        {
          return new TLangPack(
    "normal", "Quit game?"
 ).Set(
    "pvp", "Do you want to surrender?"
 ).Set(
    "pvp_waitTurn", "You can surrender only in your turn."
 );
        }

      // The ok key holds Continue, the same text as the next entry above.
      case "dialog":
        {
          return new TLangPack(
    "yes", "Yes"
 ).Set(
    "no", "No"
 ).Set(
    "ok", "Continue"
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
