/*
 * Control and camera choices, and a helper that calls a callback unless it is null.
 */
using System;

public enum ControllType {
	BUTTONS,
	TILT
}

public enum CameraType {
	NEAR,
	FAR
}

public static class SystemExtensions {
	public static void CallCallback<T>(Action<T> callback, T value) {
		if (callback != null) {
			callback(value);
		}
	}
}
