// Stand-in for the Unity engine: the host's side (levels, one frame, output) and the life cycle it drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; public int frame; }

		// Where the stand-in prints what would be drawn or heard, each line behind the game time.
		public static TextWriter Out = Console.Out;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly RenderTexture source = new RenderTexture(), destination = new RenderTexture();
		internal static int frame;
		internal static int? levelToLoad;
		internal static bool building;

		// Registers the next level in build order: its name and the code that builds its objects.
		public static void AddLevel (string name, Action build) => levels.Add((name, build));

		public static void Print (string text) => Out.WriteLine($"{Time.time:0.00} {text}");

		// Runs one frame of 1/60 s: Start, Update, coroutines, triggers, image effects, then
		// the destroys and the level load asked for during the frame.
		public static void Frame ()
		{
			foreach (MonoBehaviour b in Live().Where(b => !b.started).ToList())
				if (Running(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in Live().ToList())
				if (Running(b))
					Call(b, "Update");
			foreach (Routine r in routines.ToList())
				if (r.frame < frame && Time.time >= r.due)
				{
					routines.Remove(r);
					Resume(r);
				}
			Triggers();
			foreach (Camera camera in components.OfType<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in camera.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (Running(b))
						Call(b, "OnRenderImage", source, destination);
			foreach (Object o in toDestroy.ToList())
				Object.DestroyImmediate(o);
			toDestroy.Clear();
			if (levelToLoad is int index)
				Load(index);
			Input.EndFrame();
			frame++;
		}

		static IEnumerable<MonoBehaviour> Live () => components.OfType<MonoBehaviour>();
		static bool Running (MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Load (int index)
		{
			levelToLoad = null;
			foreach (GameObject o in objects.ToList())
				Object.DestroyImmediate(o);
			routines.Clear();
			touching.Clear();
			Application.loadedLevel = index;
			Print("level " + index + " loaded: " + levels[index].name);
			building = true;
			levels[index].build();
			building = false;
			AwakenActive();
		}

		// Awake for each component of an active object that has not had it, in the order they were created.
		internal static void AwakenActive ()
		{
			foreach (Component c in components.Where(c => !c.awake && c.gameObject.activeInHierarchy).ToList())
				Awaken(c);
		}

		internal static void Awaken (Component c)
		{
			if (c.awake)
				return;
			c.awake = true;
			if (c is MonoBehaviour)
				Call(c, "Awake");
		}

		internal static void Resume (Routine r)
		{
			if (r.owner.destroyed || !r.body.MoveNext())
				return;
			r.frame = frame;
			r.due = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add(r);
		}

		// Sends OnTriggerEnter to a character controller's object once it comes to overlap an enabled trigger.
		static void Triggers ()
		{
			List<Collider> colliders = components.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
			foreach (CharacterController controller in colliders.OfType<CharacterController>())
				foreach (Collider trigger in colliders.Where(c => c.isTrigger && c != controller))
				{
					bool overlap = controller.Overlaps(trigger);
					if (overlap && touching.Add((controller, trigger)))
						foreach (MonoBehaviour b in controller.gameObject.components.OfType<MonoBehaviour>().ToList())
							Call(b, "OnTriggerEnter", trigger);
					else if (!overlap)
						touching.Remove((controller, trigger));
				}
		}

		// Calls a message method found by name, private, protected and virtual ones included; false where there is none.
		// An exception is printed, as Unity's console would, and the game goes on.
		internal static bool Call (Component c, string name, params object[] args)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[(type, name)] = m;
			}
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + name);
			}
			return true;
		}
	}

	public static class Time
	{
		public static float deltaTime => 1 / 60f;
		public static float time => Engine.frame / 60f;
	}

	public enum KeyCode { None, LeftShift, LeftControl }

	// The host holds axes and keys and presses mouse buttons; a press or a release counts for one frame.
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>();

		public static float GetAxis (string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetKey (KeyCode key) => held.Contains(key);
		public static bool GetKeyDown (KeyCode key) => down.Contains(key);
		public static bool GetKeyUp (KeyCode key) => up.Contains(key);
		public static bool GetMouseButtonDown (int button) => buttonsDown.Contains(button);
		public static bool anyKeyDown => down.Count > 0 || buttonsDown.Count > 0;
		public static void ResetInputAxes () => axes.Clear();

		public static void SetAxis (string axisName, float value) => axes[axisName] = value;
		public static void PressMouseButton (int button) => buttonsDown.Add(button);

		public static void SetKey (KeyCode key, bool pressed)
		{
			if (pressed ? held.Add(key) : held.Remove(key))
				(pressed ? down : up).Add(key);
		}

		internal static void EndFrame ()
		{
			down.Clear();
			up.Clear();
			buttonsDown.Clear();
		}
	}

	public static class Screen
	{
		public static bool lockCursor;
		public static int width => 1920;
		public static int height => 1080;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) => Engine.levelToLoad = index;
		public static void LoadLevel (string name) => Engine.levelToLoad = Engine.levels.FindIndex(l => l.name == name);
		public static void OpenURL (string url) => Engine.Print("open URL: " + url);
	}

	// Kept in a small file, so that a later start of the program reads them.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read () => File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt (string key) => Read().TryGetValue(key, out int v) ? v : 0;

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects => true;
	}
}
