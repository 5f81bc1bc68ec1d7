// Stand-in for the Parse SDK's config client: it asks the real parse-server's REST API, found
// through the settings PARSE_SERVER_URL and PARSE_APPLICATION_ID, and caches the last fetched
// config in PlayerPrefs, so that a start reads it before its own fetch ends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse {
	public class ParseConfig {
		const string CACHE = "parse_config";
		static ParseConfig current;
		readonly Dictionary<string, object> values;

		ParseConfig(string json) {
			var root = JsonDocument.Parse(json).RootElement;
			values = root.TryGetProperty("params", out var parameters)
				? (Dictionary<string, object>)Value(parameters)
				: new Dictionary<string, object>();
		}

		public static ParseConfig CurrentConfig {
			get { return current ?? (current = new ParseConfig(PlayerPrefs.GetString(CACHE, "{}"))); }
		}

		public bool TryGetValue<T>(string key, out T result) {
			var found = values.TryGetValue(key, out var value) && value is T;
			result = found ? (T)value : default(T);
			return found;
		}

		public T Get<T>(string key) {
			return (T)values[key];
		}

		public static async Task<ParseConfig> GetAsync() {
			using (var client = new HttpClient()) {
				client.DefaultRequestHeaders.Add("X-Parse-Application-Id", Environment.GetEnvironmentVariable("PARSE_APPLICATION_ID"));
				var json = await client.GetStringAsync(Environment.GetEnvironmentVariable("PARSE_SERVER_URL") + "/config");
				Debug.Log("Parse config fetched: " + json);
				current = new ParseConfig(json);
				PlayerPrefs.SetString(CACHE, json);
				return current;
			}
		}

		static object Value(JsonElement element) {
			switch (element.ValueKind) {
				case JsonValueKind.Object: return element.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
				case JsonValueKind.Array: return element.EnumerateArray().Select(Value).ToList();
				case JsonValueKind.String: return element.GetString();
				case JsonValueKind.Number: return element.TryGetInt64(out var number) ? number : element.GetDouble();
				case JsonValueKind.Null: return null;
				default: return element.GetBoolean();
			}
		}
	}

	public static class TaskExtensions {
		// No main thread loop runs here: the continuation runs where the task ends.
		public static Task<T> OnMainThread<T>(this Task<T> task) { return task; }

		public static Task Then<T>(this Task<T> task, Action<Task<T>> continuation) { return task.ContinueWith(continuation); }
	}
}
