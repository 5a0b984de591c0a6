/*
 * Drives one spell button in the battle UI. setSpell loads the spell for a caster and sets the
 * icon, interactability and cooldown text. Pointer events track a press, and once Update has
 * counted Config.long_tap_time seconds of holding, a tooltip is shown; releasing or leaving the
 * button hides it. click either opens the spellbook window or toggles map target selection for the
 * spell.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Boo.Lang;


[Serializable]
public class TSpellButton:MonoBehaviour{
	[NonSerialized]
	public TSpell spell;
	public bool usable;
	public Image image;
	public Image active;
	public Button button;
	public Text cd;
	public bool openSpellbook;

	private TNpc caster;
	
	public TSpellButton()
	{
		usable=true;
	}
	
	public void Start()
	{
		
	}
	
	public void resize(float w,float h)
	{
		(transform as RectTransform).sizeDelta=new Vector2(w,h);
		(image.transform as RectTransform).sizeDelta=new Vector2(w,h);
		(cd.transform as RectTransform).sizeDelta=new Vector2(w,h);
		(active.transform as RectTransform).sizeDelta=new Vector2(w,h);
	}
	
	public void setSpell(TNpc caster,string id){
		this.caster=caster;
		spell=SpellBook.GetSpell(id,caster,caster);
		setBtnActive(false);
		if(spell!=null)
		{
			spell.icon().setupImage(image);
			if(spell.cooldown()>0 || !spell.sys_available())
			{
				button.interactable=false;
				cd.gameObject.SetActive(true);
				// The cooldown count is shown only on a normal button whose spell is on cooldown.
				// Spellbook buttons and unavailable spells get an empty overlay.
				cd.text=(!openSpellbook && spell.cooldown()>0) ? spell.cooldown().ToString() : string.Empty;
			}
			else
			{
				button.interactable=true;
				cd.gameObject.SetActive(false);
			}
		}
	}
	
	
	private bool holded;
	private float htime;
	private bool isOnHold;
	
	public void hold(){
		Battle.UI.showTooltip(this);
		Battle.UI.turn_text.setText(string.Empty);
	}
	
	public void release(){
		Battle.UI.hideTooltip("spell_tooltip");
		Battle.UI.turn_text.setText(string.Empty);
	}
	
	public void OnMouseDown()
	{
		htime=0;
		holded=true;
	}
	
	private bool isActive;
	
	public void setBtnActive(bool b)
	{
		isActive=b;
		active.gameObject.SetActive(b);
	}
	
	public void OnDisable(){
		if(isOnHold) release();
	}
	
	public void OnDestroy(){
		if(isOnHold) release();
	}
	
	public void OnMouseExit(){
		OnMouseUp();
		isOnHold=false;
	}
	
	public void OnMouseUp(){
		if(isOnHold) release();
		holded=false;
		Battle.UI.turn_text.setText(string.Empty);
	}
	
	public void Update()
	{
		// Adds frame time while pressed until the threshold is passed once. isOnHold then stops
		// further counting until the pointer is released or leaves.
		if(holded && !isOnHold){
			if(Game.pve.score<3) Battle.UI.turn_text.setText(Lang.menu("show_tip").Get().value());
			htime+=Time.deltaTime;
			if(htime>Config.long_tap_time){
				isOnHold=true;
				hold();
			}
		}
	}
	
	public void click(){
		// The order matters. Blocked clicks go to the window handler. A click that ends a long
		// press only clears isOnHold, so it does not also select. A spell on cooldown ignores the
		// click.
		if(!usable || !TUIWindows.instance().canReciveClick(this.gameObject)) Battle.UI.windows.clickOnUI();
		else if(spell==null || Battle.sleep() || isOnHold) isOnHold=false;
		else if(spell.cooldown()>0) return;
		else if(openSpellbook){
			var w=new TUI_Spellbook("spellbook");
			w.Set("spells",caster.info.owner.hero.spells);
			w.Set("caster",caster);
			Battle.UI.windows.window(w);
		}
		else{
			// The first click starts map selection and highlights the button; a second click on
			// the active button clears the selection instead.
			if(!isActive){
				BattleMap.selectFor(spell,this);
				setBtnActive(true);
			}
			else BattleMap.clearSelect();
		}
	}
	
	public void Main(){
		
	}
}
