/*
 * Holds inspector-set values and copies them into a MoreGames.Config when InitConfig is called.
 * The background color is copied only when setBackgroundColor is ticked; otherwise the config
 * keeps whatever color it already had.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
  public class MoreGamesDev : MonoBehaviour 
  {
    #region Editor members
    [SerializeField] bool live;
    /// <summary>
    /// Default id used unless changed in the inspector; it is copied into config.gameId unaltered.
    /// </summary>
    [SerializeField] string gameId = "occw";
    [SerializeField] SystemLanguage language = SystemLanguage.English;
    [SerializeField] bool setBackgroundColor = false;
    [SerializeField] Color backgroundColor = Color.grey;

    [Header("Editor only settings")]
    [SerializeField] bool localJson;
    [SerializeField] List<string> installedGameIds;
    #endregion

    #region Mono
    // Use this for initialization
    void Awake() 
    {

    }

    void Start() 
    {
    }
    #endregion

    #region MoreGames.Config
    public void InitConfig(MoreGames.Config config)
    {
      config.live = live;
      config.gameId = gameId;
      config.language = language;
      if (setBackgroundColor)
      {
        config.backgroundColor = backgroundColor;
      }
    }
    #endregion
  }
}
