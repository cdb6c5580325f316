// Part of the engine stand-in (stubs/UnityEngine): a plain stand-in for the game engine, not the engine.
// The frame and its messages (host), application, settings, time, input, screen and logging.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's part: runs frames as the engine would, and clears everything between tests.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
		internal static int? pendingLevel;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static void Frame(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Behaviour> unstarted;
			while ((unstarted = Live().Where(b => !b.started).ToList()).Count > 0)
				foreach (var b in unstarted)
					if (Alive(b) && !b.started)
					{
						b.started = true;
						Send(b, "Start");
					}
			// FixedUpdate and the physics step run once per frame here, whatever the frame's
			// length. Unity runs them at a fixed timestep, possibly several times or not at all in
			// one frame.
			if (Time.timeScale != 0)
			{
				Call("FixedUpdate");
				Physics.Step();
			}
			Call("Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.target && i.target.gameObject.activeInHierarchy)
					Send(i.target, i.method);
			}
			Call("LateUpdate");
			Call("OnGUI");
			foreach (var camera in Live().OfType<Camera>().ToList())
				camera.Render();
			foreach (var source in Live().OfType<AudioSource>().ToList())
				source.Advance(Time.unscaledDeltaTime);
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.target);
			}
			if (pendingLevel is int level)
			{
				pendingLevel = null;
				objects.ToList().ForEach(DestroyNow);
				Application.loadedLevel = level;
				Application.levelLoader?.Invoke(level);
			}
		}

		public static void Reset()
		{
			objects.ToList().ForEach(DestroyNow);
			invokes.Clear();
			destroys.Clear();
			pendingLevel = null;
			Physics.touching.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			Input.touches = new Touch[0];
			Input.keys.Clear();
			Application.loadedLevel = 0;
		}

		/// <summary>The components of type T on active objects.</summary>
		internal static IEnumerable<T> Components<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

		internal static IEnumerable<Behaviour> Live() => Components<Behaviour>().Where(b => b.enabled && b.awoken);

		static bool Alive(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		static void Call(string message)
		{
			foreach (var b in Live().Where(b => b.started).ToList())
				if (Alive(b))
					Send(b, message);
		}

		internal static void Activate(GameObject go)
		{
			foreach (var b in go.components.OfType<Behaviour>().ToList())
				Wake(b);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					Activate(child.gameObject);
		}

		internal static void Wake(Behaviour b)
		{
			if (!b || !b.gameObject.activeInHierarchy)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled)
				Send(b, "OnEnable");
		}

		internal static MethodInfo Message(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out var found))
				return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			return messages[(type, name)] = found;
		}

		internal static bool Send(Behaviour b, string name, params object[] args)
		{
			var m = Message(b.GetType(), name);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
			return m != null;
		}

		internal static void DestroyNow(Object target)
		{
			if (!target)
				return;
			if (target is GameObject go)
			{
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				go.transform.parentT?.children.Remove(go.transform);
				objects.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			}
			else if (target is Component c)
				c.gameObject.components.Remove(c);
			target.destroyed = true;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static int loadedLevel;
		public static int levelCount = 1;
		/// <summary>Host: builds the scene of a build index once LoadLevel has cleared the old one.</summary>
		public static Action<int> levelLoader;

		/// <summary>
		/// Only logs the address, where Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only, so values last just for the process, unlike Unity, which saves them
		/// to disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time;
		public static float timeScale = 1;
	}

	public enum KeyCode { None = 0, Space = 32 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>Host: the touches and the held keys of this frame.</summary>
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount => touches.Length;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;

		/// <summary>
		/// The fullscreen argument is ignored here, unlike Unity, where it sets the fullscreen
		/// mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// NextDouble stays below 1, so max is never returned, whereas Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Acos(float f) => (float)Math.Acos(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	}
}
