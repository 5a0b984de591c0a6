/*
 * Vertical bar of spell buttons for a hero. resize must run before updateButtons. It rebuilds
 * spellbar_button_count + 2 hidden buttons stacked downward, plus a wait timer placed over the
 * last button. updateButtons hides every button. Then, for a player-owned hero in a started
 * battle, it shows the first spells in order and puts the wait spell on the last button.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TSpellBar : MonoBehaviour {
	public float width;
	public float height;
	private TSpellButton[] buttons = new TSpellButton[0];
	[System.NonSerialized]
	public TPvP_timer wait_timer;
	
	public virtual TSpell[] getSpells(TNpc n){
		// Heroes not controlled by the player get no spells and therefore no buttons.
		if (n.info.owner.AI != AITypes.Player)
			return new TSpell[0];
		var spells = new System.Collections.Generic.List<TSpell>();
		foreach (string name in n.info.spellbook.spells())
			spells.Add(SpellBook.GetSpell(name));
		return spells.ToArray();
	}
	
	public virtual void Start(){}
	
	public virtual void updateButtons(TNpc n){
		var spells = getSpells(n);
		foreach (TSpellButton b in buttons)
			b.gameObject.SetActive(false);

		if (!Battle.started || n.info.owner.AI != AITypes.Player)
			return;
			
		// Spells fill slots 0 to count-1. Slot count itself is not filled here, so one hidden slot
		// sits before the wait button.
		for (var i = 0; i < spells.Length; i++){
			// Spells past the configured count are dropped; the wait button still follows.
			if (i >= Config.spellbar_button_count) break;
			buttons[i].setSpell(n, spells[i].id());
			buttons[i].gameObject.SetActive(true);
		}
		if (n.info.owner.AI == AITypes.Player){
			var wbutton = buttons[buttons.Length - 1];
			wbutton.gameObject.SetActive(true);
			wbutton.setSpell(n, n.info.spellbook.Get("wait"));
		}
	}
	
	public virtual void resize(float w, float h){
		width = w;
		height = h;
		(transform as RectTransform).sizeDelta = new Vector2(width, height);
		(transform as RectTransform).anchoredPosition = new Vector2(-w / 2, 0);
		
		// With a count of 6 and h = 800, there are 8 slots, uh = 100 and uw = 85. uw is capped at
		// 90% of the bar width.
		var nButtons = Config.spellbar_button_count + 2;
		var uh = h / nButtons;
		var uw = uh * 0.85f;
		if (uw > w * 0.9f) uw = w * 0.9f;
		
		foreach (TSpellButton b in buttons)
			Object.Destroy(b.gameObject);
		
		buttons = new TSpellButton[nButtons];
		for (var i = 0; i < buttons.Length; i++){
			var obj = Object.Instantiate(Battle.UI.windows.res.spell_button, Vector3.zero, transform.rotation) as GameObject;
			obj.name = i.ToString();
			obj.transform.SetParent(transform);
			obj.transform.localScale = new Vector3(1, 1, 1);
			// Since uh * nButtons equals h, this reduces to -uh*i - uh/2. With h = 800 and 8
			// slots, button 0 sits at -50 and button 7 at -750.
			obj.transform.localPosition = new Vector3(0, uh * (nButtons / 2f) - uh * i - uh / 2 - h / 2, transform.localPosition.z);
			(obj.GetComponent(typeof(TSpellButton)) as TSpellButton).resize(uw, uw);
			buttons[i] = obj.GetComponent(typeof(TSpellButton)) as TSpellButton;
			obj.SetActive(false);
		}
		
		//Создаем таймер ожидания
		if (wait_timer != null){
			// Destroying the previous timer keeps repeated resizes from stacking timers.
			Object.Destroy(wait_timer.gameObject);
			wait_timer = null;
		}
		wait_timer = (Object.Instantiate(Battle.UI.windows.res.pvp_timer, Vector3.zero, transform.rotation) as GameObject).GetComponent(typeof(TPvP_timer))  as TPvP_timer;
		wait_timer.transform.SetParent(transform);
		wait_timer.transform.localScale = new Vector3(1, 1, 1);
		var last_b = buttons[buttons.Length - 1].gameObject;
		// The timer is placed at the world position of the last (wait) button and given the same
		// size.
		wait_timer.transform.position = last_b.transform.position;
		(wait_timer.transform as RectTransform).sizeDelta = new Vector2(uw, uw);
	}
	
	public virtual void Main(){}
}
