// Stand-in for the Unity engine (UnityEngine.dll), which is not rebuilt: the frame loop, coroutines,
// scene loading and the engine's services (Time, Screen, Input, Application, PlayerPrefs, Resources,
// Debug, quality). The public members of Host are for the program that plays Unity's part (the
// example, the tests): register scenes, step frames, set touches, screen and collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<string> loadQueue = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static bool loading;

		/// <summary>Where the game's prints and logs go.</summary>
		public static Action<string> log = Console.WriteLine;

		/// <summary>The addresses that Application.OpenURL handed to the device's browser.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		/// <summary>The scenes loaded since the last LoadLevel, that one first.</summary>
		public static readonly List<string> loadedScenes = new List<string>();

		/// <summary>The names of the clips played by AudioSource.PlayClipAtPoint.</summary>
		public static readonly List<string> sounds = new List<string>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeFrame;
			public float resumeTime;
		}

		/// <summary>The builder runs when the game loads the scene; Awake follows for all its objects.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void SetScreen(int width, int height, float dpi)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
		}

		/// <summary>The touches that the next frame reads.</summary>
		public static void SetTouches(params Touch[] touches) { Input.current = touches; }

		/// <summary>The mouse that the next frame reads.</summary>
		public static void SetMouse(Vector3 position, bool buttonDown, bool buttonUp)
		{
			Input.mouse = position;
			Input.mouseDown = buttonDown;
			Input.mouseUp = buttonUp;
		}

		/// <summary>The active objects of the running scene, oldest first.</summary>
		public static List<GameObject> SceneObjects() { return objects.Where(g => g.active && g.InScene).ToList(); }

		/// <summary>Keeps a prefab out of the scene until it is instantiated.</summary>
		public static GameObject MakePrefab(GameObject prefab)
		{
			prefab.isPrefab = true;
			objects.RemoveAll(g => g.Root == prefab);
			return prefab;
		}

		/// <summary>What the physics engine does when two colliders touch: the bodies bounce straight
		/// back, then OnCollisionEnter goes to both.</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			if (Physics.ignored.Contains((a.collider, b.collider))) return;
			foreach (Rigidbody body in new[] { a.rigidbody, b.rigidbody })
				if (body) body.velocity = -body.velocity;
			a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
			b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
		}

		/// <summary>Starts over with no objects at time 0; registered scenes stay.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			destroyQueue.Clear();
			loadQueue.Clear();
			routines.Clear();
			openedURLs.Clear();
			loadedScenes.Clear();
			sounds.Clear();
			Physics.ignored.Clear();
			Time.Reset();
			Input.current = new Touch[0];
			AudioListener.pause = false;
			Random.generator = new System.Random(1);
		}

		/// <summary>One frame: Start where due, Update, physics and animation, coroutines, then the
		/// destroys and scene loads of the frame. The touches and mouse last one frame.</summary>
		public static void Step(float deltaTime)
		{
			Time.Advance(deltaTime);
			List<MonoBehaviour> behaviours = SceneComponents<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Runs(b))
				{
					b.started = true;
					if (Call(b, "Start", null) is IEnumerator start) StartCoroutine(b, start);
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Runs(b)) Call(b, "Update", null);
			foreach (Component c in SceneComponents<Component>()) c.Tick();
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed) routines.Remove(r);
				else if (Time.frameCount >= r.resumeFrame && Time.time >= r.resumeTime) Resume(r);
			EndOfFrame();
			SetTouches();
			SetMouse(Input.mouse, false, false);
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.active; }

		internal static List<T> SceneComponents<T>() where T : Component
		{
			return SceneObjects().SelectMany(g => g.components.OfType<T>()).ToList();
		}

		internal static void Awaken(GameObject go)
		{
			if (loading || !go.active || !go.InScene) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
			foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
		}

		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>Calls a message by name, public or not, with the value if it takes one.</summary>
		internal static object Call(MonoBehaviour target, string name, object value)
		{
			var key = (target.GetType(), name, value != null);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
				method = target.GetType().GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (value != null ? 1 : 0))
					?? target.GetType().GetMethod(name, flags, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method == null) return null;
			return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new[] { value } : null, null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Resume(routine);
			return new Coroutine();
		}

		static void Resume(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.resumeFrame = Time.frameCount + 1;
			routine.resumeTime = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : float.NegativeInfinity;
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0 || loadQueue.Count > 0)
			{
				foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
				destroyQueue.Clear();
				if (loadQueue.Count == 0) continue;
				string scene = loadQueue[0];
				loadQueue.RemoveAt(0);
				LoadNow(scene.Substring(1), scene[0] == '+');
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		internal static void QueueLoad(string name, bool additive) { loadQueue.Add((additive ? "+" : "-") + name); }

		internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

		/// <summary>LoadLevel first destroys every object not kept by DontDestroyOnLoad.</summary>
		static void LoadNow(string name, bool additive)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.Log("Level '" + name + "' couldn't be loaded");
				return;
			}
			if (!additive)
			{
				foreach (GameObject g in objects.ToArray())
					if (!g.Root.keptOnLoad) DestroyNow(g);
				loadedScenes.Clear();
			}
			loadedScenes.Add(name);
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject g in objects.ToArray()) Awaken(g);
		}
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		static double clock;

		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float realDelta)
		{
			frameCount++;
			deltaTime = realDelta * timeScale;
			clock += deltaTime;
		}

		internal static void Reset()
		{
			clock = 0;
			deltaTime = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 480;
		public static int height { get; internal set; } = 320;
		public static float dpi { get; internal set; } = 163;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static Vector3 mouse;
		internal static bool mouseDown, mouseUp;

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Vector3 mousePosition { get { return mouse; } }

		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		/// <summary>The buttons read as released for the rest of the frame.</summary>
		public static void ResetInputAxes() { mouseDown = mouseUp = false; }
	}

	public static class Application
	{
		/// <summary>The program's folder.</summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		/// <summary>Loads at the end of the frame, against the scenes that the host registered.</summary>
		public static void LoadLevel(string name) { Host.QueueLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Host.QueueLoad(name, true); }
		public static bool CanStreamedLevelBeLoaded(string name) { return Host.HasScene(name); }

		/// <summary>The device's browser: the address is recorded and printed.</summary>
		public static void OpenURL(string url)
		{
			Host.openedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}
	}

	/// <summary>Kept in a small file in the program's folder, so that a second run sees what the
	/// first one set.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string FilePath { get { return Path.Combine(Application.dataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, int>();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int tab = line.LastIndexOf('\t');
					values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1), CultureInfo.InvariantCulture);
				}
			return values;
		}

		public static int GetInt(string key) { return Values().TryGetValue(key, out int value) ? value : 0; }

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			Save();
		}

		public static void Save() { File.WriteAllLines(FilePath, Values().Select(p => p.Key + "\t" + p.Value)); }

		public static void DeleteAll()
		{
			values = new Dictionary<string, int>();
			File.Delete(FilePath);
		}
	}

	/// <summary>Loads Resources/&lt;path&gt;.* under Application.dataPath: a .wav gives an AudioClip, a
	/// .prefab a prefab carrying the component types that the file lists one a line; a missing file
	/// gives null.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out Object asset)) return asset;
			string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string name = Path.GetFileName(path);
			if (file.EndsWith(".wav")) asset = new AudioClip { name = name };
			if (file.EndsWith(".prefab"))
			{
				GameObject prefab = Host.MakePrefab(new GameObject(name));
				foreach (string line in File.ReadAllLines(file).Where(l => l.Trim() != ""))
					prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line.Trim()) ?? a.GetType("UnityEngine." + line.Trim())).First(t => t != null));
				asset = prefab;
			}
			return assets[path] = asset;
		}
	}

	/// <summary>Written to the host's log (the console).</summary>
	public static class Debug
	{
		public static void Log(object message) { Host.log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Log("DrawRay " + start + " " + dir); }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen, iPad2Gen }
}
