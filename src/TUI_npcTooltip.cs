using System;
using UnityEngine;

[Serializable]
public class TUI_npcTooltip : TUIWindow
{
    [System.NonSerialized]
    public static Stat[] stats = { Stat.speed, Stat.power, Stat.counterattack, Stat.armor, Stat.spellResist };

    public TUI_npcTooltip(object owner) : base(owner)
    {
        createWindow(manager.res.tooltip_npc);
    }
}
