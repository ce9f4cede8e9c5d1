// Stand-in for Unity's input, time, randomness, preferences, resources, logging and the other small
// services the scripts call. Input and Random are set by the host; PlayerPrefs live in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Members here are numbered from 0 in order, unlike Unity's KeyCode, whose members carry fixed
	/// codes (A is 97) and which has many more keys.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static readonly HashSet<int> buttons = new HashSet<int>(), lastButtons = new HashSet<int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector2 mouseScrollDelta { get; set; }
		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);
		public static bool GetMouseButton(int button) => buttons.Contains(button);
		public static bool GetMouseButtonDown(int button) => buttons.Contains(button) && !lastButtons.Contains(button);
		public static bool GetMouseButtonUp(int button) => !buttons.Contains(button) && lastButtons.Contains(button);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

		// The host's side: what is held from the next frame on.
		public static void SetKey(KeyCode key, bool held) => Set(keys, key, held);
		public static void SetMouseButton(int button, bool held) => Set(buttons, button, held);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		static void Set<T>(HashSet<T> set, T item, bool held)
		{
			if (held) set.Add(item);
			else set.Remove(item);
		}

		internal static void EndFrame()
		{
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			lastButtons.Clear();
			lastButtons.UnionWith(buttons);
		}

		internal static void Clear()
		{
			keys.Clear();
			buttons.Clear();
			EndFrame();
			axes.Clear();
			mouseScrollDelta = default;
			mousePosition = default;
		}
	}

	public static class Time
	{
		internal static double now;
		/// <summary>
		/// Always 1/60 in this stub, unlike Unity, where deltaTime is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime => 1 / 60f;
		public static float time => (float)now;
		internal static void Advance() => now += deltaTime;
		internal static void Clear() => now = 0;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);

		// Leaves out max.
		public static int Range(int min, int max) => min >= max ? min : random.Next(min, max);

		/// <summary>
		/// NextDouble stays below 1, so max is never returned here, whereas Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;

		static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out object value) && value is T found ? found : defaultValue;

		internal static void Clear() => prefs.Clear();
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static CursorLockMode lockState;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
	}

	public static class Resources
	{
		static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();

		// The host's side: puts an asset under a Resources path.
		public static void Add(string path, Object asset) => assets.Add((path, asset));

		public static T[] LoadAll<T>(string path) where T : Object => assets.Where(a => a.path == path).Select(a => a.asset).OfType<T>().ToArray();

		internal static void Clear() => assets.Clear();
	}

	// What would go to Unity's console is printed and held in logs.
	public static class Debug
	{
		public static readonly List<string> logs = new List<string>();

		public static void Log(object message) => Write(message?.ToString());

		public static void LogError(object message) => Write("Error: " + message);

		static void Write(string line)
		{
			logs.Add(line);
			Console.WriteLine(line);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame { }

	public class WaitUntil
	{
		internal readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// No scenes exist here: the name asked for is held and logged.
		public static string loadedScene;

		public static void LoadScene(string sceneName)
		{
			loadedScene = sceneName;
			Debug.Log("LoadScene: " + sceneName);
		}
	}
}
