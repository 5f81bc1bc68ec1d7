/*
 * Looks texts up by key, parsing Resources/Localization into a dictionary on the first call and
 * keeping it; an unknown key comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Localization {
	// Resources/Localization.txt: one key=value line a text.
	static Dictionary<string, string> texts;

	public static string Get(string key) {
		if (texts == null) {
			// Each line splits at its first '=' only, so 'a=b=c' maps a to 'b=c'; Trim also drops
			// a trailing '\r'.
			texts = Resources.Load<TextAsset>("Localization").text
				.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(line => line.Split(new[] { '=' }, 2))
				.ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
