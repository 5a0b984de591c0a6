/*
 * Opens its scenario's scene, creating a default scenario and a 128 by 128 tile map when neither
 * was loaded. Once the scene starts, it adds an exit button that goes to the menu. The scenario is
 * saved by name alongside the base data.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TScenarioMode : TGameMode {

	public TScenario scenario;

	public TScenarioMode() {
		savable = false;
	}

	public override void play()
	{
		if (scenario == null) {
			if (map == null)
				map = new TTileMap(128, 128);
			scenario = new TScenario();
		}
		openScene(scenario.scene());
	}
	public override void onStart()
	{
		base.onStart();
		// Goes straight to the menu, without the confirmation dialog that TFight builds.
		TUIWindows.instance().window(new TUI_exitBtn("exit_button").setOnExit(() => { Game.toMenu(); return null; }));
	}
	public override void parseJSON(JSONObject j)
	{
		base.parseJSON(j);
		if (j.HasField("scenario"))
			scenario = TScenario.fromJSON(j["scenario"]);
	}
	public override JSONObject toJSON()
	{
		JSONObject s = base.toJSON();
		
		if (scenario != null)
			s.SetField("scenario", scenario.toJSON());
		return (s);
	}

}
