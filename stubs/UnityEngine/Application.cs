// Stand-in for the Unity engine, not the engine: levels, saved preferences, the blank screenshot,
// and the phone's side, which only runs what it is handed and keeps a list of every call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in");

		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { Host.pendingLevel = Host.levelName(index); }

		// The file appears a couple of frames later, as a capture does.
		public static void CaptureScreenshot(string filename)
		{
			Host.screenshots.Add(new KeyValuePair<string, int>(filename, Host.frameCount + 2));
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the run, whereas Unity's PlayerPrefs are saved
		/// to disk between runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.ContainsKey(key) && values[key] is int ? (int)values[key] : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.ContainsKey(key) && values[key] is string ? (string)values[key] : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public class WWW
	{
		public readonly string url;

		public WWW(string url) { this.url = url; }
	}

	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> calls = new List<string>();
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "runOnUiThread") {
				((AndroidJavaRunnable)args[0])();
			}
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject
		{
			calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
			// Returns an object named after the class instead of the Java method's result, which
			// Unity would return.
			return (T)new AndroidJavaObject(className);
		}
	}
}
