// Stand-in for the Unity engine (the host program, which doesn't run here): values, time, screen,
// saved preferences, randomness, audio, animation and immediate-mode GUI, as far as the game uses them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// The comparison here is exact, whereas Unity's Vector3 == treats vectors closer than 1e-5
		/// as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf {
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public static class Time {
		/// <summary>
		/// Always 1/60 s here, whereas Unity reports the real length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
		public static float time { get; internal set; }
	}

	/// <summary>A 1920x1080 display; tests may set a smaller one.</summary>
	public static class Screen {
		public static int width = 1920, height = 1080;
	}

	public static class Input {
		public static bool multiTouchEnabled = true;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources {
		/// <summary>Nothing is loaded from disk here, so nothing is freed.</summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Application {
		/// <summary>Stands in for the browser: prints the address it would open.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	/// <summary>Saved preferences, kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { return saved.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { saved[key] = value; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void SetFloat(string key, float value) { saved[key] = value; }
		public static void DeleteAll() { saved.Clear(); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned here, whereas Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public class RuntimeAnimatorController : Object {
		public RuntimeAnimatorController(string name) { this.name = name; }
	}

	public class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
		public bool blocksRaycasts = true;
	}

	public class AudioClip : Object {
		public readonly float length;
		/// <summary>
		/// Every clip here has a frequency of 44100 Hz, whereas in Unity the frequency comes from
		/// the clip.
		/// </summary>
		public readonly int frequency = 44100;
		public int samples { get { return (int)(length * frequency); } }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	/// <summary>Plays nothing aloud: it keeps the play position in game time.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		bool playing;
		float position, startTime;

		float Elapsed { get { return (Time.time - startTime) * pitch; } }

		public float time {
			get {
				if (!playing) return position;
				var t = position + Elapsed;
				return loop ? (t % clip.length + clip.length) % clip.length : Math.Clamp(t, 0, clip.length);
			}
			set {
				if (clip != null && value >= clip.length) { Debug.Log("AudioSource: seek to " + value + " s is out of range"); return; }
				position = value; startTime = Time.time;
			}
		}

		public int timeSamples { set { time = (float)value / clip.frequency; } }

		public bool isPlaying {
			get { return playing && (loop || (pitch < 0 ? position + Elapsed > 0 : position + Elapsed < clip.length)); }
		}

		public void Play() { playing = true; startTime = Time.time; }
		public void Stop() { position = time; playing = false; }
	}

	public static class GUI {
		/// <summary>
		/// The position rectangle is ignored here, whereas Unity draws the button inside it.
		/// </summary>
		public static bool Button(Rect position, string text) { return Host.GuiButton(text); }
	}

	public static class GUILayout {
		public static void Label(string text) { Host.gui.Add("label: " + text); }
		public static bool Button(string text) { return Host.GuiButton(text); }
		/// <summary>
		/// Both layout calls do nothing here, unlike Unity, which lines up the controls between
		/// them in a row.
		/// </summary>
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
}
