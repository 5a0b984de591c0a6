/*
 * Shows floating number previews of pending effects over battle cells. One text object is created
 * per effect, and the previous batch is destroyed on each show or hide.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class TUIEffectPreview{
	
	[NonSerialized]
	private static Vector3 offset=new Vector3(0.015f,0,0);
	
	private GameObject[] lastEffects;
	
	private GameObject showText(Vector3 p,string text,Color color){
		// Spawns the prefab slightly left of the cell by offset and writes the same text into the
		// main label and its four shadow labels. Only the main label gets the color.
		var o=GameObject.Instantiate(Battle.UI.windows.res.effect_preview,p-offset,Battle.UI.windows.res.effect_preview.transform.rotation) as GameObject;
		(o.transform.Find("text").GetComponent(typeof(TextMesh)) as TextMesh).text=text;
		(o.transform.Find("text").GetComponent(typeof(TextMesh)) as TextMesh).color=color;
		(o.transform.Find("shadow_1").GetComponent(typeof(TextMesh)) as TextMesh).text=text;
		(o.transform.Find("shadow_2").GetComponent(typeof(TextMesh)) as TextMesh).text=text;
		(o.transform.Find("shadow_3").GetComponent(typeof(TextMesh)) as TextMesh).text=text;
		(o.transform.Find("shadow_4").GetComponent(typeof(TextMesh)) as TextMesh).text=text;
		return o;
	}

	public virtual void show(TDisplayEffect[] effects){
		hide();	
		var o=new List<GameObject>();
		foreach (var e in effects){
			var hp=e.stat.value();
			var hpm=e.stat.max();
			string v=null;
			bool overkill=false;
			// Damage at least equal to the current value shows that value with "!", so hp 10 and
			// damage 15 give "10!". Healing is capped at the missing amount, so hp 8, max 10 and
			// heal 5 give "2". Approximate values get a "~" prefix.
			if(e.isDamage && e.value>=hp){
				v=hp.ToString()+"!";
				overkill=true;
			}
			else if(!e.isDamage && hp+e.value>hpm) v=(hpm-hp).ToString();
			else v=e.value.ToString();
			if(e.approx) v="~"+v;
			var col=Config.TextColors[(int)(e.isDamage ? Config.TextColor.damage : Config.TextColor.heal)];
			o.Add(showText(e.cell.position,v,col));
		}
		lastEffects=o.ToArray();
	}
	
	public virtual void hide(){
		if(lastEffects!=null){
			foreach (var e in lastEffects) GameObject.Destroy(e);
		}
		lastEffects=null;
	}
}
