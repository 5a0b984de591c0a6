/*
 * Shows a loading overlay while a scene loads asynchronously, and hides it once the loaded scene
 * reports that it is ready. LoadingScreen.load stores the requested screen, shows the canvas and
 * starts the scene load from a coroutine on that canvas. When the canvas in the new scene starts,
 * it reads the stored screen to fill in its tip and progress text. setReady clears the stored
 * screen and hides the canvas, so current() returns null until the next load, and a screen with
 * readyOnLoad set is dismissed as soon as the canvas starts.
 */
using UnityEngine;

using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TFastLoadScreen : TLoadScreen {
	public TFastLoadScreen(int scene) : base(scene)
	{
		readyOnLoad = true;
	}
}

public static class LoadingScreen {
	static bool ready = false;
	static TLoadScreen fscreen;
	public static TLoadScreen current()
	{
		return (fscreen);
	}
	
	public static void setReady()
	{
		ready = true;
		fscreen = null; // Reset
		canvas().hide();
	}
	public static TLoadCanvas canvas()
	{
		return ((TLoadCanvas) GameObject.Find("load_canvas").GetComponent(typeof(TLoadCanvas)));
	}
	/// <summary>
	/// Waits one frame after show() has run before it asks for the scene load.
	/// </summary>
	static IEnumerator fload(int id)
	{
		yield return (null);
		Application.LoadLevelAsync(id);
	}
	public static void load(TLoadScreen s)
	{
		fscreen = s;
		ready = false;
		TLoadCanvas can = canvas();
		can.show();
		can.StartCoroutine(fload(s.scene));
	}
}
[System.Serializable]
public class TLoadCanvas : MonoBehaviour {
	
	Image screen;
	public virtual void Start()
	{
		// The tip and progress text are filled in by setup before the overlay is shown or hidden.
		screen = (Image) transform.Find("background").GetComponent(typeof(Image));
		TUIWindows.instance().localize(screen.gameObject);
		setup();
		// With no pending screen the overlay is hidden, and a readyOnLoad screen is cleared at
		// once through setReady. Any other screen stays up until setReady is called; for fights,
		// TFightInt.doReady makes that call.
		if (LoadingScreen.current() != null) {
			if (LoadingScreen.current().readyOnLoad ) {
				LoadingScreen.setReady();
			} else show();
		}
		else hide();
	}
	public virtual void setup()
	{
		if (LoadingScreen.current() != null) {
			setTip(LoadingScreen.current().tip);
			setProgress(LoadingScreen.current().progress);
		}
	}
	public virtual void show()
	{
		setup();
		screen.gameObject.SetActive(true);
		// show() needs current() to be non-null, which holds when it is called from load() because
		// fscreen is set first.
		if (LoadingScreen.current().sprite != null)
			screen.sprite = LoadingScreen.current().sprite;
	}
	public virtual void setTip(string s)
	{
		if (string.IsNullOrEmpty(s))
			((Text)screen.transform.Find("tip").GetComponent(typeof(Text))).text = string.Empty;
		else ((Text)screen.transform.Find("tip").GetComponent(typeof(Text))).text = s;
	}
	public virtual void setProgress(string s)
	{
		if (string.IsNullOrEmpty(s))
			screen.transform.Find("progress").gameObject.SetActive(false);
		else {
			screen.transform.Find("progress").gameObject.SetActive(true);
			((Text)screen.transform.Find("progress").GetComponent(typeof(Text))).text = s;
		}
	}
	public virtual void hide()
	{
		screen.gameObject.SetActive(false);
	}
}
