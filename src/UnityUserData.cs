/*
 * Device id, platform, bundle id and version as a map; platform stays a RuntimePlatform value, not
 * a string.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnityUserData {
	public Dictionary<string, object> Save() {
		return new Dictionary<string, object> {
			{ "deviceId", SystemInfo.deviceUniqueIdentifier },
			{ "platform", Application.platform },
			{ "bundleId", Application.identifier },
			{ "version", Application.version }
		};
	}
}
