// The scenario tile map opened from the menu, followed by taps, left by the exit button.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScenarioTests
{
	static TTileMapRender open()
	{
		Play.start();
		Play.run("click Canvas/main_menu/scenario", "frames 30");
		return Game.mode.map.render;
	}

	static Color[] shown(TTileMapRender r)
	{
		return ((Texture2D)r.screen.material.mainTexture).GetPixels();
	}

	static bool same(Color a, Color b)
	{
		return Math.Abs(a.r - b.r) + Math.Abs(a.g - b.g) + Math.Abs(a.b - b.b) + Math.Abs(a.a - b.a) < 1e-4f;
	}

	/// <summary>tex_test2 laid over tex_grass_1 by its alpha.</summary>
	static Color blend()
	{
		Color g = ((Texture2D)Resources.Load("tex_grass_1")).GetPixels()[0];
		Color t = ((Texture2D)Resources.Load("tex_test2")).GetPixels()[0];
		return Color.Lerp(g, t, t.a);
	}

	[Fact]
	public void openingTheScenarioShowsTheRenderSizeAndTheBlendedTiles()
	{
		TTileMapRender r = open();
		string screen = Play.show();
		Assert.Contains("windows/message(Clone)/text  \"512 | 320\"", screen);
		Assert.Contains("tilemap/render/screen  texture 512x320", screen);
		Assert.Equal((10, 10), (r.camera_target.x, r.camera_target.y));
		// Around tile (10,10) the whole view lies on the map: every pixel is the blend, none the clear colour.
		Assert.True(shown(r).All(c => same(c, blend())));
		Play.noErrors();
	}

	[Fact]
	public void aTapCentresTheCameraOnTheTileAndATapOffTheFieldDoesNothing()
	{
		TTileMapRender r = open();
		Play.run("click windows/message(Clone)/y", "tap -20 20");
		Assert.Equal((1, 1), (r.camera_target.x, r.camera_target.y));
		Assert.Contains("tilemap/render  main camera  at (-20.16, 1, 20.16)", Play.show());
		// Drawn around the map's corner now: the top-left of the view is off the map and clear, the rest tiles.
		Color[] px = shown(r);
		int w = r.render_texture_w;
		Assert.True(same(px[px.Length - w], r.clean_color), "top-left pixel " + px[px.Length - w]);
		Assert.True(same(px[w - 1], blend()), "bottom-right pixel " + px[w - 1]);

		Play.run("tap 30 0");
		Assert.Equal((1, 1), (r.camera_target.x, r.camera_target.y));
		Assert.Contains("tilemap/render  main camera  at (-20.16, 1, 20.16)", Play.show());
		Play.noErrors();
	}

	[Fact]
	public void theExitButtonReturnsToTheMenu()
	{
		open();
		Play.run("click windows/exit_button(Clone)/icon");
		Assert.Contains("Canvas/main_menu/scenario", Play.until("Trial"));
		Assert.Null(GameObject.Find("tilemap"));
		Play.noErrors();
	}
}
