using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Tapjoy placements. A dummy system is never initialised and has no placements.
/// </summary>
public class TJSystem : MonoBehaviour
{
  public bool isDummy { get; set; }
  public bool isInitialised { get; private set; }
  public bool isRequestingPlacement { get; private set; }

  Dictionary<string, TJPlacement> placements = new Dictionary<string, TJPlacement>();

  public void Init()
  {
    if (isDummy)
    {
      return;
    }
    Tapjoy.Connect(() => { isInitialised = true; });
  }

  public bool IsPlacementAvailable(string name)
  {
    TJPlacement placement;
    return placements.TryGetValue(name, out placement) && placement.isContentReady;
  }

  public void RequestPlacement(string name, Action<bool, TJPlacement> action)
  {
    if (!isInitialised)
    {
      if (action != null) action(false, null);
      return;
    }

    TJPlacement placement;
    if (!placements.TryGetValue(name, out placement))
    {
      placement = TJPlacement.Create(name);
      placements.Add(name, placement);
    }

    isRequestingPlacement = true;
    placement.RequestContent((bool success) =>
    {
      isRequestingPlacement = false;
      if (action != null) action(success, placement);
    });
  }

  /// <summary>
  /// The action gets the placement's name once its content was watched, else the reason it was not.
  /// </summary>
  public void ShowPlacement(string name, Action<string> action)
  {
    if (!IsPlacementAvailable(name))
    {
      if (action != null) action("unavailable");
      return;
    }

    placements[name].ShowContent((bool watched) =>
    {
      if (action != null) action(watched ? name : "dismissed");
    });
  }
}
