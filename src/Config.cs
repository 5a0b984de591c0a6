/*
 * A static store of tuning values for the game: battle and map camera framing, colors and sizes
 * for cells, hp bars, outlines and tooltips, input timing, the server address and sprite depth. A
 * few helpers build values from these settings: rgb turns 0–255 channels into Unity colors,
 * cellEffect gives each field highlight its color and width, and locale picks and caches the
 * language object.
 */
using UnityEngine;
using System;

static public class Config {
	[NonSerialized]
	public static int version = 6;
	[NonSerialized]
	private static TLocale flocale;
	[NonSerialized]
	public static int network_turn_timer = 40;
	
	//GRAPHICS====================================================
	[NonSerialized]
	public static int fps_limit = 30;

	[NonSerialized]
	public static float
		battle_screen_target_aspect = 16f/9f,
		battle_screen_target_camera_height = 1.45f;

	[NonSerialized]
	public static float 
		map_screen_target_aspect = 16f/9f,
		map_screen_target_camera_height = 1.2f; 

	[NonSerialized]
	public static Color
		Map_cell_border_color = rgb(0,0,0,127);
	[NonSerialized]
	public static float
		Map_cell_border_width = 0.02f,
		Map_width = 5.05f,
		Map_height = 2.75f;

	[NonSerialized]
	public static int Battlefield_size_x = 11,
					  Battlefield_size_y = 7;

	public static Color rgb(int r, int g, int b)
	{
		// Each channel is divided by 255, so 127 becomes about 0.5.
		return new Color(r/255f, g/255f, b/255f);
	}
	
	public static Color rgb(int r, int g, int b, int a)
	{
		return new Color(r/255f, g/255f, b/255f, a/255f);
	}

	[NonSerialized]
	public static Color[] TextColors = new Color[]
		{	//damage	//heal
			rgb(220,20,60), rgb(0,128,0)
		};
	[Serializable]
	public enum TextColor : int
	{
		damage, heal
	}
	
	[NonSerialized]
	public static float
		Npc_hp_bar_width = 0.16f*200f,
						    Npc_hp_bar_height = 8f;
	[NonSerialized]
	public static Color Npc_hp_bar_friend_back = rgb(0,0,0),
						Npc_hp_bar_friend_progress = rgb(0,128,0),
						Npc_hp_bar_enemy_back = rgb(0,0,0),
						Npc_hp_bar_enemy_progress = rgb(220,20,60);
	[NonSerialized]
	public static float Npc_turn_outline_width = 0.01f;
	[NonSerialized]
	public static Color Npc_turn_outline_color_enemy = rgb(220,20,60),
						Npc_turn_outline_color_friend = rgb(0,222,209);
	[NonSerialized]
	public static Color Npc_blink_damage = rgb(255,128,128),
						Npc_blink_heal = rgb(128,255,128);
	[NonSerialized]
	public static int Npc_aura_display_limit = 4;
	[NonSerialized]
	public static Color Npc_aura_display_buff = Color.green,
						Npc_aura_display_debuff = Color.red;

	[NonSerialized]
	public static int windows_indent = 12,
					  spellbar_button_count = 3;
	[NonSerialized]
	public static float long_tap_time = 0.35f;
	[NonSerialized]
	public static Color npc_tooltip_stat_up = rgb(0,128,0),
						npc_tooltip_stat_down = rgb(220,20,60),
						win_color = rgb(109,211,118),
						lose_color = rgb(226, 86, 86);
	//---turn queue colors
	[NonSerialized]
	public static Color npc_canvas_turn_num_soon = Color.green, 
						npc_canvas_turn_num_late = rgb(255,59,47);

	//networking
	[NonSerialized]
	public static float net_resend_delay = 1f;
	/// <summary>
	/// Base address of the game server (ends with "/"); TNet.url appends "link.php". From GAME_SERVER_URL.
	/// </summary>
	[NonSerialized]
	public static string server_url = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080/";
	
	//depthsorting
	[NonSerialized]
	public static int 
		sprite_sortOrder_down = -32000,
		sprite_sortOrder_up = 32000;
	
	public static int GetSpriteSortOrder(Transform t)
	{
		// Sort order follows depth: farther sprites get lower values. For example, z = 1.234 gives
		// -123.4, which the int cast truncates to -123.
		return (int)(t.position.z*-100);
	}
	
	public static TCellEffect cellEffect(CellEffects name)
	{
		// Each highlight gets its own color and a 0.02 width; castable and castableFriend share
		// one color. An effect with no case returns null.
		switch (name) 
		{
		case CellEffects.autoattack:
			return new TCellEffect(CellEffects.autoattack, Config.rgb(242,18,0), 0.02f);
		case CellEffects.movable:
			return new TCellEffect(CellEffects.movable, Config.rgb(0,16,145), 0.02f);
		case CellEffects.castable:
			return new TCellEffect(CellEffects.castable, Config.rgb(46,183,237), 0.02f);
		case CellEffects.castableFriend:
			return new TCellEffect(CellEffects.castableFriend, Config.rgb(46,183,237), 0.02f);
		case CellEffects.castableEnemy:
			return new TCellEffect(CellEffects.castableEnemy, Config.rgb(253,142,47), 0.02f);
		case CellEffects.nextTurn:
			return new TCellEffect(name, Config.rgb(255,255,255), 0.02f);
		default:
			return null;
		}
	}
	
	//---------------locale stuff
	public static TLocale locale()
	{
		// The locale is chosen once, on the first call, and reused after that. A Russian system
		// language gets RussianLang and every other language gets EngLang.
		if(flocale == null)
			switch(Application.systemLanguage)
				{
					case SystemLanguage.Russian:
						flocale = new RussianLang();
						break;
					default:
						flocale = new EngLang();
						break;
				}
		return flocale;
	}

	[NonSerialized]
	public static string player_scene_name = "mainHero";
}
