// The host: does the engine's part for the game (builds the scenes, runs the frames, delivers the player's
// clicks and keys) and prints what the screen shows as text. Commands are read from stdin, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	// ---- the scenes: the root prefabs (src/Resources names) and plain objects holding start components ----
	// 0 menu (Game.toMenu), 1 battle (TBattleMap.scene), 2 scenario tile map (TScenario.scene()).
	// "Canvas" / "Main_Canvas" / "windows" carry the windows holder (TUIWindows, TUIRes); "net" holds TNet,
	// "game" TGameStart, "fightInt" TFightInt, "scenario_mode" TGameModeInt; "tilemap" holds the field and the
	// render, whose camera is the scene's main camera.
	static readonly Dictionary<int, string[]> scenePrefabs = new Dictionary<int, string[]> {
		[0] = new[] { "Main Camera", "Canvas", "load_canvas", "net", "game" },
		[1] = new[] { "Main Camera", "gameField", "Main_Canvas", "load_canvas", "fightInt", "net" },
		[2] = new[] { "tilemap", "windows", "load_canvas", "scenario_mode" },
	};
	// Pointer handlers the engine's inspector wires through an EventTrigger (PointerDown / PointerUp).
	static readonly Dictionary<Type, (string down, string up)> pointerTriggers = new Dictionary<Type, (string, string)> {
		[typeof(TSpellTooltipShow)] = ("onDown", "onUp"),
	};

	const string help =
		"Host [--help]: reads commands from stdin: frames N | show | click PATH | press PATH | release PATH | tap X Z | key NAME | type PATH TEXT | quit\n" +
		"  settings (environment): UNITY_PREFS (PlayerPrefs file, default ./player.prefs), UNITY_DEVICE_ID (device id, one per player),\n" +
		"  GAME_SERVER_URL (server base, default http://127.0.0.1:8080/), LANG (ru... gives Russian)";

	public static int Main(string[] args)
	{
		if (args.Length > 0) {
			Console.WriteLine(help);
			return 0;
		}
		boot();
		bool echo = Console.IsInputRedirected;
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line == "" || line.StartsWith("#"))
				continue;
			if (echo)
				Console.WriteLine("> " + line);
			if (line == "quit")
				break;
			step(line);
		}
		return 0;
	}

	/// <summary>Registers the scene builder and loads scene 0, as the engine does at launch.</summary>
	public static void boot()
	{
		Engine.sceneBuilder = build;
		Engine.loadScene(0);
		Engine.frame();
	}

	/// <summary>Runs one typed command and then one frame (none when the command was not understood).</summary>
	public static void step(string line)
	{
		try {
			if (!command(line))
				return;
		} catch (Exception e) {
			Engine.logException(e);
		}
		if (!Engine.quit)
			Engine.frame();
	}

	static void build(int scene)
	{
		foreach (string prefab in scenePrefabs[scene]) {
			try {
				Engine.spawn(prefab);
			} catch (Exception e) {
				Engine.logException(e);
			}
		}
	}

	/// <summary>Runs one command; false when it was not understood (then no frame runs).</summary>
	static bool command(string line)
	{
		string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string arg = line.Length > w[0].Length ? line.Substring(w[0].Length).Trim() : "";
		GameObject g;
		switch (w[0]) {
		case "frames":
			int n = int.Parse(arg);
			Engine.frames(n - 1);
			return n > 0;
		case "show":
			show();
			return true;
		case "click":
			if ((g = find(arg)) == null) return false;
			down(g);
			up(g);
			return true;
		case "press":
			if ((g = find(arg)) == null) return false;
			if (inScene(g)) Input.mouseDown(screenPoint(g));
			else down(g);
			return true;
		case "release":
			if ((g = find(arg)) == null) return false;
			if (inScene(g)) Input.mouseUp();
			else up(g);
			return true;
		case "tap":
			Input.mouseDown(Camera.main.WorldToScreenPoint(new Vector3(number(w[1]), 0, number(w[2]))));
			Engine.frame();
			Input.mouseUp();
			return true;
		case "key":
			Input.keyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			return true;
		case "type":
			if (w.Length < 2 || (g = find(w[1])) == null) return false;
			typeText(g, w.Length > 2 ? w[2] : "");
			return true;
		}
		Console.WriteLine("? unknown command: " + line + "\n" + help);
		return false;
	}

	/// <summary>A scene object (a unit) is pressed where it shows: the engine hands the press to the collider
	/// under that point (the field), as for a tap.</summary>
	static bool inScene(GameObject g)
	{
		Transform t = g.transform;
		while (t.parent != null)
			t = t.parent;
		return !(t is RectTransform && t.GetComponent(typeof(Canvas)) != null);
	}

	static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// ---- finding objects: names joined by '/', from a root; "name#2" is the second active sibling of that name ----

	static List<GameObject> children(Transform t)
	{
		var l = new List<GameObject>();
		for (int i = 0; i < t.childCount; i++)
			l.Add(t.GetChild(i).gameObject);
		return l;
	}

	static string label(GameObject g, List<GameObject> siblings)
	{
		int k = siblings.Where(s => s.activeSelf && s.name == g.name).ToList().IndexOf(g);
		return k > 0 ? g.name + "#" + (k + 1) : g.name;
	}

	static GameObject find(string path)
	{
		List<GameObject> level = Engine.roots().ToList();
		GameObject g = null;
		foreach (string part in path.Trim('/').Split('/')) {
			g = level.FirstOrDefault(c => c.activeSelf && label(c, level) == part);
			if (g == null) {
				Console.WriteLine("? no active object " + path);
				return null;
			}
			level = children(g.transform);
		}
		return g;
	}

	// ---- the pointer ----

	/// <summary>The screen point (pixels, origin bottom-left) of the object's centre: through its screen
	/// canvas for UI, through Camera.main for scene objects.</summary>
	static Vector3 screenPoint(GameObject g)
	{
		var chain = new List<Transform>();
		for (Transform t = g.transform; t != null; t = t.parent)
			chain.Insert(0, t);
		RectTransform root = chain[0] as RectTransform;
		if (root != null && root.GetComponent(typeof(Canvas)) != null && root.sizeDelta.x > 0) {
			float k = Screen.width / root.sizeDelta.x;
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f), scale = new Vector2(k, k);
			foreach (Transform t in chain.Skip(1)) {
				Vector2 p = t is RectTransform rt ? rt.anchoredPosition : new Vector2(t.localPosition.x, t.localPosition.y);
				centre = new Vector2(centre.x + p.x * scale.x, centre.y + p.y * scale.y);
				scale = new Vector2(scale.x * t.localScale.x, scale.y * t.localScale.y);
			}
			return new Vector3(centre.x, centre.y, 0);
		}
		return Camera.main != null ? Camera.main.WorldToScreenPoint(g.transform.position) : Vector3.zero;
	}

	static void send(GameObject g, string message, Func<MonoBehaviour, string> trigger)
	{
		foreach (MonoBehaviour b in g.GetComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray()) {
			if (!b.isActiveAndEnabled)
				continue;
			foreach (string name in new[] { message, trigger(b) }) {
				MethodInfo m = name == null ? null : b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				try {
					m?.Invoke(b, null);
				} catch (Exception e) {
					Engine.logException(e);
				}
			}
		}
	}

	static (string down, string up) triggerOf(MonoBehaviour b)
	{
		foreach (var t in pointerTriggers)
			if (t.Key.IsInstanceOfType(b))
				return t.Value;
		return (null, null);
	}

	static void down(GameObject g)
	{
		Input.mousePosition = screenPoint(g);
		send(g, "OnMouseDown", b => triggerOf(b).down);
	}

	/// <summary>Mouse up on the object, then the onClick of its Button, or as in the engine of the nearest
	/// parent's (an icon inside a button), when the button is interactable.</summary>
	static void up(GameObject g)
	{
		Input.mousePosition = screenPoint(g);
		send(g, "OnMouseUp", b => triggerOf(b).up);
		Button button = null;
		for (Transform t = g.transform; t != null && button == null; t = t.parent)
			button = t.GetComponent(typeof(Button)) as Button;
		if (button != null && button.isActiveAndEnabled && button.interactable) {
			try {
				button.onClick.Invoke();
			} catch (Exception e) {
				Engine.logException(e);
			}
		}
	}

	/// <summary>Fills an input field (which shows the text in its textComponent).</summary>
	static void typeText(GameObject g, string text)
	{
		InputField field = g.GetComponent(typeof(InputField)) as InputField;
		if (field == null) {
			Console.WriteLine("? no input field at " + g.name);
			return;
		}
		field.text = text;
	}

	// ---- show ----

	static void show()
	{
		var sb = new StringBuilder();
		List<GameObject> roots = Engine.roots().ToList();
		foreach (GameObject r in roots) {
			bool ui = r.transform is RectTransform && r.GetComponent(typeof(Canvas)) != null;
			show(r, label(r, roots), ui, sb);
		}
		Console.Write(sb.ToString());
	}

	static void show(GameObject g, string path, bool ui, StringBuilder sb)
	{
		if (!g.activeSelf)
			return;
		var what = new List<string>();
		Text text = g.GetComponent(typeof(Text)) as Text;
		if (text != null && text.enabled && text.text != "")
			what.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
		InputField field = g.GetComponent(typeof(InputField)) as InputField;
		if (field != null && field.enabled)
			what.Add("input \"" + field.text + "\"");
		Image image = g.GetComponent(typeof(Image)) as Image;
		if (image != null && image.enabled && image.sprite != null)
			what.Add("image " + sprite(image.sprite) + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
		SpriteRenderer sr = g.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		if (sr != null && sr.sprite != null)
			what.Add("sprite " + sprite(sr.sprite));
		MeshRenderer mr = g.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		if (mr != null && mr.material.mainTexture != null)
			what.Add("texture " + mr.material.mainTexture.width + "x" + mr.material.mainTexture.height);
		Camera camera = g.GetComponent(typeof(Camera)) as Camera;
		if (camera != null && camera.enabled)
			what.Add(camera == Camera.main ? "main camera" : "camera");
		TextMesh mesh = g.GetComponent(typeof(TextMesh)) as TextMesh;
		if (mesh != null && !string.IsNullOrEmpty(mesh.text))
			what.Add("\"" + mesh.text.Replace("\n", "\\n") + "\"");
		Button button = g.GetComponent(typeof(Button)) as Button;
		if (button != null && (!button.enabled || !button.interactable))
			what.Add("[disabled]");
		if (what.Count > 0) {
			sb.Append(path).Append("  ").Append(string.Join("  ", what));
			if (!ui) {
				Vector3 p = g.transform.position;
				sb.Append(string.Format(CultureInfo.InvariantCulture, "  at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
			}
			sb.Append('\n');
		}
		List<GameObject> kids = children(g.transform);
		foreach (GameObject c in kids)
			show(c, path + "/" + label(c, kids), ui, sb);
	}

	static string sprite(Sprite s)
	{
		string n = s.texture != null ? s.texture.name : null;
		return string.IsNullOrEmpty(n) ? (int)s.rect.width + "x" + (int)s.rect.height : n;
	}
}
