using UnityEngine;
using Parse;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class WellalorConfig : MonoBehaviour {
	// The last time updated config values were fetched from Parse
	static DateTime lastFetchedDate = DateTime.MinValue;
	// Use this string as the key to store the last time updated config values
	// were fetched from Parse in ObscuredPrefs
	const string LAST_UPDATE = "parse_config_last_update";
	// Refresh the config every hour at maximum
	TimeSpan configRefreshInterval = TimeSpan.FromHours(1);

	public static T Get<T>(string key, T defaultValue = default(T)) {
		T result;
		return ParseConfig.CurrentConfig.TryGetValue(key, out result) ? result : defaultValue;
	}

	public static T Get<T>(string key) {
		return ParseConfig.CurrentConfig.Get<T>(key);
	}

	public static List<string> GetStringList(string key) {
		List<string> result = new List<string>();

		List<object> values;
		// A missing key or a null value gives an empty list rather than null.
		if (!ParseConfig.CurrentConfig.TryGetValue(key, out values)) {
			return result;
		}

		if (values == null) { return result; }

		foreach (var v in values) {
			result.Add(v.ToString());
		}
		return result;
	}

	// Get the latest config values from Parse, at most once an hour.
	void Start () {
		string lastUpdatedDateString = ObscuredPrefs.GetString(LAST_UPDATE);
		if (!string.IsNullOrEmpty(lastUpdatedDateString)) {
			lastFetchedDate = DateTime.Parse(lastUpdatedDateString);
		}
		// With no stored time, lastFetchedDate stays DateTime.MinValue, so the first start always
		// fetches.
		if (DateTime.Now - lastFetchedDate >= configRefreshInterval) {
			ParseConfig.GetAsync().OnMainThread().Then(t => {
				// Only a successful fetch records the time, so a failed or cancelled one is
				// retried at the next start.
				if (t.IsCompleted && !t.IsFaulted && !t.IsCanceled) {
					// Store the new time when the config is updated and fetched
					ObscuredPrefs.SetString(LAST_UPDATE, DateTime.Now.ToString());
				}
			});
		}
	}
}
