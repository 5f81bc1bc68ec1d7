/*
 * Keeps a stack of open two-button windows: Show pushes one and logs its texts, a button runs its
 * action then removes that window, and GetLastWindow gives the top one or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum WindowType {
	OkCancel
}

public static class Windows {
	// Open windows, the top one last.
	internal static readonly List<TwoButtonWindow> open = new List<TwoButtonWindow>();

	public static TwoButtonWindow GetLastWindow() {
		return open.LastOrDefault();
	}
}

public class TwoButtonWindow {
	Action ok;
	Action cancel;

	public static void Show(string title, string text, string buttonOk, string buttonCancel, Action ok, Action cancel, WindowType type) {
		Windows.open.Add(new TwoButtonWindow { ok = ok, cancel = cancel });
		Debug.Log(string.Format("[{0}] {1} [{2}] [{3}]", title, text, buttonOk, buttonCancel));
	}

	// The two buttons, as their onClick calls them.
	public void OnOkClick() {
		Press(ok);
	}

	public void OnCancelClick() {
		Press(cancel);
	}

	void Press(Action callback) {
		// The action runs before Hide, so a window the action opens is pushed while this one is
		// still listed, and removing this one leaves the new one on top.
		if (callback != null) callback();
		Hide(0);
	}

	public void Hide(float delay) {
		Windows.open.Remove(this);
	}
}
