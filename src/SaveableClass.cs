/*
 * MarkAsChanged stores the subclass's public fields as JSON in PlayerPrefs under its keyToSave.
 */
using UnityEngine;

namespace DALTETECShared {
	public abstract class SaveableClass {
		public abstract string keyToSave { get; }

		public void MarkAsChanged() {
			PlayerPrefs.SetString(keyToSave, JsonUtility.ToJson(this));
		}
	}
}
