/*
 * Root of the battle interface. Construction moves the camera over the battle field, then a
 * coroutine on the shared window manager opens the turn text and, one frame later, the spell bar.
 * It also builds tooltips for spell buttons and creatures from their data and closes tooltips by
 * name. update marks each hero as enemy or friend and flags the hero whose turn it is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TUI
{
    public TUI_spellBar spellBar;
    public GameObject canvas;

    public TUIEffectPreview
        effectsPreview = new TUIEffectPreview();

    public TUIWindows windows;
    public TUI_turn_text turn_text;

    #region Содержимое
    
    //Инициализация
    public TUI(GameObject canvas)
    {
        this.canvas = canvas;
        windows = TUIWindows.instance();
        intCamera(BattleMap.field);
        // StartCoroutine needs a MonoBehaviour, so setup runs on the window manager's update loop.
        windows.StartCoroutine(setup());
    }
    IEnumerator setup()
    {
        turn_text = new TUI_turn_text("turn_text");
        windows.window(turn_text);
        yield return null; //Ждем один фрейм
        spellBar = new TUI_spellBar(this);
        yield return null;
        // The bar gets a tenth of the manager's width and its full height; TUI_spellBar.place
        // reads these two keys.
        spellBar
            .Set("width", windows.width/10)
            .Set("height", windows.height);
        windows.window(spellBar);
    }
    public virtual void showTooltip(object o)
    {
        // Окно подсказок для заклинаний
        if (o.GetType() == typeof(TSpellButton))
        {
            TSpellButton button = (o as TSpellButton);
            TUI_spellTooltip window = new TUI_spellTooltip("spell_tooltip");
            window.Set("spell", button.spell);
            windows.tooltip(window, button.gameObject);
        }
        //Окно подсказок для существа
        if (o.GetType() == typeof(TNpc))
        {
            TNpcInfo info = (o as TNpc).info;
            TUI_npcTooltip window = new TUI_npcTooltip("npc_tooltip");
            // Each stat goes over as three strings keyed by its name, for example speed,
            // speed_base and speed_max, and the tooltip parses them back to ints.
            foreach (Stat i in TUI_npcTooltip.stats)
            {
                string istr = i.ToString();
                window.Set(istr, info.stats.stat[(int) i].value().ToString());
                window.Set(istr + "_base", info.stats.stat[(int)i].@base().ToString());
                window.Set(istr + "_max", info.stats.stat[(int)i].max().ToString());
            }
            window.Set("name", Lang.npc((o as TNpc).sysname()).Get("name").value());
            // hp is not in the tooltip's stat list, so its value and max are set here separately.
            window.Set(Stat.hp.ToString()+"_max", info.stats.stat[(int) Stat.hp].max().ToString());
            window.Set(Stat.hp.ToString(), info.stats.stat[(int) Stat.hp].value().ToString());
            window.Set("auras", info.stats.auraSystem.getAurasForDisplay());
            window.Set("isEnemy", !info.owner.friend(Battle.viewPlayer()));
            window.Set("ability_desc",Lang.npc((o as TNpc).sysname()).Get("ability_desc").value());
            windows.tooltip(window, (o as TNpc).Model);
        }
    }
    // Обновление интерфейса
    public virtual void update(TPlayer viewPlayer, TNpc turnOwner)
    {
        if (!Battle.ready) return;
        // With no viewing player, sides are judged from the turn owner's player.
        if (viewPlayer == null) viewPlayer = turnOwner.info.owner;
        foreach (TPlayer p in Battle.players)
        {
            foreach (TNpc m in p.heroes)
            {
                m.canvas.isEnemy = !viewPlayer.friend(p);
                m.canvas.isTurn = m == turnOwner;
            }
        }
        spellBar.update(turnOwner);
    }
    //Скрытие подсказок для существ и заклинаний
    public virtual void hideTooltip(string name)
    {
        windows.close(name);
    }
    public virtual void intCamera(TField f)
    {
        //Параметры камеры
        Camera.main.transform.position = new Vector3(f.gameObject.transform.position.x, 8, f.gameObject.transform.position.z + 0.325f);
        //Высчитываем относительный размер игрового мира
        float screen_aspect = (1.0F * Screen.width / Screen.height);
        // The view grows as the screen gets narrower than the target aspect. For example, target
        // height 5 and target aspect 16/9 on a 4:3 screen give 5 × (1.778 / 1.333) ≈ 6.67.
        float dSize = Config.battle_screen_target_camera_height * (Config.battle_screen_target_aspect / screen_aspect);

        // Screens wider than the target never shrink the view below the target height.
        if (dSize < Config.battle_screen_target_camera_height) dSize = Config.battle_screen_target_camera_height;
        Camera.main.orthographicSize = dSize;
    }

    #endregion
}
