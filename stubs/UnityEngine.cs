// Stand-in for the Unity engine: only what the game's scripts and their start call. Nothing renders;
// the host (example/) creates the GameObject and sends "Start", as a scene would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Only a GameObject is acted on here, and at once: a component passed in stays, unlike
		/// Unity, which removes it, and Unity destroys only after the current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			// Only GameObjects are destroyed here: their components end.
			(obj as GameObject)?.components.Clear();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component { }

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			Call(component, "Awake");
			return component;
		}

		/// <summary>
		/// A name no component has is skipped silently here, whereas Unity's SendMessage by default
		/// logs an error for a missing receiver.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (var component in components.ToList()) {
				Call(component, methodName);
			}
		}

		static void Call(Component component, string methodName) {
			// Unity calls a component's message methods whatever their access.
			var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			Debug.Log(methodName + " " + component.GetType().Name);
			method.Invoke(component, null);
		}
	}

	public static class PlayerPrefs {
		// One file in the working folder, so that values last from run to run.
		const string FILE = "PlayerPrefs.json";
		static readonly Dictionary<string, string> values = File.Exists(FILE)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FILE))
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static string GetString(string key, string defaultValue = "") {
			lock (values) {
				return values.TryGetValue(key, out var value) ? value : defaultValue;
			}
		}

		/// <summary>
		/// Each set rewrites the file at once here; Unity writes to disk on PlayerPrefs.Save or
		/// when the app quits.
		/// </summary>
		public static void SetString(string key, string value) {
			lock (values) {
				values[key] = value;
				File.WriteAllText(FILE, JsonSerializer.Serialize(values));
			}
		}

		public static void DeleteAll() {
			lock (values) {
				values.Clear();
				File.Delete(FILE);
			}
		}
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		// The build's player settings.
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string version = "1.00";
		public static string identifier = "com.example.racing";

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static float value { get { return (float)random.NextDouble(); } }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class JsonUtility {
		// Public fields only, as Unity's serializer writes them.
		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver {
				Modifiers = { info => { foreach (var p in info.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList()) info.Properties.Remove(p); } }
			}
		};

		public static string ToJson(object obj) {
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		// Resources/NAME.txt beside the build.
		public static T Load<T>(string path) where T : TextAsset, new() {
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new T { text = File.ReadAllText(file) } : null;
		}
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}
}
