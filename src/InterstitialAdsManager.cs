/*
 * Keeps one scene-wide manager holding interstitial ad providers; the static calls go through
 * Instance, so Awake and Start must have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InterstitialAdsManager : MonoBehaviour
{
    public string supersonicKey;
    public string admobKey;
    private readonly List<IInterstitialAds> ads = new List<IInterstitialAds>();

    public static InterstitialAdsManager Instance { get; private set; }

    void Awake()
    {
        if (Instance != null)
        {
            // A second copy destroys itself so Instance keeps the first.
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    void Start()
    {
        ads.Add(new AdmobInterstitialAds(admobKey));
    }

    public static bool CanShow()
    {
        return Instance.ads.Any(ad => ad.CanShow());
    }

    public static void ShowInterstitial(Action callback)
    {
        foreach (var ad in Instance.ads)
        {
            if (!ad.CanShow())
            {
                continue;
            }

            // Only the first ready provider shows an ad; if none is ready, the callback is never
            // called.
            ad.Show(callback);
            return;
        }
    }
}
