// The host's part: starts the engine stand-in on scene 0 and plays frames from a player's typed
// commands, one a line, until quit, the end of input or Application.Quit.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game {
	static void Main() {
		Start(null);
		Say("progress is kept in " + Application.persistentDataPath);
		string line;
		// The loop ends when quit or an Application.Quit, acted on at a frame's end, has ended the
		// engine, or when input runs out; only then is Shutdown still owed.
		while (!Engine.Ended && (line = Console.ReadLine()) != null)
			Run(line);
		if (!Engine.Ended)
			Engine.Shutdown();
	}

	/// <summary>A new engine with the scenes registered and one loaded; dataPath null keeps the default.</summary>
	public static void Start(string dataPath, string scene = "MireRelSplash") {
		// Reset comes first so a second Start in one process drops the scenes registered before;
		// Register appends, so MainMenu would otherwise leave build index 1.
		Engine.Reset();
		if (dataPath != null)
			Application.persistentDataPath = dataPath;
		Scenes.Register();
		Engine.Load(Engine.IndexOf(scene));
	}

	static void Say(string text) => Engine.Out.WriteLine(text);

	public static void Run(string line) {
		// A split count of 2 keeps everything after the first space as one argument: "show Main
		// Camera" gives the command show and the name Main Camera.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		GameObject target = null;
		KeyCode key = default;
		switch (words[0]) {
		case "":
			break;
		case "frames":
			if (!int.TryParse(arg == "" ? "1" : arg, out int frames)) {
				Say("frames takes a number");
				break;
			}
			for (; frames > 0 && !Engine.Ended; frames--)
				Engine.Frame();
			break;
		case "key":
		case "hold":
		case "release":
			if (!Enum.TryParse(arg, true, out key) || !Enum.IsDefined(key)) {
				Say($"no key {arg}; the keys are {string.Join(", ", Enum.GetNames<KeyCode>())}");
			} else if (words[0] == "release") {
				Engine.Release(key);
			} else {
				Engine.Hold(key);
				// key holds for exactly one frame, in which GetKeyDown and GetKey are both true;
				// hold leaves the key down until release.
				if (words[0] == "key") {
					Engine.Frame();
					Engine.Release(key);
				}
			}
			break;
		case "point":
			// An empty argument clears the pointer; a name Find misses leaves the pointer where it
			// was.
			if (arg == "" || (target = Find(arg)) != null)
				Engine.Pointer = target;
			break;
		case "click":
			// The pointer stays on the object afterwards, so later frames keep sending it
			// OnMouseOver; OnMouseDown needs an enabled BoxCollider.
			if ((target = Find(arg)) != null) {
				Engine.Pointer = target;
				Engine.Hold(KeyCode.Mouse0);
				Engine.Frame();
				Engine.Release(KeyCode.Mouse0);
			}
			break;
		case "press":
			// The first object of that name with a Button is taken; a press runs its handlers at
			// once, and the frame after lets a load or quit they asked for happen.
			Button button = Engine.Objects.Where(go => go.name == arg).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
			if (button == null)
				Say("no button " + arg);
			else if (!Engine.Press(button))
				Say(arg + " can't be pressed now");
			else
				Engine.Frame();
			break;
		case "show":
			Show(arg);
			break;
		case "quit":
			Engine.Shutdown();
			break;
		default:
			Say($"no command {words[0]}; the commands are frames [N], key K, hold K, release K, point [OBJECT], click OBJECT, press BUTTON, show [OBJECT], quit");
			break;
		}
	}

	/// <summary>An object by name, or by a path of names such as RedWire/SubCylinder.</summary>
	static GameObject Find(string path) {
		string[] names = path.Split('/');
		// The first name goes to GameObject.Find and each later one is sought among the children
		// of the one before; a missing step makes the rest null through ?.
		GameObject go = GameObject.Find(names[0]);
		foreach (string name in names.Skip(1))
			go = go?.transform.FindChild(name)?.gameObject;
		if (go == null)
			Say("no object " + path);
		return go;
	}

	/// <summary>The scene's objects as a tree, or the components of the objects of one name with their public state.</summary>
	static void Show(string name) {
		if (name == "") {
			Say($"scene {Application.loadedLevelName}, time {Time.time:0.##}, timeScale {Time.timeScale}, AudioListener pause {AudioListener.pause} volume {AudioListener.volume}, fullScreen {Screen.fullScreen}");
			foreach (GameObject go in Engine.Objects.Where(go => go.transform.parent == null))
				Tree(go.transform, "");
			return;
		}
		GameObject[] found = Engine.Objects.Where(go => go.name == name).ToArray();
		// With no object of exactly that name, the argument is tried as a path, so
		// RedWire/SubCylinder works; Find reports a miss itself.
		if (found.Length == 0 && Find(name) is GameObject one)
			found = new[] { one };
		foreach (GameObject go in found) {
			Say(go.name + ":");
			foreach (Component component in go.GetComponents<Component>()) {
				if (component is Transform t) {
					Say($"  Transform position {t.position}, localScale {t.localScale}, eulerAngles {t.eulerAngles}");
					continue;
				}
				FieldInfo[] fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
				Say($"  {component.GetType().Name} " + string.Join(", ", fields.Select(f => f.Name + " " + Format(f.GetValue(component)))));
			}
		}
	}

	static void Tree(Transform t, string indent) {
		Say(indent + t.name + ": " + string.Join(", ", t.gameObject.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name)));
		foreach (Transform child in t)
			Tree(child, indent + "  ");
	}

	/// <summary>
	/// A Unity object that compares equal to null after the null case is printed as destroyed;
	/// arrays go item by item through this same method.
	/// </summary>
	static string Format(object value) => value switch {
		null => "null",
		UnityEngine.Object o => o == null ? "destroyed" : o.name,
		float f => f.ToString("0.###"),
		double d => d.ToString("0.###"),
		Array a => "[" + string.Join(" ", a.Cast<object>().Select(Format)) + "]",
		_ => value.ToString()
	};
}
