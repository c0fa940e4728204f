// Stand-in for the Vungle ad SDK: an ad loads when asked and, when played, reports the share of it
// that was watched: all of it, unless the person closes it first.
using System;
using StandIns;
using UnityEngine;

public static class Vungle
{
    public const float videoSeconds = 5f;
    public static Action<int> onAdFinishedEvent;
    static bool initialised, adReady;

    public static void init(string userId, int gender, int age)
    {
        initialised = true;
        Load();
    }

    static void Load() { Engine.After(1f, () => adReady = initialised); }

    public static bool isAdvertAvailable() { return adReady; }

    public static void playAd(bool incentivized)
    {
        if (!adReady) return;
        adReady = false;
        float started = Time.time;
        bool finished = false;
        Action<int> finish = percent =>
        {
            if (finished) return;
            finished = true;
            Device.closeVideo = null;
            Device.Overlay("video", null);
            onAdFinishedEvent?.Invoke(percent);
            Load();
        };
        Device.Overlay("video", "Vungle " + (incentivized ? "rewarded " : "") + "video");
        Device.closeVideo = () => finish((int)(100 * (Time.time - started) / videoSeconds));
        Engine.After(videoSeconds, () => finish(100));
    }
}
