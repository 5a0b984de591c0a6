/*
 * A fight that remembers its trial level and shows it as progress text on the loading screen.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TTrialFight : TFight {

	public string level = string.Empty;
	public override TLoadScreen getLoadScreen()
	{
		TLoadScreen scr = base.getLoadScreen();
		scr.progress = Lang.menu("trial_current_lvl").Get().format("i", level).value();
		return (scr);
	}
}
