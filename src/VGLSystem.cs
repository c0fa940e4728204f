using UnityEngine;
using System;

/// <summary>
/// Vungle video adverts. onAdPlayed reports the percentage of each advert that was watched.
/// </summary>
public class VGLSystem : MonoBehaviour
{
  public static event Action<int> onAdPlayed;

  public void Init(string userId, VGL.Gender gender)
  {
    Init(userId, gender, 0);
  }

  public void Init(string userId, VGL.Gender gender, int age)
  {
    Vungle.onAdFinishedEvent += (int percentWatched) =>
    {
      if (onAdPlayed != null)
      {
        onAdPlayed(percentWatched);
      }
    };
    Vungle.init(userId, (int)gender, age);
  }

  public bool IsAdAvailable()
  {
    return Vungle.isAdvertAvailable();
  }

  public void ShowAd(VGL.AdType adType)
  {
    Vungle.playAd(adType == VGL.AdType.Incentivised);
  }
}
