/*
 * Fitted spellbook window that blocks the screen. open looks up each name in data "spells" for the
 * caster in data "caster", then fills the slots spell1 to spell6 with spell buttons sized square
 * to each slot's width.
 */
using System;
using UnityEngine;

[Serializable]
public class TUI_Spellbook : TUIWindow
{
    public TUI_Spellbook(object owner) : base(owner)
    {
        blockScreen = true;
        mode = WindowMode.fit;
        createWindow(manager.res.spell_book);
    }

    public override void open()
    {
        TNpc caster = (TNpc) data["caster"];
        string[] spells = (string[]) data["spells"];
        TSpell[] sp = new TSpell[spells.Length];
        for (int i = 0; i < spells.Length ; i++)
            sp[i] = SpellBook.GetSpell(spells[i],caster);
        // Slots are numbered from 1. With 4 spells, slots 1 to 4 are filled and the loop returns
        // at i = 5; spells past the sixth get no slot.
        for (int i = 1; i <= 6; i++)
        {
            if (i  > sp.Length) return;
            GameObject place = window.transform.Find("spell" + i).gameObject;
            GameObject spell = (GameObject)UnityEngine.Object.Instantiate(Battle.UI.windows.res.spell_button, place.transform.position, place.transform.rotation);
            spell.transform.SetParent(place.transform);
            spell.transform.localScale = new Vector3(1,1,1);

            float size = place.transform.GetComponent<RectTransform>().sizeDelta.x;
            ((TSpellButton)spell.GetComponent(typeof(TSpellButton))).resize(size,size);
            ((TSpellButton)spell.GetComponent(typeof(TSpellButton))).setSpell(caster, sp[i-1].id());
        }
    }
}
