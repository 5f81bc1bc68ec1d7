// Stand-in for the anti-cheat toolkit's obscured types: it obscures nothing, it only keeps the
// values, so that the game's code runs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes {
	public struct ObscuredInt {
		int value;

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }

		public static implicit operator int(ObscuredInt obscured) { return obscured.value; }
	}

	public static class ObscuredPrefs {
		public static string GetString(string key) { return PlayerPrefs.GetString(key); }

		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
	}
}
