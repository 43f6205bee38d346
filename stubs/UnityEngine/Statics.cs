// Stand-in for Unity's static services: time, input, screen, physics settings, render settings,
// player prefs (kept in memory), the application and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Advances by a fixed step of 1/30 s a frame.</summary>
	public static class Time
	{
		public const float step = 1f / 30;
		public static float time { get { return Host.frame * step; } }
		public static float deltaTime { get { return step; } }
	}

	public enum KeyCode { LeftArrow, RightArrow }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the host set for one frame.</summary>
	public static class Input
	{
		internal static List<KeyCode> keys = new List<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();
		internal static bool mouse;
		public static Vector3 mousePosition;

		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouse; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
	}

	public static class Screen
	{
		public const int width = 800, height = 480;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight, fogColor;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) { int v; ints.TryGetValue(key, out v); return v; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>The last address asked for; nothing is opened.</summary>
		public static string openedURL;

		public static int loadedLevel { get { return Host.level; } }
		public static string loadedLevelName { get { return Host.levels[Host.level].Key; } }

		/// <summary>The level swaps at the end of the frame.</summary>
		public static void LoadLevel (int index) { Host.pendingLevel = index; }
		public static void LoadLevel (string name) { LoadLevel(Host.levels.FindIndex(l => l.Key == name)); }

		public static void Quit () { Host.quit = true; }
		public static void OpenURL (string url) { openedURL = url; }
	}

	public static class Debug
	{
		public static void LogWarning (object message) { Console.Error.WriteLine(message); }
	}
}
