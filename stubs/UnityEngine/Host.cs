// Stand-in for the Unity engine (not rebuilt): the host-facing class that loads scenes and runs
// frames, and the engine services the game reads (input, time, screen, application, PlayerPrefs,
// the Java bridge).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the player does during one frame.</summary>
	public class FrameInput
	{
		public Vector2? Press;
		public Vector2? Release;
		public KeyCode[] Keys = new KeyCode[0];
		public KeyCode[] Down = new KeyCode[0];
		public KeyCode[] Up = new KeyCode[0];
		public Touch[] Touches = new Touch[0];
	}

	/// <summary>The host's side of the engine: scenes by index, frames with their input, the GUI record and reports.</summary>
	public static class Host
	{
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static FrameInput Input = new FrameInput();
		internal static int? PendingLevel;
		public static readonly List<string> Events = new List<string>();
		public static float DeltaTime = 1f / 60f;
		public static bool QuitRequested { get; internal set; }

		public static void Register(int index, Action build) => scenes[index] = build;

		/// <summary>Marks an object as a template: not in the scene, never updated, never found.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.prefab = true;
			return g;
		}

		/// <summary>Starts afresh: the screen size, the PlayerPrefs file (null keeps them in memory), scene index.</summary>
		public static void Start(int scene, int width, int height, string prefsFile)
		{
			Screen.width = width;
			Screen.height = height;
			PlayerPrefs.Open(prefsFile);
			Events.Clear();
			QuitRequested = false;
			Time.time = 0;
			Load(scene);
		}

		static void Load(int scene)
		{
			Application.loadedLevel = scene;
			Scene.Load(scenes[scene]);
		}

		public static void Frame(FrameInput input = null)
		{
			Input = input ?? new FrameInput();
			Time.deltaTime = DeltaTime;
			Time.time += DeltaTime;
			if (PendingLevel is int level)
			{
				PendingLevel = null;
				Load(level);
			}
			Scene.Frame();
		}

		/// <summary>The elements drawn in the last frame's OnGUI, in draw order.</summary>
		public static IReadOnlyList<GuiElement> Gui => GUI.Record;

		/// <summary>Saves PlayerPrefs, as the engine does when the program ends.</summary>
		public static void End() => PlayerPrefs.Save();

		/// <summary>What an engine service or plug-in stand-in reports, such as "sound: CoinSound".</summary>
		public static void Report(string line) => Events.Add(line);
	}

	public static class Input
	{
		public static bool GetMouseButton(int button) => Host.Input.Press != null;
		public static bool GetMouseButtonDown(int button) => Host.Input.Press != null;
		public static bool GetKey(KeyCode key) => Host.Input.Keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Host.Input.Down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => Host.Input.Up.Contains(key);
		public static Touch[] touches => Host.Input.Touches;
	}

	public class Event
	{
		public static Event current => new Event();
		/// <summary>GUI coordinates, y down.</summary>
		public Vector2 mousePosition => Host.Input.Press ?? Host.Input.Release ?? new Vector2(-1, -1);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>Loads the scene once the frame is over, before the next one runs.</summary>
		public static void LoadLevel(int index) => Host.PendingLevel = index;
		public static void Quit()
		{
			Host.QuitRequested = true;
			Host.Report("quit");
		}
		public static void OpenURL(string url) => Host.Report("url: " + url);
	}

	/// <summary>Kept in a file when one is named (read at start, written by Save), else in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.LastIndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
		public static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Makes the class of the loaded assemblies whose full name is className and calls its methods by name.</summary>
	public class AndroidJavaObject
	{
		readonly object target;

		public AndroidJavaObject(string className, params object[] args)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => new[] { a }.Concat(a.GetReferencedAssemblies().Select(Assembly.Load)))
				.Select(a => a.GetType(className)).First(t => t != null);
			target = Activator.CreateInstance(type, args);
		}

		public void Call(string methodName, params object[] args) => Call<object>(methodName, args);
		public T Call<T>(string methodName, params object[] args) => (T)target.GetType().GetMethod(methodName).Invoke(target, args);
	}
}
