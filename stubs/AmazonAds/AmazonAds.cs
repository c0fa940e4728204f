// Stand-in for the Amazon Mobile Ads SDK: a banner loads on a later frame, shows, and reports it.
using System;
using StandIns;
using UnityEngine;

public static class AmazonAds
{
    public static void LoadBanner(bool top, Action<bool> loaded)
    {
        Engine.After(0.5f, () =>
        {
            Device.Overlay("banner", "Amazon banner, " + (top ? "top" : "bottom"));
            loaded(true);
        });
    }

    public static void RemoveBanner() { Device.Overlay("banner", null); }
}
