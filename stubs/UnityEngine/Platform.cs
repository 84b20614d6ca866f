// Stand-in for the Unity engine (not Unity itself): time, input, the console, saved settings, resources
// and the Android activity, which is not here: its stand-in prints each call and does nothing else
// (no ad shows, no sign-in or payment ever succeeds).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { A, D, Escape }

	public enum RuntimePlatform { Android }

	public static class Application
	{
		// The game is built for Android only.
		public static RuntimePlatform platform => RuntimePlatform.Android;
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
	}

	// Holds what the host set for the current frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool mouseDown;
		static KeyCode? key;

		public static bool GetMouseButtonDown(int button) => mouseDown;
		public static bool GetMouseButton(int button) => mouseDown;
		public static bool GetKeyDown(KeyCode code) => key == code;

		public static void PressMouse() => mouseDown = true;
		public static void PressKey(KeyCode code) => key = code;
		internal static void Clear() { mouseDown = false; key = null; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
	}

	// Kept as key=value lines in the file that PLAYERPREFS_FILE names, else PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs
	{
		static string loaded;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
				if (path != loaded)
				{
					loaded = path;
					values = !File.Exists(path) ? new Dictionary<string, int>() : File.ReadAllLines(path)
						.Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]));
				}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(loaded, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	// Loads from the Resources folder copied beside the build.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			bool found = Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Length > 0;
			return found ? new Texture { name = path } : null;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
		public void Call(string methodName, params object[] args) =>
			Console.WriteLine($"Android activity: {methodName}({string.Join(", ", args)})");
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass() { }
		public AndroidJavaClass(string className) { }
	}
}
