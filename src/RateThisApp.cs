/*
 * Shows a rate-this-app prompt and turns the user's answer into two static events, onRateNowOk and
 * onRateNowCancel. Start waits for ConfigHandler, reads the review URL and the localized title and
 * message, then subscribes to native messages and to Android alert events, which all raise the
 * same two events. RateNow uses the title and message, so it should run only after Start has
 * finished.
 */
using UnityEngine;
using System.Collections;

public class RateThisApp : MonoBehaviour
{
  // Singleton instance 
  public static RateThisApp instance
  {
    get { return m_Instance; }
  }

  /// <summary>
  /// Starting each event with an empty handler lets the code invoke it without a null check.
  /// </summary>
  public static event System.Action onRateNowOk = () => { };
  public static event System.Action onRateNowCancel = () => { };

  string m_Url;
  string m_Title;
  string m_Message;
  int m_LaunchCount;
  int m_HoursBetweenPrompts;
  static RateThisApp m_Instance;

  void Awake()
  {
    // Store reference 
    m_Instance = this;
  }

  IEnumerator Start()
  {
    // first make sure the config is ready
    yield return StartCoroutine(Dravevia.ConfigHandler.WaitUntilReady());

    // Store config values
    NativeMessageHandler.onMessage += HandleNativeMessage;
    var key = "iTunesReviewURL.Free";

    m_Url = Dravevia.ConfigHandler.GetString(key);
    m_Title = Dravevia.TextHandler.GetString("ratethisappMess");
    m_Message = Dravevia.TextHandler.GetString("ratethisappdescMess");

    //These will call the same functions as the iOS ones
    Prime31.EtceteraAndroidManager.alertButtonClickedEvent += (string s) =>
    {
      // Button labels are matched exactly; any label other than "Cancel" or "OK!" raises neither
      // event.
      if (s == "Cancel")
      {
        onRateNowCancel();
      }
      else if (s == "OK!")
      {
        onRateNowOk();
      }
    };

    // Opening the store for a review is treated the same as pressing OK.
    Prime31.EtceteraAndroidManager.askForReviewWillOpenMarketEvent += () =>
    {
      onRateNowOk();
    };
  }

  public void RateNow()
  {
    if (AndroidUtils.isAmazonBuild)
    {
      Prime31.EtceteraAndroid.askForReviewNow(m_Title, m_Message, true);
    }
    else
    {
      Prime31.EtceteraAndroid.askForReviewNow(m_Title, m_Message, false);
    }
  }

  /// <summary>
  /// Calls to AutoRate are compiled away unless the AUTO_RATE symbol is defined, and even then it
  /// prompts only when isAmazonBuild is set.
  /// </summary>
  [System.Diagnostics.Conditional("AUTO_RATE")]
  void AutoRate()
  {
    if (AndroidUtils.isAmazonBuild)
    {
      m_LaunchCount = Dravevia.ConfigHandler.GetInt("iOSRateThisApp", 0);
      m_HoursBetweenPrompts = Dravevia.ConfigHandler.GetInt("iOSRateThisApp", 1);
      Prime31.EtceteraAndroid.askForReview(m_LaunchCount, 0, m_HoursBetweenPrompts, m_Title, m_Message, true);
    }
  }

  /// <summary>
  /// Any other native message is ignored.
  /// </summary>
  void HandleNativeMessage(string message)
  {
    if (message == "IOS_RATENOW_CANCEL")
    {
      onRateNowCancel();
    }
    else if (message == "IOS_RATENOW_OK")
    {
      onRateNowOk();
    }
  }
}
