/*
 * Hold-to-show tooltip source. setSpell or setNpc chooses what it describes, onDown opens a spell
 * tooltip or a unit description anchored to this object, and onUp closes both kinds.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TSpellTooltipShow:MonoBehaviour{
  [System.NonSerialized]private TSpell spell;
  TNpc npcDesc;
  TUIWindows windows;
  
  public virtual void Start(){
    windows = TUIWindows.instance();
  }

  public virtual void setSpell( string id, TNpcDefalts caster){
    spell = SpellBook.GetSpell(id);
    spell.setup(caster);
    spell.icon().setupImage( GetComponent(typeof(Image)) as Image);
  }
  public virtual void setNpc( TNpc n){
    // A non-null npcDesc is what makes onDown open the unit description instead of the spell
    // tooltip.
    spell = null;
    npcDesc = n;
    // Units whose localized description is empty hide this object.
    if( Lang.npc(n.sysname()).Get("desc").value() == string.Empty)
      gameObject.SetActive(false);
  }

  public virtual void onDown(){
    if(npcDesc == null){
      TUI_spellTooltip w = new TUI_spellTooltip("spell_tooltip");
      w.Set("spell", spell);
      windows.tooltip( w, gameObject);
    } else {
      TUI_npcDesc w = new TUI_npcDesc("npc_desc");
      w.Set("npc", npcDesc);
      windows.tooltip( w, gameObject);
    }
  }
  public virtual void onUp(){
    // Both windows are closed because the release handler does not track which one was opened.
    windows.close("spell_tooltip");
    windows.close("npc_desc");
  }
  public virtual void Update () {}
}
