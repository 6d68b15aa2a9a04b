// Stand-in for the engine: not the engine, but a plain loop that sends the scripts their messages,
// keeps the frame's time and input, loads the scenes a host registers, and presses UI buttons.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float FrameTime = 1f / 60;
		/// <summary>Where a scene load, a sound, an error in a script and quit are told.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>The object under the pointer, or null.</summary>
		public static GameObject Pointer;
		public static bool Ended { get; private set; }
		public static IEnumerable<GameObject> Objects => objects.ToArray();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool quitRequested;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static GameObject hovered;
		static int? pendingLoad;

		/// <summary>Scenes take their build index in the order they are added.</summary>
		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		public static int IndexOf(string name) => scenes.FindIndex(scene => scene.name == name);

		internal static void Request(int index) {
			if (index >= 0 && index < scenes.Count)
				pendingLoad = index;
			else
				Out.WriteLine("no scene " + index);
		}

		/// <summary>Every object not kept on load goes, then the scene is built and woken.</summary>
		public static void Load(int index) {
			doomed.AddRange(objects.Where(go => !go.keep));
			DestroyDoomed();
			Out.WriteLine($"scene {index} {scenes[index].name}");
			Application.loadedLevelName = scenes[index].name;
			int first = objects.Count;
			scenes[index].build();
			foreach (MonoBehaviour behaviour in Behaviours(objects.Skip(first).ToArray())) {
				Send(behaviour, "Awake");
				Send(behaviour, "OnEnable");
			}
			DestroyDoomed();
		}

		/// <summary>One frame: Start where due, the mouse messages, Update, then what the frame asked to destroy, load or quit.</summary>
		public static void Frame() {
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] live = Behaviours(objects.ToArray()).ToArray();
			foreach (MonoBehaviour behaviour in live)
				if (!behaviour.started && behaviour.enabled) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			GameObject hit = Pointer != null && Pointer.GetComponent<BoxCollider>() is BoxCollider collider && collider.enabled ? Pointer : null;
			if (hit != null && Input.GetMouseButtonDown(0))
				SendAll(hit, "OnMouseDown");
			if (hit != hovered) {
				if (hovered != null)
					SendAll(hovered, "OnMouseExit");
				if (hit != null)
					SendAll(hit, "OnMouseEnter");
				hovered = hit;
			}
			if (hit != null)
				SendAll(hit, "OnMouseOver");
			foreach (MonoBehaviour behaviour in live)
				if (behaviour.started && behaviour.enabled)
					Send(behaviour, "Update");
			Input.down.Clear();
			DestroyDoomed();
			if (pendingLoad is int index) {
				pendingLoad = null;
				Load(index);
			}
			if (quitRequested)
				Shutdown();
		}

		public static void Hold(KeyCode key) {
			if (Input.held.Add(key))
				Input.down.Add(key);
		}

		public static void Release(KeyCode key) => Input.held.Remove(key);

		/// <summary>Presses a UI button if its Canvas is enabled and every CanvasGroup above it lets it.</summary>
		public static bool Press(UI.Button button) {
			for (Transform t = button.transform; t != null; t = t.parent) {
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				Canvas canvas = t.GetComponent<Canvas>();
				if (group != null && !(group.interactable && group.blocksRaycasts) || canvas != null && !canvas.enabled)
					return false;
			}
			button.Click();
			return true;
		}

		/// <summary>Every object goes, the kept ones too, and the host ends.</summary>
		public static void Shutdown() {
			DestroyAll();
			Out.WriteLine("quit");
			Ended = true;
		}

		/// <summary>Back to a new engine with no scene, for a new start in the same process.</summary>
		public static void Reset() {
			DestroyAll();
			scenes.Clear();
			pendingLoad = null;
			quitRequested = Ended = false;
			Pointer = hovered = null;
			Input.held.Clear();
			Input.down.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Screen.fullScreen = false;
		}

		internal static void Sound(AudioSource source, AudioClip clip) {
			if (!source.mute && !AudioListener.pause)
				Out.WriteLine($"sound {clip?.name} from {source.name}");
		}

		internal static void Destroy(GameObject go) => doomed.Add(go);

		static void DestroyAll() {
			doomed.AddRange(objects);
			DestroyDoomed();
		}

		static void DestroyDoomed() {
			foreach (GameObject go in doomed.ToArray())
				DestroyNow(go);
			doomed.Clear();
		}

		static void DestroyNow(GameObject go) {
			if (go.destroyed)
				return;
			foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>()) {
				Send(behaviour, "OnDisable");
				Send(behaviour, "OnDestroy");
			}
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject[] gos) => gos.SelectMany(go => go.GetComponents<MonoBehaviour>());

		static void SendAll(GameObject go, string message) {
			foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
				Send(behaviour, message);
		}

		/// <summary>Calls the behaviour's method of that name, private or public, if it has one.</summary>
		static void Send(MonoBehaviour behaviour, string message) {
			(Type, string) key = (behaviour.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				method?.Invoke(behaviour, null);
			} catch (TargetInvocationException e) {
				Out.WriteLine($"error in {key.Item1.Name}.{message} on {behaviour.name}: {e.InnerException?.Message}");
			}
		}
	}

	public enum KeyCode { A, P, S, U, Escape, LeftAlt, RightAlt, Mouse0 }

	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static bool anyKey => held.Count > 0;
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
	}

	/// <summary>deltaTime is the frame's time times timeScale; time adds it up.</summary>
	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static bool fullScreen;
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		/// <summary>A folder that exists; a test points it at its own.</summary>
		public static string persistentDataPath { get; set; } = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bomb-defusing-game")).FullName;

		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			int index = Engine.IndexOf(name);
			if (index < 0)
				Engine.Out.WriteLine("no scene " + name);
			else
				Engine.Request(index);
		}

		public static void LoadLevel(int index) => Engine.Request(index);
		public static void Quit() => Engine.quitRequested = true;
	}
}
