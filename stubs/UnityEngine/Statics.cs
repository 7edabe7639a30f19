// Stand-in for the Unity engine (not rebuilt): its static services, with only the members that
// src/ and the host call. The host sets the input and the screen size.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime, timeScale = 1;
		/// <summary>Scaled time since the start: the clock of timers and animation events.</summary>
		internal static float time;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}
		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
		/// <summary>The top is excluded.</summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

		public static int touchCount {
			get { return touches.Length; }
		}
		public static Touch GetTouch(int index) {
			return touches[index];
		}
		public static bool GetKey(KeyCode key) {
			return heldKeys.Contains(key);
		}
	}

	/// <summary>
	/// In memory, for the life of the process. A missing key reads 0 or "".
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}
		public static void SetInt(string key, int value) {
			values[key] = value;
		}
		public static string GetString(string key) {
			object value;
			return values.TryGetValue(key, out value) ? value as string ?? "" : "";
		}
		public static void SetString(string key, string value) {
			values[key] = value;
		}
		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// A real HTTP GET, done when made.
	/// </summary>
	public class WWW {
		public string error, text;
		public Texture2D texture;

		public WWW(string url) {
			try {
				using (HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(3) }) {
					byte[] body = http.GetByteArrayAsync(url).GetAwaiter().GetResult();
					text = Encoding.UTF8.GetString(body);
					texture = new Texture2D();
					if (body.Length >= 24) {
						texture.width = BinaryPrimitives.ReadInt32BigEndian(body.AsSpan(16));
						texture.height = BinaryPrimitives.ReadInt32BigEndian(body.AsSpan(20));
					}
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}
}
