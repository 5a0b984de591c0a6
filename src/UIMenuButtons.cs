/*
 * Main menu controller. open shows only the menu object whose name matches and records the
 * previous one for Back and Escape, and it refuses to switch while a PvP queue is active. queueSet
 * moves the queue between off, on and connect, posts the network requests and refreshes the queue
 * button; Update keeps the waiting timer ticking. openBOTab switches the battle order tab and
 * swaps the unit icons either at once or, when animated, by fading them out and back in over
 * several frames. Other handlers choose hotseat teams and start game modes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class UIMenuButtons:MonoBehaviour{

  public Text response_text;
  public GameObject arena_button;

  [Header("Queue")]
  public Button q_button;
  public Button q_back_button;
  public Text q_desc;
  public Text q_timer;
  public Text q_winLost;
  public Button q_tabButton_l;
  public Button q_tabButton_r;

  [Header("PvE")]
  public Text score;


  [Header("PvP")]
  public Text teamNum1;
  public Text teamNum2;


  [Header("Battle list tabs")]
  public Sprite tabOn;
  public Sprite tabOff;
  public GameObject bg;
  public Image[] batteList_tabs;
  public Image[] units;

  [Header("Menus")]
  public GameObject[] menus;
  /// <summary>
  /// Lowercased menu names; an empty prev makes Back fall through to the main menu.
  /// </summary>
  [System.NonSerialized] public string current = string.Empty;
  [System.NonSerialized] public string prev = string.Empty;
  
  /// <summary>
  /// -1 while not queueing; otherwise Time.time, in whole seconds, when the queue was joined.
  /// </summary>
  [System.NonSerialized] public int q_enter_time= -1;
  [System.NonSerialized] public TPvPQueue current_queue;
  [System.NonSerialized] public PvPq qstate = PvPq.off;

  public int team1, team2;
  

  /// <summary>
  /// Non-null while icons still need the fade swap; Update consumes it and then clears it.
  /// </summary>
  [System.NonSerialized] private TBattleOrderHero[] update_units_to;
  private static float speed = 5f;
  private float aniCounter;

  private int current_tab=-1;

  public virtual void Start(){
    // Game.pvp is cleared first, so the arena button starts disabled with its load child shown.
    openMain();
    Game.pvp = null;
    setArenaReady(Game.pvp != null);
    queueButtonUpd(false);
    TNet.post(new TLoadPvP());
  }

  public virtual void setArenaReady(bool b){
    (arena_button.GetComponent(typeof(Button)) as Button).interactable = b;
    arena_button.transform.Find("load").gameObject.SetActive(!b) ;
    // Win/loss text is built only when ready, because it reads Game.pvp.
    if(b)q_winLost.text = Lang.menu("pvp").Get("stat").format("win", Game.pvp.win).format("lost", Game.pvp.lost).value();
  }

  /// <summary>
  /// Back from edit_unit always goes to battleorder_list. Otherwise it goes to prev, or to the main
  /// menu if prev is empty, and prev is then cleared, so a second Back lands on the main menu.
  /// </summary>
  public virtual void openBack(){
    if(current == "edit_unit") open("battleorder_list");
    else if(prev != string.Empty)open(prev);
    else openMain();
    prev = string.Empty;
  }

  /// <summary>
  /// on interrupts any earlier request before posting a new join; off posts a leave only if a
  /// request exists; connect posts TStartPvP and leaves the timer running.
  /// </summary>
  public virtual void queueSet(PvPq q){
    qstate = q;
    switch(qstate){
    case PvPq.on:
      if(current_queue != null)current_queue.interrupt = true;
      q_enter_time = (int)Time.time;
      current_queue = new TPvPQueue(true);
      TNet.post(current_queue);
      break;
    case PvPq.off:
      if(current_queue != null){
        current_queue.interrupt = true;
        current_queue = null;
        TNet.post(new TPvPQueue(false));
      }
      q_enter_time = -1;
      break;
    case PvPq.connect:
      TNet.post(new TStartPvP());
      break;
    }
    // Called with begin true, so the queue button stays locked after every change until
    // queueButtonUpd(false) runs.
    queueButtonUpd(true);
  }

  /// <summary>
  /// Clicks in the connect state do nothing.
  /// </summary>
  public virtual void queueClick(){
    if(qstate == PvPq.off)queueSet(PvPq.on);
    else if(qstate == PvPq.on)queueSet(PvPq.off);
  }

  public virtual void swichTeam1(){
    team1 ++;
    if(team1 >= 4)team1 = 0;
    teamNum1.text = TMenu_getTeamNum.toRomanNumber(team1+1);
  }

  public virtual void swichTeam2(){
    team2 ++;
    if(team2 >= 4)team2 = 0;
    teamNum2.text = TMenu_getTeamNum.toRomanNumber(team2+1);
  }

  /// <summary>
  /// begin true means a request is pending. The back button and tab buttons are enabled only in the
  /// off state when nothing is pending.
  /// </summary>
  public virtual void queueButtonUpd(bool begin){
    q_back_button.interactable = false;
    q_desc.text = string.Empty;
    q_timer.text = string.Empty;

    switch(qstate){
    case PvPq.off:
      q_button.interactable = !begin;
      q_back_button.interactable = !begin;
      (q_button.transform.Find("text").GetComponent(typeof(Text)) as Text).text = Lang.menu("pvp").Get("go_in").value();
      break;
    case PvPq.on:
      q_button.interactable = !begin;
      if(!begin)updTimerText();
      (q_button.transform.Find("text").GetComponent(typeof(Text)) as Text).text = Lang.menu("pvp").Get("go_out").value();
      break;
    case PvPq.connect:
      q_button.interactable = false;
      (q_button.transform.Find("text").GetComponent(typeof(Text)) as Text).text = Lang.menu("pvp").Get("loading").value();
      break;
    }
    q_tabButton_l.interactable = q_back_button.interactable;
    q_tabButton_r.interactable = q_back_button.interactable;

  }

  /// <summary>
  /// Shows whole seconds since joining; it needs Game.pvp to be set for the global wait time.
  /// </summary>
  public virtual void updTimerText(){
    q_timer.text = Lang.menu("pvp").Get("q_timer").format("time", (int)Time.time - q_enter_time).value();
    q_desc.text =  Lang.menu("pvp").Get("q_time_global").format("time", Game.pvp.q_wait_time).value();
  }

  public virtual void openBOTab(int id){openBOTab(id,false);}
  public virtual void openBOTabAnimated(int id){openBOTab(id,true);}
  public virtual void openBOTab(int id, bool anim){

    // Reselecting the current tab is ignored only for animated calls; a plain call re-applies the
    // settings and icons.
    if(current_tab == id)
      if(anim)return;
    
    current_tab = id;
    
    Settings.open(id);
    int size = 57;
    for(int i=0; i<batteList_tabs.Length; i++){
      bool on = (i == id);
      batteList_tabs[i].sprite = (on) ? tabOn : tabOff;
      Vector3 lp = batteList_tabs[i].transform.localPosition;
      // Tabs sit 57 apart: index 0 at y 85.5, 1 at 28.5, 2 at -28.5 and 3 at -85.5, with the
      // selected tab raised by 2.
      lp.y = size*2 -i*size  - size/2f + ((on)?2:0);
      batteList_tabs[i].transform.localPosition = lp;
      // Later siblings draw on top, so these indices set how the selected tab, bg and the other
      // tabs overlap.
      if(on) batteList_tabs[i].transform.SetSiblingIndex(4);
    }
    bg.transform.SetSiblingIndex(3);
    


    update_units_to = Settings.current().getBattleorder().getHeroes();
    // Setting -1 starts the fade-out, which Update then drives.
    if(anim)aniCounter = -1;
    else {
      for(int i=0; i<update_units_to.Length; i++){
        (units[i].GetComponent(typeof(Image)) as Image).sprite = ((update_units_to[i].npc().Model.GetComponent(typeof(TModel))) as TModel).icon();
        (units[i].GetComponent(typeof(Image)) as Image).SetNativeSize();
      }
      // Clearing it stops Update from animating. units needs at least as many images as the order
      // has heroes.
      update_units_to = null;
    }
  }

  public virtual void Update(){
    if(q_enter_time > 0) updTimerText();

    if(update_units_to != null){
      // aniCounter climbs from -1 to 0 with alpha -aniCounter as the icons fade out. The sprites
      // swap at alpha 0, then the counter runs from 0 to 1 as the alpha while they fade in. At
      // speed 5, each half takes about 0.2 seconds.
      if(aniCounter<0){
        aniCounter += speed * Time.deltaTime;
        foreach(Image u in units)
          u.color = new Color(u.color.r, u.color.g, u.color.b, aniCounter*-1 );
        if(aniCounter>=0){

          aniCounter = 0;
          foreach(Image u in units)
            u.color = new Color(u.color.r, u.color.g, u.color.b, 0 );
          
          for(int i=0; i<update_units_to.Length; i++){
            (units[i].GetComponent(typeof(Image)) as Image).sprite = ((update_units_to[i].npc().Model.GetComponent(typeof(TModel))) as TModel).icon();
            (units[i].GetComponent(typeof(Image)) as Image).SetNativeSize();
          }
        }
      }
      else {
        aniCounter += speed * Time.deltaTime;
        foreach(Image u in units)
          u.color = new Color(u.color.r, u.color.g, u.color.b, aniCounter );
        if(aniCounter >= 1){
          foreach(Image u in units)
            u.color = new Color(u.color.r, u.color.g, u.color.b, 1 );
          
          update_units_to = null;
        }
      }
    }

    // Escape quits on the main menu and goes Back everywhere else.
    if(Input.GetKeyDown(KeyCode.Escape))
      if(current == "main_menu")Application.Quit();
      else openBack();
  }

  /// <summary>
  /// The input is trimmed and lowercased but compared exactly, so menu objects need lowercase
  /// names.
  /// </summary>
  public virtual GameObject findWindow(string s){
    s = s.Trim().ToLower();
    foreach(GameObject g in menus)
      if( s == g.name) return g;
    return null;
  }

  public virtual void open(string s){
    // Menus stay frozen while queueing or connecting.
    if(qstate != PvPq.off)return;

    s = s.Trim().ToLower();
    // prev is left alone when entering or leaving edit_unit, so that sub-screen never becomes a
    // Back target.
    if(s != "edit_unit" && current != "edit_unit") prev = current;
    current = s;

    GameObject current_window = null;
    foreach(var g in menus){
      g.SetActive(s == g.name);
      if(s == g.name)current_window = g;
    }

    if(s == "battleorder_list")
      openBOTab(Settings.current().id);
    if(s=="arena"){
      team1 = 0;
      team2 = 1;
      teamNum1.text = TMenu_getTeamNum.toRomanNumber(team1+1);
      teamNum2.text = TMenu_getTeamNum.toRomanNumber(team2+1);
    }
    if(s == "response")
      (current_window.transform.Find("InputField").GetComponent(typeof(InputField)) as InputField).text = string.Empty;
    // A score of zero or below shows no best-score text.
    if(s == "trial")
      score.text = Game.pve.score <= 0 ? string.Empty : Lang.menu("trial_best").Get().format("count", Game.pve.score).value() ;
  }


  /// <summary>
  /// team1 and team2 reach up to 3, so Settings.list() must hold at least four entries. Both picks
  /// may name the same team.
  /// </summary>
  public virtual void playHotseat(){
    TSettings[] list = Settings.list();
    Game.openMode(new THotseatMode());
    (Game.mode as THotseatMode).play(list[team1].getBattleorder(), list[team2].getBattleorder());
  }

  public virtual void playPvE(){
    Game.openMode(new TTrialMode());
    Game.mode.play();
  }

  public virtual void sendResponse(GameObject g){
    TNet.post(new TPost("comment").Set("text", (g.GetComponent(typeof(Text)) as Text).text));
  }

  public virtual void editUnit(int id){
    Debug.Log(id);
  }

  public virtual void openMain(){ open("main_menu"); }

  public virtual void openTrial(){
    // The first visit shows the intro and marks it seen, so the next call opens the trial menu.
    if(!Settings.Bool("trial_seen")){
      open("about_trial");
      Settings.Bool("trial_seen", true);
    }
    else open("trial");
  }

  /// <summary>
  /// After the intro, the arena opens only once PvP data is loaded; otherwise the call does
  /// nothing.
  /// </summary>
  public virtual void openArena(){
    if(!Settings.Bool("arena_seen")){
      open("about_arena");
      Settings.Bool("arena_seen", true);
    }
    else if(Game.pvp != null)open("arena");
  }

  public virtual void debug(string s){
    Debug.Log(s);
  }

  public virtual void testScenario(){
    Game.openMode(new TScenarioMode());
    Game.mode.play();
  }

  public virtual void openTeam(){
    if(!Settings.Bool("team_seen")){
      open("about_team");
      Settings.Bool("team_seen", true);
    }
    else open("battleorder_list");
  }

}
