using UnityEngine;

public static class BundleUtilities {
	public static string BundleVersion {
		get { return Application.version; }
	}

	public static string BundleLink {
		// Opens this app's page in the Android store app, by identifier.
		get { return "market://details?id=" + Application.identifier; }
	}
}
