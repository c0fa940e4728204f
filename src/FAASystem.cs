using UnityEngine;

/// <summary>
/// Analytics: every event goes to Flurry and, as an app event, to Facebook.
/// </summary>
public class FAASystem : MonoBehaviour
{
  public void SetUserInfo(string userId)
  {
    FlurryAnalytics.SetUserId(userId);
  }

  public void LogEvent(string eventName, FAA.EventParameters parameters)
  {
    FlurryAnalytics.LogEvent(eventName, parameters);
    FacebookCC.comp.LogEvent(eventName, parameters);
  }
}
