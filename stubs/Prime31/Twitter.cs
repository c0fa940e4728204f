// Stand-in for Prime31's Twitter plug-in for Android: the login dialog signs the person in, and
// status updates are recorded with their text and image.
using System;
using System.Collections.Generic;
using StandIns;
using UnityEngine;

namespace Prime31
{
    public static class TwitterAndroid
    {
        public static List<KeyValuePair<string, byte[]>> posted = new List<KeyValuePair<string, byte[]>>();
        static string user;

        /// <summary>
        /// This stub ignores the keys, and its login dialog always succeeds as "player", so
        /// loginFailedEvent is never raised.
        /// </summary>
        public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme) { }

        public static bool isLoggedIn() { return user != null; }

        public static void showLoginDialog(bool useExternalBrowserForAuthentication)
        {
            Device.Overlay("twitter", "Sign in to Twitter");
            Engine.After(1f, () =>
            {
                user = "player";
                Device.Overlay("twitter", null);
                TwitterManager.loginSucceededEvent?.Invoke(user);
            });
        }

        /// <summary>
        /// This stub posts nothing to Twitter and only records the status.
        /// </summary>
        public static void postStatusUpdate(string status, byte[] image)
        {
            if (user == null)
            {
                TwitterManager.requestDidFailEvent?.Invoke("not logged in");
                return;
            }
            posted.Add(new KeyValuePair<string, byte[]>(status, image));
            Device.Log("tweet", status.Replace("\n", " ").Replace("\r", "") + (image != null && image.Length > 0 ? " [image]" : ""));
            Engine.After(0.5f, () => TwitterManager.requestDidFinishEvent?.Invoke(status));
        }
    }

    public static class TwitterManager
    {
        public static Action<string> loginSucceededEvent;
        public static Action<string> loginFailedEvent;
        public static Action<object> requestDidFinishEvent;
        public static Action<string> requestDidFailEvent;
    }
}
