// Stand-in for the Unity engine (not Unity): screen, camera, platform, time, log, physics and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, OSXEditor, Android, IPhonePlayer }

	public static class Screen
	{
		public static int width, height, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class Camera : Behaviour
	{
		public static Camera mainCamera = new Camera();
		public float orthographicSize;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL " + url); }
	}

	public static class Time
	{
		public static float time;
		// The fixed step of a frame.
		public static float deltaTime = 0.05f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }

		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	/// <summary>
	/// Values kept in a small file, so that what was saved is there at the next start. The host or
	/// a test may point Folder elsewhere; the file is read again from there.
	/// </summary>
	public static class PlayerPrefs
	{
		static string folder = AppContext.BaseDirectory;
		static Dictionary<string, int> values;

		public static string Folder
		{
			get { return folder; }
			set { folder = value; values = null; }
		}

		static string FilePath { get { return Path.Combine(folder, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value)); }
	}
}
