/*
 * Names the running platform as text, e.g. "Android" for RuntimePlatform.Android.
 */
using UnityEngine;

namespace WellalorBOSS {
	public static class UnityExtensions {
		public static string platform {
			get { return Application.platform.ToString(); }
		}
	}
}
