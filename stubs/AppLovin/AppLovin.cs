// Stand-in for the AppLovin plug-in: ads load when asked and, when shown, play and then close, or are
// closed early by the person. Every step is told to the listener object by SendMessage, as the
// plug-in does.
using StandIns;
using UnityEngine;

public static class AppLovin
{
    public const float videoSeconds = 5f;
    static string listener;
    static bool initialised, interstitialReady, rewardedReady;

    /// <summary>
    /// This stub ignores the key and the logging and mute settings, while the AppLovin plug-in
    /// passes them on to its native SDK.
    /// </summary>
    public static void SetSdkKey(string key) { }
    public static void SetVerboseLoggingOn(string verbose) { }
    public static void SetMuted(string muted) { }
    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
    public static void InitializeSdk() { initialised = true; }

    static void Send(string e, float after = 0f)
    {
        Engine.After(after, () => GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", e));
    }

    static void Load(string loaded, System.Action ready)
    {
        Engine.After(1f, () =>
        {
            if (!initialised) { Send(loaded == "LOADEDINTER" ? "LOADINTERFAILED" : "LOADREWARDEDFAILED"); return; }
            ready();
            Send(loaded);
        });
    }

    public static void PreloadInterstitial() { Load("LOADEDINTER", () => interstitialReady = true); }
    public static void LoadRewardedInterstitial() { Load("LOADEDREWARDED", () => rewardedReady = true); }
    public static bool HasPreloadedInterstitial() { return interstitialReady; }
    public static bool IsIncentInterstitialReady() { return rewardedReady; }

    /// <summary>
    /// This stub ignores the x and y position, while the plug-in places the banner there.
    /// </summary>
    public static void ShowAd(float x, float y)
    {
        Device.Overlay("banner", "AppLovin banner");
        Send("DISPLAYEDBANNER");
    }

    public static void HideAd() { Device.Overlay("banner", null); }

    public static void ShowInterstitial() { ShowInterstitial(null); }

    public static void ShowInterstitial(string placement)
    {
        if (!interstitialReady) { Send("DISPLAYFAILED"); return; }
        interstitialReady = false;
        Play("AppLovin interstitial", "HIDDENINTER");
    }

    public static void ShowRewardedInterstitial() { ShowRewardedInterstitial(null); }

    public static void ShowRewardedInterstitial(string placement)
    {
        if (!rewardedReady) { Send("DISPLAYFAILED"); return; }
        rewardedReady = false;
        Play("AppLovin rewarded video", "HIDDENREWARDED");
    }

    static void Play(string what, string hidden)
    {
        bool over = false;
        System.Action<bool> end = early =>
        {
            if (over) return;
            over = true;
            Device.closeVideo = null;
            Device.Overlay("video", null);
            if (early && hidden == "HIDDENREWARDED") GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", "USERCLOSEDEARLY");
            GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", hidden);
        };
        Device.Overlay("video", what);
        Device.closeVideo = () => end(true);
        Engine.After(videoSeconds, () => end(false));
    }
}
