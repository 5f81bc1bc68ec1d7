// Stand-in for the AdMob interstitial service: no ad network is reached. An ad is ready once
// loaded with a key; showing it writes it to the log, closes it at once and loads the next.
using System;
using UnityEngine;

public class AdmobInterstitialAds : IInterstitialAds {
	readonly string key;

	public AdmobInterstitialAds(string key) {
		this.key = key;
	}

	public bool CanShow() {
		return !string.IsNullOrEmpty(key);
	}

	public void Show(Action callback) {
		Debug.Log("Interstitial ad " + key + " shown and closed");
		callback?.Invoke();
	}
}
