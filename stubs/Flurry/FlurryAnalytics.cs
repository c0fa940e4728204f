// Stand-in for the Flurry analytics SDK: records the user id and every event with its parameters.
using System.Collections.Generic;
using System.Linq;
using StandIns;

public static class FlurryAnalytics
{
    public static string userId;
    public static List<string> events = new List<string>();

    public static void SetUserId(string id) { userId = id; }

    public static void LogEvent(string eventName, IDictionary<string, string> parameters)
    {
        string line = eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
        events.Add(line);
        Device.Log("analytics", line);
    }
}
