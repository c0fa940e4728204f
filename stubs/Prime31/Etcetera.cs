// Stand-in for Prime31's Etcetera plug-in for Android: toasts, the review alert (whose buttons the
// start can press) and local notifications, scheduled with ids and cancelled by them.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIns;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static SortedDictionary<int, string> scheduled = new SortedDictionary<int, string>();
        static int lastId;

        public static void showToast(string text, bool useShortDuration) { Device.Log("toast", text); }

        public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
        {
            Device.Alert(title, message, new[] { "OK!", "Cancel" }, button =>
            {
                if (button == "OK!")
                {
                    Device.Log("store", (isAmazonAppStore ? "Amazon Appstore" : "Google Play") + " review page opened");
                    EtceteraAndroidManager.askForReviewWillOpenMarketEvent();
                }
                else EtceteraAndroidManager.alertButtonClickedEvent(button);
            });
        }

        /// <summary>
        /// This stub ignores the launch and hour limits and opens the alert at once, while the
        /// plug-in asks only once those limits are met.
        /// </summary>
        public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
        {
            askForReviewNow(title, message, isAmazonAppStore);
        }

        /// <summary>
        /// This stub only lists notifications and never delivers them.
        /// </summary>
        public static int scheduleNotification(long secondsFromNow, string title, string text)
        {
            scheduled[++lastId] = "in " + secondsFromNow + " s: " + title + " - " + text;
            Notify();
            return lastId;
        }

        public static void cancelNotification(int notificationId)
        {
            if (scheduled.Remove(notificationId)) Notify();
        }

        static void Notify()
        {
            Device.Overlay("notifications", scheduled.Count == 0 ? null : string.Join("; ", scheduled.Select(p => "#" + p.Key + " " + p.Value)));
        }
    }

    public static class EtceteraAndroidManager
    {
        public static Action<string> alertButtonClickedEvent = delegate { };
        public static Action askForReviewWillOpenMarketEvent = delegate { };
    }

    public static class Utils
    {
        public static void logObject(object obj) { UnityEngine.Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(obj)); }
    }
}
