// Stand-in for the phone around the game: what the plug-ins show over it (toasts, alerts, banners,
// videos, web pages) and the sounds it plays. The start prints it; the tests read it.
using System;
using System.Collections.Generic;

namespace StandIns
{
    public static class Device
    {
        public static List<string> log = new List<string>();
        public static event Action<string> onLog;
        public static SortedDictionary<string, string> overlays = new SortedDictionary<string, string>();
        /// <summary>Set while a video that the person may close early is playing.</summary>
        public static Action closeVideo;
        static string[] alertButtons;
        static Action<string> alertPressed;

        public static void Log(string kind, string text)
        {
            string line = kind + ": " + text;
            log.Add(line);
            if (onLog != null) onLog(line);
        }

        /// <summary>Puts something over the game (a banner, a video, a page), or takes it away with null.</summary>
        public static void Overlay(string slot, string text)
        {
            if (text == null) overlays.Remove(slot);
            else overlays[slot] = text;
            Log(slot, text ?? "closed");
        }

        public static void Alert(string title, string message, string[] buttons, Action<string> pressed)
        {
            alertButtons = buttons;
            alertPressed = pressed;
            Overlay("alert", title + " - " + message + " [" + string.Join("] [", buttons) + "]");
        }

        /// <summary>The person presses a button of the open alert.</summary>
        public static bool Press(string button)
        {
            if (alertButtons == null || Array.IndexOf(alertButtons, button) < 0) return false;
            Action<string> pressed = alertPressed;
            alertButtons = null;
            alertPressed = null;
            Overlay("alert", null);
            pressed(button);
            return true;
        }
    }
}
