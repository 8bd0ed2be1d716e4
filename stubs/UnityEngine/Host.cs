// Stand-in for the Unity engine, not the engine: the player loop (Awake, Start, Update, coroutines,
// invokes, key presses), the console, random numbers and PlayerPrefs. The class Host is the host's
// side, called only by example/ and tests/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// The game's clock advances this many seconds a frame.
		/// </summary>
		const float frameTime = 0.02f;

		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invoke> invokes = new List<Invoke>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool inFrame;

		public static int frameCount { get; private set; }

		public static float time { get { return frameCount * frameTime; } }

		/// <summary>
		/// The scene that SceneManager.LoadScene last opened, null before that.
		/// </summary>
		public static string activeScene { get; internal set; }

		/// <summary>
		/// What runs now belongs to this frame; what is added between frames, to the next one, as a
		/// scene that is loaded before it.
		/// </summary>
		internal static int currentFrame { get { return inFrame ? frameCount : frameCount + 1; } }

		/// <summary>
		/// Forgets every object, coroutine, invoke, bundle and scene, and keeps PlayerPrefs and the
		/// player's files in the folder given.
		/// </summary>
		public static void Reset(string persistentDataPath)
		{
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pressed.Clear();
			frameCount = 0;
			activeScene = null;
			AssetBundle.loaded.Clear();
			WWW.cache.Clear();
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.values = null;
		}

		/// <summary>
		/// Adds a component, sets its serialized fields by name and then calls its Awake, as
		/// loading a scene does.
		/// </summary>
		public static T Add<T>(GameObject gameObject, params (string name, object value)[] fields) where T : Component, new()
		{
			T component = new T();
			component.gameObject = gameObject;
			gameObject.components.Add(component);
			Set(component, fields);
			if (component is MonoBehaviour behaviour)
			{
				behaviours.Add(behaviour);
				Call(behaviour, "Awake");
			}
			return component;
		}

		public static void Set(Component component, params (string name, object value)[] fields)
		{
			foreach ((string name, object value) in fields)
			{
				FieldInfo field = null;
				for (Type type = component.GetType(); field == null; type = type.BaseType)
				{
					field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				field.SetValue(component, value);
			}
		}

		/// <summary>
		/// The key counts as pressed down in the next frame.
		/// </summary>
		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		/// <summary>
		/// One frame: Start for what has not started, Update, the invokes that are due, then the
		/// coroutines whose wait is over.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			inFrame = true;
			keysDown.UnionWith(pressed);
			pressed.Clear();
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					if (Call(behaviour, "Start") is IEnumerator routine)
					{
						StartCoroutine(routine);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				Call(behaviour, "Update");
			}
			foreach (Invoke invoke in invokes.ToArray())
			{
				if (invokes.Contains(invoke) && time >= invoke.due - frameTime / 2)
				{
					invoke.due += invoke.rate;
					Call(invoke.target, invoke.method);
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.ready)
				{
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
			keysDown.Clear();
			inFrame = false;
		}

		internal static Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(routine);
			coroutine.Step();
			coroutines.Add(coroutine);
			return coroutine;
		}

		internal static void InvokeRepeating(MonoBehaviour target, string method, float delay, float rate)
		{
			invokes.Add(new Invoke { target = target, method = method, due = time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(invoke => invoke.target == target && invoke.method == method);
		}

		/// <summary>
		/// Calls a method without parameters by name, if the object has one; an exception in it is
		/// logged, as Unity does.
		/// </summary>
		internal static object Call(object target, string method)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (info != null)
				{
					try
					{
						return info.Invoke(target, null);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogError(e.InnerException);
						return null;
					}
				}
			}
			return null;
		}

		class Invoke
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}
	}

	/// <summary>
	/// Resumed once a frame after what it yielded: a Coroutine when that has ended, anything else
	/// (null, a WWW, whose file is read at once) after one frame.
	/// </summary>
	public class Coroutine
	{
		readonly IEnumerator routine;
		object waitingFor;
		int resumeFrame;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}

		internal bool done { get; private set; }

		internal bool ready { get { return Host.frameCount >= resumeFrame && !(waitingFor is Coroutine other && !other.done); } }

		/// <summary>
		/// An exception ends only this coroutine, and is logged.
		/// </summary>
		internal void Step()
		{
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				done = true;
			}
			waitingFor = done ? null : routine.Current;
			resumeFrame = Host.currentFrame + 1;
		}
	}

	public enum KeyCode
	{
		Space,
		RightArrow,
		LeftArrow
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.keysDown.Contains(key);
		}
	}

	/// <summary>
	/// Writes to standard error, so that what a program prints on standard output stays apart.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		// Pauses Unity's editor; there is no editor here.
		public static void Break()
		{
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The environment variable PERSISTENT_DATA_PATH, else ~/.config/unity3d/solitaire.
		/// </summary>
		public static string persistentDataPath { get; internal set; } = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "solitaire");
	}

	/// <summary>
	/// Kept as key=value lines in PlayerPrefs.txt in Application.persistentDataPath, read at the
	/// first use and written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}

namespace UnityEngine.Analytics
{
	/// <summary>
	/// Stand-in for the Unity Analytics service: it logs each event instead of sending it.
	/// </summary>
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
		}
	}
}
