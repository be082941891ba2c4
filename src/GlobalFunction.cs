/*
 * Helpers that the scenes call: ad display through the ShowAdmob singleton, the screenshot path
 * and its writer, and analytics events through FirebaseAnalytics.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using Firebase.Analytics;

/// <summary>
/// Ads, share screenshot and analytics helpers; the ad calls do nothing where no ShowAdmob exists.
/// </summary>
public static class GlobalFunction {
    /// <summary>
    /// Serializable, so a field of this type shows in the Inspector as a UnityEvent with an int
    /// argument.
    /// </summary>
    [Serializable]
    public class IntEvent : UnityEvent<int> {
    }

    public static string screenShotPath {
        // There is one fixed file under persistentDataPath; clickedShareOnMap1Editor overwrites it
        // on each call.
        get { return Path.Combine(Application.persistentDataPath, "screenshot.png"); }
    }

    public static void showIntersitialAds() {
        if (ShowAdmob.Instance != null) {
            ShowAdmob.Instance.ShowInterstitial();
        }
    }

    public static void showAds(bool show) {
        if (ShowAdmob.Instance == null) return;
        if (show) {
            ShowAdmob.Instance.showBanner();
        }
        else {
            ShowAdmob.Instance.hideBanner();
        }
    }

    public static void showmyad() {
        showAds(true);
    }

    public static void clickedShareOnMap1Editor(Texture2D tex) {
        File.WriteAllBytes(screenShotPath, tex.EncodeToPNG());
    }

    public static void clickedShareOnGamePlay() {
        FirebaseAnalytics.LogEvent("clickedShareOnGamePlay");
    }

    public static void Map1EditorInitializeLevel() {
        FirebaseAnalytics.LogEvent("Map1EditorInitializeLevel");
    }
}
