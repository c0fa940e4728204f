// Stand-in for the Tapjoy SDK: it connects, a placement's content loads when requested, and shown
// content plays and then reports that it was watched.
using System;
using StandIns;
using UnityEngine;

public static class Tapjoy
{
    public const float videoSeconds = 5f;
    public static bool IsConnected;

    public static void Connect(Action connected)
    {
        Engine.After(1f, () =>
        {
            IsConnected = true;
            connected();
        });
    }
}

public sealed class TJPlacement
{
    public string name { get; private set; }
    public bool isContentReady { get; private set; }

    public static TJPlacement Create(string name) { return new TJPlacement { name = name }; }

    public void RequestContent(Action<bool> done)
    {
        Engine.After(1f, () =>
        {
            isContentReady = Tapjoy.IsConnected;
            done(isContentReady);
        });
    }

    public void ShowContent(Action<bool> done)
    {
        if (!isContentReady) { done(false); return; }
        isContentReady = false;
        Device.Overlay("video", "Tapjoy " + name);
        Engine.After(Tapjoy.videoSeconds, () =>
        {
            Device.Overlay("video", null);
            done(true);
        });
    }
}
