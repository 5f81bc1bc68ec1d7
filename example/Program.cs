// Does Unity's part for the game's scripts: one scene object with them on it, "Start" sent to it,
// then the player's clicks on the top window's two buttons, read as "ok" and "cancel" lines.
using System;
using UnityEngine;

var scene = new GameObject();
scene.AddComponent<WellalorConfig>();
scene.AddComponent<InterstitialAdsManager>().admobKey = "admob-interstitial";
scene.AddComponent<ActualVersionChecker>();
scene.AddComponent<RateMeController>();
scene.SendMessage("Start");

string click;
while ((click = Console.ReadLine()) != null) {
	var window = Windows.GetLastWindow();
	if (window == null) Debug.Log("No window is open");
	else if (click == "ok") window.OnOkClick();
	else if (click == "cancel") window.OnCancelClick();
}
