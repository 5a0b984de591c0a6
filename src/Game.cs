/*
 * Holds the active game mode along with the PvP and PvE records, and handles leaving to the menu
 * and resuming. toMenu ends any battle, deletes the saved game and loads the menu screen, and it
 * can leave a message behind. resume later shows that message only when no saved game exists;
 * otherwise it restores the saved mode and plays it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

static public class Game {
	//---modes
	[NonSerialized]
	public static TGameMode mode;

	[NonSerialized]
	public static TPvP pvp;
	[NonSerialized]
	public static TPvE pve = new TPvE();

	static public UIMenuButtons menu()
	{
        var canvas = GameObject.Find("Canvas");
        // Returns null instead of failing when the scene has no object named Canvas.
        if (canvas == null) return null;
		return (UIMenuButtons)canvas.GetComponent(typeof(UIMenuButtons));
	}

	//---secure exit
	[NonSerialized]
	static string exit_message=string.Empty;
	static public void toMenu()
	{
		if(Battle.active())
			Battle.finish();
		Settings.deleteSavedGame();
		LoadingScreen.load(new TFastLoadScreen(0));
	}

	static public void toMenu(string message)
	{
		exit_message = message;
		toMenu();
	}

	static public void save()
	{
		// Only a savable mode is written; its JSON is also logged.
		if(mode != null && mode.savable)
		{
			Debug.Log(mode.toJSON().ToString());
			Settings.saveGame(mode);
		}
	}

	static public void resume()
	{
		if(Settings.hasSavedGame())
		{
			mode = Settings.getSavedGame();
			if(mode!=null)
				mode.play();
		}else
			if(!string.IsNullOrEmpty(exit_message))
			{
				//screenMessage
				var m = new TUI_message("TUI_message");
				m.Set("message", exit_message);
				TUIWindows.instance().window(m);
				// The message is cleared once shown, so it appears only once.
				exit_message = string.Empty;
			}
	}
	
	static public void  inBattle()
	{
	}

	static public void onExit()
	{
	}

	static public void onStart()
	{

	}


	static public void openMode(TGameMode mode)
	{
		Game.mode = mode;
	}
}
