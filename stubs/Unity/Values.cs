// Stand-in of Unity's value types and small static classes (vectors, colours, time, screen, logs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		/// <summary>
		/// The arguments are discarded, whereas Unity's Rect keeps them.
		/// </summary>
		public Rect(float x, float y, float width, float height) { }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum ScaleMode { StretchToFill }
	public enum EventType { Layout, Repaint }

	/// <summary>The GUI event that OnGUI is called for.</summary>
	public class Event {
		public static Event current;
		public EventType type;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public static class Mathf {
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int sleepTimeout;
		public static bool fullScreen;
		public static bool showCursor = true;
		public static int width = 1280;
		/// <summary>
		/// The screen size is fixed at 1280 by 800 in this stub rather than read from the display.
		/// </summary>
		public static int height = 800;
	}

	public static class Input {
		public static bool multiTouchEnabled = true;
	}

	public static class GUI {
		public static Color color;
		/// <summary>
		/// Nothing is drawn in this stub.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
	}

	public static class Debug {
		public static void Log(object message) { Engine.report("" + message); }
		public static void LogError(object message) { Engine.report("Error: " + message); }
	}

	/// <summary>Kept between runs in one file in persistentDataPath: read at first use, written at each SetString.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, string> values;
		static readonly string file = Application.persistentDataPath + "/PlayerPrefs.json";

		static Dictionary<string, string> all() {
			return values ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}
		public static void SetString(string key, string value) {
			all()[key] = value;
			// The whole file is rewritten on every SetString, whereas Unity writes preferences on
			// PlayerPrefs.Save or when the player quits.
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}
		public static string GetString(string key, string defaultValue) {
			string value;
			return all().TryGetValue(key, out value) ? value : defaultValue;
		}
	}
}
