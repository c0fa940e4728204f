// Stand-in for Prime31's AdMob plug-in for Android: a banner or interstitial loads on a later frame
// and reports it through the manager's events; a shown interstitial is dismissed after a while.
using System;
using StandIns;
using UnityEngine;

namespace Prime31
{
    public enum AdMobAndroidAd { phone320x50, tablet300x250, tablet468x60, tablet728x90, smartBanner }
    public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

    public static class AdMobAndroid
    {
        static bool interstitialReady;

        /// <summary>
        /// This stub ignores the ad unit id and always loads, so failedToReceiveAdEvent is never
        /// raised.
        /// </summary>
        public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
        {
            Engine.After(0.5f, () =>
            {
                Device.Overlay("banner", "AdMob " + type + " banner, " + placement);
                AdMobAndroidManager.receivedAdEvent?.Invoke();
            });
        }

        public static void destroyBanner() { Device.Overlay("banner", null); }

        public static void requestInterstitial(string adUnitId)
        {
            Engine.After(1f, () =>
            {
                interstitialReady = true;
                AdMobAndroidManager.interstitialReceivedAdEvent?.Invoke();
            });
        }

        public static bool isInterstitialReady() { return interstitialReady; }

        /// <summary>
        /// In this stub the interstitial closes itself after five seconds, while AdMob's stays
        /// until the person dismisses it.
        /// </summary>
        public static void displayInterstitial()
        {
            if (!interstitialReady) return;
            interstitialReady = false;
            Device.Overlay("interstitial", "AdMob interstitial");
            Engine.After(5f, () =>
            {
                Device.Overlay("interstitial", null);
                AdMobAndroidManager.interstitialDismissingScreenEvent?.Invoke();
            });
        }
    }

    public static class AdMobAndroidManager
    {
        public static Action receivedAdEvent;
        public static Action<string> failedToReceiveAdEvent;
        public static Action interstitialReceivedAdEvent;
        public static Action<string> interstitialFailedToReceiveAdEvent;
        public static Action interstitialDismissingScreenEvent;
    }
}
