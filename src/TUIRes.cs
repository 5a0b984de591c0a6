/*
 * Holds the prefabs, perk sprites and icon descriptions used by the UI windows, filled in the
 * inspector. spellIcon and auraIcon scan their list for an icon with the given name. On a miss
 * they create one tinted with defaultColor and append it, so later lookups of that name return the
 * same object.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TUIRes : UnityEngine.MonoBehaviour
{
    //Prefabs
    public GameObject spellEffectEmmtitter, effect_preview;
    public GameObject dialog, message, exit_button, pvp_timer, turn_text, aura_display_img;
    [Header("tooltips")]
    public GameObject tooltip_spell;
    public GameObject tooltip_npc, tooltip_npc_aura, tooltip_npc_desc;
    [Header("spellbook")]
    public GameObject spell_button, spell_bar, spell_book, spell_book_desc;
    [Header("end screen")]
    public GameObject screen_endGame;
    public GameObject end_npc_l, end_npc_r, color_bg;
    [Header("Perks")]
    public Sprite[] perks;
    public GameObject perk, perk_window;
    //Spell icons
	[Header("Spell icons info")]
    public Color defaultColor;

    public List<TSpellIcon> spellIcons;
    public List<TAuraIcon> auraIcons;
    public TUIRes()
    {
		this.spellIcons = new List<TSpellIcon>();
		this.auraIcons = new List<TAuraIcon>();
    }
    
    public virtual TSpellIcon spellIcon(string s)
    {
        foreach (TSpellIcon element in spellIcons)
        {
            if (s == element.name)
            {
                return element;
            }
        }
        // Runtime misses add to the serialized list, which grows by one entry for each new name
        // asked for.
        TSpellIcon icon = new TSpellIcon();
        icon.name = s;
        icon.color = this.defaultColor;
        spellIcons.Add(icon);
        return icon;
    }
    
    public virtual TAuraIcon auraIcon(string s)
    {
        foreach (TAuraIcon element in auraIcons)
        {
            if (s == element.name)
            {
                return element;
            }
        }
        TAuraIcon icon = new TAuraIcon();
        icon.name = s;
        icon.color = this.defaultColor;
        auraIcons.Add(icon);
        return icon;
    }
    
    public virtual void Start()
    {
    }
    
}
