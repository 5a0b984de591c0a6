using UnityEngine;

[System.Serializable]
public class TLoadScreen {
	// When was load occured, whats going to be next:
	public bool readyOnLoad = false;
	// LoadingCanvas
	public bool closeOnReady = true;
	// What to load
	public int scene = -1;
	// Bg image
	public Sprite sprite;
	// Tip or other message
	public string tip = string.Empty;
	public string progress = string.Empty;
	public TLoadScreen(int scene)
	{
		setScene(scene);
	}
	public TLoadScreen()
	{
		
	}
	public virtual void setScene(int i) { scene = i; }
}
