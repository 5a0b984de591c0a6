/*
 * Spell tooltip. open takes the TSpell in data "spell" and shows its name and tooltip text. It
 * adds a no-turn icon when the spell does not end the turn, a movable icon, and the cooldown when
 * it is above zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TUI_spellTooltip : TUIWindow
{

    public TUI_spellTooltip(object owner)
        : base(owner)
    {
        createWindow(manager.res.tooltip_spell);
    }

    public override void open()
    {
        TSpell spell = (TSpell)data["spell"];
        String name = spell.name();
        String desc = spell.tooltip();
        int cd = spell.Cooldown;
        bool movable = spell.movable;
        bool noturn = !spell.nextTurn;
        window.transform.Find("name").GetComponent<Text>().text = name;
        window.transform.Find("desc").GetComponent<Text>().text = desc;
        window.transform.Find("icons/noturn").gameObject.SetActive(noturn);
        GameObject mImage = window.transform.Find("icons/movable").gameObject;
        mImage.SetActive(movable);
        // When the no-turn icon is shown, the movable icon shifts 22 units to the right.
        if (!noturn)
            mImage.transform.localPosition += new Vector3(22, 0, 0); 
        if(cd > 0)
        {
            window.transform.Find("icons/cd").gameObject.SetActive(true);
            window.transform.Find("icons/cd/Text").GetComponent<Text>().text = cd.ToString();
        }
    }
}
