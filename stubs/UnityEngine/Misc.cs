// Stand-in for UnityEngine's small services: PlayerPrefs in memory, Debug and GUI with no screen, attributes and enums.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

	public class HideInInspector : Attribute { }

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
		/// <summary>
		/// Save does nothing, and prefs live only in memory until the process ends, unlike Unity,
		/// which writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class GUI {
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) => Engine.Drawn.Add(new GUICall { rect = position, texture = image });
		public static void Box(Rect position, string text) => Engine.Drawn.Add(new GUICall { rect = position, text = text });
	}
}
