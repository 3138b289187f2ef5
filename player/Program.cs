// The start: a console host that plays the engine's part. It registers the layers, scenes and prefabs,
// opens a scene, then reads typed commands (tap, press, move, release, key, wait, show, list, quit) and
// runs frames, while the game's scripts write what they log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the game from standard input. Main opens a scene, then passes each line to Run until
/// input ends or Engine.quit is set. Run finds the named object, turns the command into touches,
/// key presses or messages, and moves one or more frames on through Step. Touch ids come from a
/// counter. A finger put down by press stays down under its object's name until release, so move
/// and release need an earlier press of the same name.
/// </summary>
public static class Player {
	static readonly Dictionary<string, (int id, Vector2 at)> fingers = new Dictionary<string, (int, Vector2)>();
	static int nextFinger;

	public static void Main(string[] args) {
		Open(args.Length > 0 ? args[0] : "GameStart");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Bad numbers, a missing word or an unknown key name print the help text instead of
			// ending the program.
			try { Run(line); } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Run("help"); }
		}
	}

	/// <summary>Registers everything and opens a scene.</summary>
	public static void Open(string scene) {
		// Layer 0 is unnamed only before the first Register, so opening another scene does not
		// register everything twice.
		if (Engine.layers[0] == null) Register();
		Engine.LoadScene(scene);
		// One frame right away lets the new scene's scripts run Start.
		Step();
	}

	static void Register() {
		foreach (var (layer, name) in new[] { (0, "Default"), (8, "Bullet"), (9, "AI"), (10, "Detect"), (11, "MissionTarget") }) Engine.layers[layer] = name;
		Physics.IgnoreLayerCollision(8, 8);
		Physics.IgnoreLayerCollision(8, 10);
		Physics.IgnoreLayerCollision(10, 10);
		Menus.Register();
		Levels.Register();
	}

	/// <summary>Runs one typed command.</summary>
	public static void Run(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		GameObject target = null;
		if (words[0] is "tap" or "press" or "show") {
			if ((target = Find(words[1])) == null) { Console.WriteLine("no active object " + words[1]); return; }
			// show works on off-screen objects too; tap and press refuse them.
			if (words[0] != "show" && !OnScreen(target)) { Console.WriteLine(words[1] + " is not on screen"); return; }
		}
		switch (words[0]) {
			case "tap":
				// Buttons and the joystick get a real touch, down on one frame and up on the next.
				// Any other object is sent OnPress and OnClick directly.
				if (target.GetComponent<tk2dButton>() || target.GetComponent<MPJoystick>()) {
					int id = nextFinger++;
					Input.TouchDown(id, Point(target));
					Step();
					Input.TouchUp(id);
					Step();
				} else {
					target.SendMessage("OnPress", true);
					Step();
					target.SendMessage("OnPress", false);
					target.SendMessage("OnClick");
					Step();
				}
				break;
			case "press":
				var at = Point(target);
				// Pressing the same name again replaces its entry, and the earlier finger is never
				// lifted.
				fingers[words[1]] = (nextFinger, at);
				Input.TouchDown(nextFinger++, at);
				Step();
				break;
			case "move":
				if (!fingers.TryGetValue(words[1], out var finger)) { Console.WriteLine("no finger on " + words[1]); return; }
				finger.at += new Vector2(float.Parse(words[2]), float.Parse(words[3]));
				fingers[words[1]] = finger;
				Input.TouchMove(finger.id, finger.at);
				Step();
				break;
			case "release":
				// An unknown name lifts nothing, but a frame still runs.
				if (fingers.Remove(words[1], out var lifted)) Input.TouchUp(lifted.id);
				Step();
				break;
			case "key":
				Input.KeyPress(Enum.Parse<KeyCode>(words[1], true));
				Step();
				Step();
				break;
			case "wait":
				// Seconds become frames of 0.02 s: wait 1.5 runs 75 frames.
				for (int i = (int)Math.Round(float.Parse(words[1]) / 0.02f); i > 0 && !Engine.quit; i--) Step();
				break;
			case "show": Show(target); break;
			case "list":
				foreach (var go in UnityEngine.Object.FindObjectsOfType<Transform>()) Console.WriteLine(Path(go));
				break;
			case "quit": Engine.quit = true; break;
			default: Console.WriteLine("commands: tap, press, release NAME; move NAME DX DY; key KEY; wait SECONDS; show NAME; list; quit"); break;
		}
	}

	/// <summary>One frame; while a download runs, frames keep to real time.</summary>
	static void Step() {
		Engine.Frame();
		// Sleeping 20 ms, the length of one frame, lets a download make progress in real time.
		if (Engine.downloading) System.Threading.Thread.Sleep(20);
	}

	static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

	/// <summary>An object name or a path Parent/Child; the first active match that is on screen, else the first.</summary>
	public static GameObject Find(string name) {
		var parts = name.Split('/');
		var matches = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => {
			// Matches from the last part upward: A/B matches any B whose parent is named A,
			// whatever lies above A.
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent) if (t == null || t.name != parts[i]) return false;
			return true;
		}).Select(t => t.gameObject).ToList();
		// Prefers a match on screen, so a visible object wins over a hidden one of the same name.
		return matches.FirstOrDefault(OnScreen) ?? matches.FirstOrDefault();
	}

	static bool OnScreen(GameObject go) {
		var p = Point(go);
		var s = go.transform.localScale;
		for (var t = go.transform.parent; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
		// An object counts as off screen when its own x or y scale, multiplied through its
		// ancestors, comes to zero.
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && s.x != 0 && s.y != 0;
	}

	/// <summary>The screen point: through a button's camera, in a joystick's zone, or through the main camera.</summary>
	static Vector2 Point(GameObject go) {
		// A joystick's position is read as a fraction of the screen: x 0.5 is the middle column.
		if (go.GetComponent<MPJoystick>()) return new Vector2(go.transform.position.x * Screen.width, go.transform.position.y * Screen.height);
		var box = go.GetComponent<BoxCollider>();
		// Uses the collider's centre when there is a collider, else the object's position.
		var at = box ? go.transform.TransformPoint(box.center) : go.transform.position;
		var camera = go.GetComponent<tk2dButton>()?.viewCamera;
		// Without a button camera, takes the nearest camera on the object or one of its ancestors.
		for (var t = go.transform; camera == null && t != null; t = t.parent) camera = t.gameObject.camera;
		// Failing that, the first orthographic camera, then the main one. With no camera at all,
		// the screen centre.
		camera ??= UnityEngine.Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.orthographic) ?? Camera.main;
		return camera ? (Vector2)camera.WorldToScreenPoint(at) : new Vector2(Screen.width / 2, Screen.height / 2);
	}

	/// <summary>The active flag, position, scale and each component's public fields and properties.</summary>
	static void Show(GameObject go) {
		Console.WriteLine($"{Path(go.transform)} active={go.active} position={go.transform.position} scale={go.transform.localScale}");
		foreach (var c in go.GetComponents<Component>()) {
			if (c is Transform) continue;
			var values = new List<string>();
			// Climbs base classes but stops at Component, Behaviour or MonoBehaviour, so their own
			// members are left out.
			for (var type = c.GetType(); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (var m in type.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (m is FieldInfo f) values.Add(f.Name + "=" + Text(f.GetValue(c)));
					else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) values.Add(p.Name + "=" + Text(p.GetValue(c)));
			Console.WriteLine($"  {c.GetType().Name}: {string.Join(" ", values)}");
		}
	}

	/// <summary>
	/// Unity objects print their name, or null when they test false. Strings are matched before
	/// IEnumerable so they are not printed as lists of characters.
	/// </summary>
	static string Text(object value) => value switch {
		null => "null",
		UnityEngine.Object o => o ? o.name : "null",
		string s => "\"" + s + "\"",
		IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]",
		_ => value.ToString()
	};
}
