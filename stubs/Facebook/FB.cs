// Stand-in for the Facebook SDK for Unity (Facebook.Unity): init, sharing a link (recorded, then
// answered with a result) and app events (recorded).
using System;
using System.Collections.Generic;
using StandIns;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IShareResult : IResult { }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static List<string> sharedLinks = new List<string>();
        public static List<string> appEvents = new List<string>();

        /// <summary>
        /// This stub initialises at once and takes no callbacks, unlike the SDK's FB.Init, which
        /// finishes asynchronously.
        /// </summary>
        public static void Init() { IsInitialized = true; }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            sharedLinks.Add(contentURL.ToString());
            Device.Overlay("facebook", "Share " + contentURL);
            Engine.After(1f, () =>
            {
                Device.Overlay("facebook", null);
                var result = new ShareResult { RawResult = "{\"postId\":\"" + sharedLinks.Count + "\"}" };
                if (!IsInitialized) result = new ShareResult { Error = "FB.Init() has not been called" };
                if (callback != null) callback(result);
            });
        }

        /// <summary>
        /// This stub only records app events, while the SDK sends them to Facebook.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            appEvents.Add(logEvent + " " + valueToSum + " " + Newtonsoft.Json.JsonConvert.SerializeObject(parameters));
        }

        sealed class ShareResult : IShareResult
        {
            public string Error { get; set; }
            public bool Cancelled { get; set; }
            public string RawResult { get; set; }
        }
    }
}
