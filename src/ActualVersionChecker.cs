/*
 * At startup, compares the installed bundle version with a required version read from config under
 * a per-platform key. If the bundle is older, it shows a two-button window whose OK button opens
 * the bundle link. Both buttons hide the topmost window.
 */
using WellalorBOSS;
using System;
using UnityEngine;

public class ActualVersionChecker : MonoBehaviour
{
    private const string ACTUAL_VERSION = "ActualVersion";

    private void Start()
    {
        string key = string.Format("{0}{1}", ACTUAL_VERSION, UnityExtensions.platform);
        int actualVersion = VersionValue(WellalorConfig.Get<string>(key, "1.00"));
        int bundleVersion = VersionValue(BundleUtilities.BundleVersion);
        if (bundleVersion < actualVersion)
        {
            string title = Localization.Get("NewVersionTitleKey");
            string text = Localization.Get("NewVersionDescriptionKey");
            string buttonOk = Localization.Get("DownloadKey");
            string buttonCancel = Localization.Get("CancelKey");
            TwoButtonWindow.Show(title, text, buttonOk, buttonCancel, delegate
            {
                Application.OpenURL(BundleUtilities.BundleLink);
                Windows.GetLastWindow().Hide(0.1f);
            }, delegate
            {
                Windows.GetLastWindow().Hide(0.1f);
            }, WindowType.OkCancel);
        }
    }

    private static int VersionValue(string version)
    {
        // Dots are stripped and the remaining digits are read as one integer, so "1.05" becomes
        // 105 and "1.00" becomes 100.
        return int.Parse(version.Replace(".", string.Empty));
    }
}
