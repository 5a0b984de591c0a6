/*
 * Picks the unit for one hero slot of the current battle order. fill rebuilds a horizontal strip
 * of cards from list, two rows per column, and preselects the unit already in that slot. Clicking
 * a card calls selectUnit, which disables only that card's button and remembers its unit. save
 * then stores a new battle order with the chosen unit in the slot; if that unit already sat in
 * another slot, that slot receives the slot's old unit, so the two swap.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TMenuUnitPicker:MonoBehaviour{
  public GameObject template;
  public RectTransform place;
  public Text nameField;
  public Text unit_id;
  public TNpc[] list;
  int npcID = 0;
  
  GameObject prevButton;
  TNpc selectedNpc;

  public virtual void Start(){
  }

  public virtual void fill( int id){
    // Gap added after each column's width, in the strip's local units.
    int space = 8;
    npcID = id;
    // Slot ids are 0-based, but the label shows them 1-based.
    unit_id.text = (id+1).ToString();
    // Old cards are cleared first, so repeated fill calls don't stack cards.
    for(int i=place.childCount-1; i>=0; i--)Destroy(place.GetChild(i).gameObject);
    float width = (template.transform as RectTransform).sizeDelta.x;
    float height = (template.transform as RectTransform).sizeDelta.y;
    // Cards fill two rows, so columns is half the count rounded up: 5 units give 3 columns, 4 give
    // 2.
    int columns = ( (list.Length % 2 != 0) ? (list.Length+1) / 2 : list.Length / 2 );
    
    // The strip width is columns*(width+8); 3 columns of width 100 give 324.
    float setWidth = columns*width + columns*space;
    Vector2 sd =  place.sizeDelta; 
    sd.x = setWidth;
    place.sizeDelta = sd;
    // top flips per card and startX advances only after a bottom card, so cards 0 and 1 share x =
    // 2+width/2, and cards 2 and 3 sit width+8 further right.
    bool top = true;
    int startX = 2;
    
    // If this unit is not in list, nothing is preselected and selectedNpc keeps whatever it held
    // before.
    TNpc current = Settings.current().getBattleorder().getHeroes()[id].npc();
    
    foreach(TNpc n in list){
      Vector3 pos = new Vector3(0, 0, place.position.z);
      var u = Instantiate(template, pos, transform.rotation ) as GameObject;
      u.transform.SetParent(place);
      u.transform.localScale = Vector3.one;
      // The top row is centred at height/2 and the bottom row at -height/2-4, leaving a 4-unit gap
      // between rows.
      u.transform.localPosition = new Vector3(startX+width/2, (top)?height/2:-height/2-4, 0);
      fillAbout(u, n);
      (u.GetComponent(typeof(Button)) as Button).onClick.AddListener(getSelectFunction(u, n));
      top = !top;
      if(top)startX += (int)(width+space);
      if(current == n){
        selectUnit(u, n);
        // startX may already have moved on to the next column, so the card's own x is used.
        Vector3 lp = place.localPosition;
        // Shifts the strip so the selected card's centre lands at width/2; with width 100 and the
        // card at x 268, place moves to -218.
        lp.x = width/2 - u.transform.localPosition.x;
        place.localPosition = lp;
      }
    }
  }

  /// <summary>
  /// Wrapping the delegate in its own method binds each listener to its own button and unit.
  /// </summary>
  public virtual UnityEngine.Events.UnityAction getSelectFunction(GameObject button, TNpc n){
    return delegate{ selectUnit(button, n); };
  }

  public virtual void save(){
    TBattleOrder oldTeam = Settings.current().getBattleorder();
    TBattleOrderHero[] heroes = oldTeam.getHeroes();
    
    // The new order keeps the old order's AI, hero and side flags; only the hero list is rebuilt.
    TBattleOrder newTeam = new TBattleOrder().setup( oldTeam.AI, oldTeam.hero, oldTeam.isLeft);
    
    // For example, if slot 0 picks the unit held in slot 2, heroes[2] takes the old slot-0 entry
    // before the rebuild.
    for(int i=0; i<heroes.Length; i++)
      if(heroes[i].npc() == selectedNpc && i != npcID)  {heroes[i]=heroes[npcID]; break;}
    
    // Every slot gets a fresh TBattleOrderHero in the same order, and the edited slot gets
    // selectedNpc.
    for(int i=0; i<heroes.Length; i++)
      if(i!=npcID)newTeam.add( new TBattleOrderHero(heroes[i].npc()) ); else newTeam.add( new TBattleOrderHero(selectedNpc) );
    
    Settings.current().save(newTeam);
  }

  private void fillAbout(GameObject o, TNpc n){
    (o.transform.Find("icon").GetComponent(typeof(Image)) as Image).sprite = ((n.Model.GetComponent(typeof(TModel)) as TModel).icon());
    (o.transform.Find("icon").GetComponent(typeof(Image)) as Image).SetNativeSize();
    (o.transform.Find("name").GetComponent(typeof(Text)) as Text).text = Lang.npc( n.sysname() ).Get("name").value();
    (o.transform.Find("stats/hp/text").GetComponent(typeof(Text)) as Text).text = n.npcStats.baseHp.ToString();
    (o.transform.Find("stats/speed/text").GetComponent(typeof(Text)) as Text).text = n.npcStats.baseSpeed.ToString();
    (o.transform.Find("stats/power/text").GetComponent(typeof(Text)) as Text).text = n.npcStats.basePower.ToString();
    (o.transform.Find("stats/counterattack/text").GetComponent(typeof(Text)) as Text).text = n.npcStats.baseCounterattack.ToString();
    (o.transform.Find("stats/armor/text").GetComponent(typeof(Text)) as Text).text = n.npcStats.baseArmor.ToString() + "%";
    (o.transform.Find("stats/spellResist/text").GetComponent(typeof(Text)) as Text).text = n.npcStats.baseResistance.ToString() + "%" ;


    (o.transform.Find("q_mark").GetComponent(typeof(TSpellTooltipShow)) as TSpellTooltipShow).setNpc(n);

    // The card has three spell slots. Slots beyond the unit's spell count are hidden, and a unit
    // with more than three spells shows only the first three.
    for(int i=0; i<3; i++){
      GameObject s = (o.transform.Find("spells/" + i.ToString())).gameObject;
      bool show = i < n.npcStats.spells.Length;
      s.SetActive(show);
      if(show)(s.GetComponent(typeof(TSpellTooltipShow)) as TSpellTooltipShow).setSpell(n.npcStats.spells[i], n.npcStats);
    }
  }

  public virtual void selectUnit(GameObject button, TNpc n){
    // Re-enabling the previous card keeps exactly one card, the selected one, non-clickable.
    if(prevButton != null)(prevButton.GetComponent(typeof(Button)) as Button).interactable = true;
    prevButton = button; (button.GetComponent(typeof(Button)) as Button).interactable = false;
    nameField.text = Lang.npc( n.sysname() ).Get("name").value();
    selectedNpc = n;
  }
}
