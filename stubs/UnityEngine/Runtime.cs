// Stand-in for the Unity engine: time, application, input, logging, screen and player preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal int level, framesLeft;
		public float progress;
		public bool isDone;
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>
		/// This is always Android here, while Unity reports the platform the player actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static AsyncOperation LoadLevelAsync(int index) { return Host.LoadAsync(index, 4); }
		public static void LoadLevel(int index) { Host.LoadAsync(index, 1); }
		/// <summary>
		/// This only logs the URL; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.quit = true;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.log.Add("" + message);
			Console.WriteLine("" + message);
		}
		public static void LogError(object message)
		{
			Host.errors.Add("" + message);
			Console.Error.WriteLine("error: " + message);
		}
		/// <summary>
		/// These draw nothing here, unlike Unity's scene-view lines.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Random
	{
		/// <summary>
		/// The generator is seeded with 1, so every run draws the same numbers; Unity seeds its
		/// generator differently at each start.
		/// </summary>
		internal static System.Random generator = new System.Random(1);
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length < 3) continue;
				values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2]) : parts[0] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
			}
		}

		public static void Save()
		{
			if (file == null) return;
			var lines = new List<string>();
			foreach (var pair in values)
				lines.Add((pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}
}
