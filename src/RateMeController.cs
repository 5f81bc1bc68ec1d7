/*
 * Tracks app launches and a stored opt-out flag in PlayerPrefs, and runs a rate-the-app dialog
 * flow. StartShow asks RateMeDelegate.CanRate with the flag and launch count before calling
 * ForceShow. ForceShow chains windows: "yes" grants gold and then offers the store link, while
 * "no" offers a support mail window.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using ObreDor;
using UnityEngine;

public class RateMeController : InstanceBehaviour
{
    private const string RATE_CANCELLED = "rateCancelled";
    public RateMeDelegate rateMeDelegate;
    static bool showed;
    static int callCount;

    public static bool RateCancelled
    {
        get
        {
            // Any stored value above zero counts as cancelled; a missing key reads as 0, which
            // means not cancelled.
            return PlayerPrefs.GetInt(RATE_CANCELLED, 0) > 0;
        }
    }

    public static int LaunchCount
    {
        get
        {
            return PlayerPrefs.GetInt("OpenCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("OpenCount", value);
        }
    }

    public static string Url
    {
        get
        {
            return BundleUtilities.BundleLink;
        }
    }

    void Start()
    {
        // Each Start of an instance counts one launch, and the count persists through PlayerPrefs.
        LaunchCount++;
    }

    public static void Decline()
    {
        PlayerPrefs.SetInt(RATE_CANCELLED, 1);
    }


    public static bool CanShow()
    {
        return RateMeDelegate.CanRate(RateCancelled, LaunchCount);
    }

    public static void StartShow()
    {
        callCount++;
        if (!CanShow())
        {
            return;
        }
        ForceShow();
    }

    public static void ForceShow()
    {
        TwoButtonWindow.Show(string.Empty,
            Localization.Get("RateQuestion"),
            Localization.Get("YesKey"),
            Localization.Get("NoKey"),
            delegate
            {
                var pi = InstancePool.Get<PlayerInfo>();
                // The 30 gold is granted on "yes", before the player opens the store link.
                pi.Gold += 30;
                // Both buttons of this follow-up window lead to Decline, because OpenURL calls it
                // too, so the prompt is not offered again either way.
                TwoButtonWindow.Show(Localization.Get("ThankYouShortKey")
                    + '\n' + Localization.Get("LoyalMoneyKey"), Localization.Get("RateAskKey"),
                    Localization.Get("RateKey"), Localization.Get("CancelKey"),
                    OpenURL, Decline, WindowType.OkCancel);
            },
            delegate
            {
                TwoButtonWindow.Show(Localization.Get("MailToSupportCaption"),
                    Localization.Get("MailToSupportKey") + "?", 
                    Localization.Get("SupportKey"),
                    Localization.Get("CancelKey"),
                    SendMailButton.ClickHandler, null, WindowType.OkCancel);
            }, WindowType.OkCancel
        );
        showed = true;
    }

    public static void OpenURL()
    {
        Decline();
        Application.OpenURL(Url);
    }
}
