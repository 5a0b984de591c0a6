using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TUI_npcTooltip : TUIWindow
{
    [System.NonSerialized]
    public static Stat[] stats = { Stat.speed, Stat.power, Stat.counterattack, Stat.resist_phys, Stat.resist_magic };

    public TUI_npcTooltip(object owner) : base(owner)
    {
        createWindow(manager.res.tooltip_npc);
    }

    /// <summary>
    /// Shows what TUI.showTooltip hands over: the name (in the enemy or friend colour), hp, each
    /// stat (with its max when the value is below it) coloured up or down when auras have raised or
    /// lowered its max above or below the base, the auras and the ability text.
    /// </summary>
    public override void open()
    {
        Text name = window.transform.Find("name").GetComponent<Text>();
        name.text = (string)data["name"];
        name.color = (bool)data["isEnemy"] ? Config.Npc_turn_outline_color_enemy : Config.Npc_turn_outline_color_friend;
        window.transform.Find("stats/hp/text").GetComponent<Text>().text = data["hp"] + "/" + data["hp_max"];
        foreach (Stat s in stats)
        {
            string k = s.ToString();
            int value = int.Parse((string)data[k]);
            int b = int.Parse((string)data[k + "_base"]);
            int max = int.Parse((string)data[k + "_max"]);
            string percent = (s == Stat.resist_phys || s == Stat.resist_magic) ? "%" : string.Empty;
            Text t = window.transform.Find("stats/" + k + "/text").GetComponent<Text>();
            t.text = value + percent + (value != max ? "/" + max + percent : string.Empty);
            if (max > b)
                t.color = Config.npc_tooltip_stat_up;
            else if (max < b)
                t.color = Config.npc_tooltip_stat_down;
        }
        // Aura rows stack downward from the top of the "auras" nest, one prefab height apart.
        Transform nest = window.transform.Find("auras");
        List<TAura> auras = (List<TAura>)data["auras"];
        for (int i = 0; i < auras.Count; i++)
        {
            TAura a = auras[i];
            GameObject row = (GameObject)UnityEngine.Object.Instantiate(manager.res.tooltip_npc_aura, Vector3.zero, nest.rotation);
            row.transform.SetParent(nest);
            row.transform.localScale = Vector3.one;
            row.transform.localPosition = new Vector3(0, -i * ((RectTransform)row.transform).sizeDelta.y, 0);
            a.icon().setupImage(row.GetComponent<Image>());
            // A spell with no text in the language (the locale answers null) leaves the row without a name.
            string aname = (a.spell == null) ? a.id() : (Config.locale().spell(a.spell.id()) != null) ? a.spell.name() : string.Empty;
            row.transform.Find("text").GetComponent<Text>().text = ((a.length > 0) ? aname + " (" + a.length + ")" : aname).Trim();
        }
        window.transform.Find("ability_desc").GetComponent<Text>().text = (string)data["ability_desc"];
    }
}
