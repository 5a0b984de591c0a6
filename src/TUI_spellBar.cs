/*
 * Wraps the TSpellBar component of the spell bar prefab. It passes turn updates on to the bar's
 * buttons and exposes the bar's wait timer. On placement it resizes the bar to the "width" and
 * "height" data values.
 */
using System;
using UnityEngine;

[Serializable]
public class TUI_spellBar : TUIWindow
{

    private TSpellBar spellBar;

    public TUI_spellBar(object owner)
        : base(owner)
    {
        spellBar = (TSpellBar)createWindow(manager.res.spell_bar).GetComponent(typeof(TSpellBar));
    }

    public virtual void update(TNpc turnOwner)
    {
        spellBar.updateButtons(turnOwner);
    }

    public virtual TPvP_timer timer()
    {
        return spellBar.wait_timer;
    }

    public override void open()
    {
    }

    public override bool place()
    {

        float myW = Convert.ToSingle(data["width"]);
        float myH = Convert.ToSingle(data["height"]);
        spellBar.transform.localScale = UnityEngine.Vector3.one;
        spellBar.resize(myW, myH);
        return true;
    }
}
