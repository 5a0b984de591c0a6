/*
 * Creature description window: open takes the TNpc in data "npc" and shows the localized "desc"
 * text for its system name.
 */
using UnityEngine.UI;

[System.Serializable]
public class TUI_npcDesc : TUIWindow
{

    public TUI_npcDesc(object owner)
        : base(owner)
    {
        createWindow(manager.res.tooltip_npc_desc);
    }

    public override void open()
    {
        TNpc npc = (TNpc)data["npc"];
        string sn = npc.sysname();
        string desc = Lang.npc(sn).Get("desc").value();
        window.transform.Find("desc").GetComponent<Text>().text = desc;
    }
}
