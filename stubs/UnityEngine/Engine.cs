// Stand-in for the Unity engine's own part: Resources, Application, Debug and the frame loop
// (scenes registered by name, Start/Update/OnGUI called on every live behaviour each frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>The folder the assets are found in (Assets/Resources of the game).</summary>
		public static string folder;

		public static Object Load(string path)
		{
			if (folder == null) return null;
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
			string stem = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, stem + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) != stem) continue;
				Object asset;
				switch (Path.GetExtension(file))
				{
					case ".png": asset = new Texture2D(1, 1); break;
					case ".prefab":
						GameObject prefab = new GameObject(stem);
						prefab.AddComponent<Renderer>();
						prefab.AddComponent<AudioSource>();
						Engine.objects.Remove(prefab);
						asset = prefab;
						break;
					case ".wav": asset = new AudioClip(); break;
					case ".ttf": asset = new Font(); break;
					default: continue;
				}
				asset.name = stem;
				return asset;
			}
			return null;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.sceneName; } }

		public static void LoadLevel(string name)
		{
			if (!Engine.scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingScene = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }

		private static readonly HashSet<string> warned = new HashSet<string>();

		// a warning that each frame would repeat is written once
		internal static void LogWarningOnce(string message)
		{
			if (warned.Add(message)) LogWarning(message);
		}
	}

	/// <summary>The host's side of the engine: registers scenes, loads one, runs frames and feeds clicks.</summary>
	public static class Engine
	{
		internal static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static string pendingScene;
		internal static readonly List<Object> destroyAtFrameEnd = new List<Object>();
		private static Vector2? pendingClick;

		/// <summary>Every exception a script threw in a frame (Unity logs them and goes on).</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		public static string sceneName { get; private set; }

		/// <summary>The active objects of the scene, which Unity would render (the host prints them).</summary>
		public static List<GameObject> ShownObjects()
		{
			return objects.FindAll(o => !o.destroyed && o.active);
		}

		/// <summary>The first live behaviour of that type (tests).</summary>
		public static T Find<T>() where T : MonoBehaviour
		{
			return (T)behaviours.Find(b => b is T && !b.destroyed);
		}

		/// <summary>A scene is the behaviours Unity would create when it loads.</summary>
		public static void RegisterScene(string name, params Type[] behaviourTypes) { scenes[name] = behaviourTypes; }

		public static bool HasScene(string name) { return scenes.ContainsKey(name); }

		/// <summary>Loads a scene now: every object not kept with DontDestroyOnLoad goes, the scene's behaviours are made.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject obj in objects.ToArray())
			{
				if (!obj.keepOnLoad) obj.OnDestroyed();
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			sceneName = name;
			foreach (Type type in scenes[name])
			{
				new GameObject(type.Name).AddComponent(type);
			}
		}

		/// <summary>Forgets every scene object and registration (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject obj in objects.ToArray()) obj.OnDestroyed();
			objects.Clear();
			destroyAtFrameEnd.Clear();
			behaviours.Clear();
			scenes.Clear();
			sceneName = null;
			pendingScene = null;
			pendingClick = null;
			exceptions.Clear();
			Input.keysDown.Clear();
			Input.buttons.Clear();
			Input.buttonsDown.Clear();
			Input.axes.Clear();
			Input.mouseDown = Input.mouseUp = Input.mouseHeld = false;
			GUI.drawn.Clear();
			AudioSource.played.Clear();
			Screen.width = 800;
			Screen.height = 450;
		}

		/// <summary>A click at GUI coordinates (origin top left): the button goes down next frame and up, clicking, the frame after.</summary>
		public static void Click(float x, float y)
		{
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			Input.mouseDown = true;
			Input.mouseHeld = true;
			pendingClick = new Vector2(x, y);
		}

		/// <summary>Runs one frame: Start for new behaviours, Update, then OnGUI; a requested scene loads at its end.</summary>
		public static void Frame()
		{
			bool clickFrame = pendingClick.HasValue && !Input.mouseDown;
			if (clickFrame)
			{
				Input.mouseUp = true;
				Input.mouseHeld = false;
				GUI.click = pendingClick;
				pendingClick = null;
			}
			MonoBehaviour[] live = behaviours.ToArray();
			foreach (MonoBehaviour b in live)
			{
				if (!b.started && isLive(b))
				{
					b.started = true;
					call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in live)
			{
				if (b.started && isLive(b)) call(b, "Update");
			}
			GUI.BeginFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && isLive(b)) call(b, "OnGUI");
			}
			GUI.click = null;
			Input.EndFrame();
			foreach (Object obj in destroyAtFrameEnd.ToArray()) obj.OnDestroyed();
			destroyAtFrameEnd.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(o => o.destroyed);
			if (pendingScene != null) LoadScene(pendingScene);
		}

		private static bool isLive(MonoBehaviour b) { return !b.destroyed && b.gameObject.active; }

		private static void call(MonoBehaviour behaviour, string method)
		{
			MethodInfo m = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try
			{
				m.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				// Unity logs a script's exception and carries on with the next frame.
				exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException);
			}
		}
	}
}
