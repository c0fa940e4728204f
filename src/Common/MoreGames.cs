/*
 * Downloads a list of game lines for a config and, when asked, builds a panel over the game
 * showing that list with a close button. Load creates one host object that survives scene loads
 * and starts the download; the outcome raises onLoadSucceeded or onLoadFailed. Show needs a loaded
 * list and no open panel. Close, wired to the panel's button, destroys the panel and raises
 * onClose.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Common
{
  /// <summary>
  /// Cross-promotion: loads the maker's list of games for a config and shows it over the game until
  /// the person closes it.
  /// </summary>
  public class MoreGames : MonoBehaviour
  {
    public class Config
    {
      public bool live;
      public string gameId;
      public SystemLanguage language = SystemLanguage.English;
      public Color backgroundColor = Color.grey;
    }

    /// <summary>
    /// Where the lists of games are, with a live/ and a test/ folder; set by the program.
    /// </summary>
    public static string address;

    public static event Action onLoadSucceeded;
    public static event Action onLoadFailed;
    public static event Action onClose;

    static MoreGames instance;
    static Config config;
    static List<string> games;
    GameObject panel;

    public static void Load(Config config)
    {
      MoreGames.config = config;
      if (instance == null)
      {
        instance = new GameObject("MoreGames", typeof(MoreGames)).GetComponent<MoreGames>();
        DontDestroyOnLoad(instance.gameObject);
      }
      instance.StartCoroutine(instance.LoadCR());
    }

    IEnumerator LoadCR()
    {
      // For gameId "puzzle", English and live false, this asks for address +
      // "test/puzzle_English.txt"; the language enum contributes its name.
      WWW www = new WWW(address + (config.live ? "live/" : "test/") + config.gameId + "_" + config.language + ".txt");
      yield return www;

      // Reset first, so a failed reload leaves no list and Show then does nothing.
      games = null;
      if (string.IsNullOrEmpty(www.error))
      {
        games = new List<string>(Dravevia.TextUtils.Lines(www.text.Trim()));
      }

      if (games != null && onLoadSucceeded != null) onLoadSucceeded();
      if (games == null && onLoadFailed != null) onLoadFailed();
    }

    public static bool IsVisible()
    {
      return instance != null && instance.panel != null;
    }

    public static void Show()
    {
      // Called before a successful load, or while a panel is open, this does nothing; it also
      // relies on Load having set config and instance.
      if (games == null || IsVisible()) return;

      GameObject panel = new GameObject("MoreGamesPanel", typeof(Image));
      panel.GetComponent<Image>().color = config.backgroundColor;
      panel.transform.SetParent(instance.transform, false);

      GameObject list = new GameObject("MoreGamesList", typeof(Text));
      list.GetComponent<Text>().text = string.Join("\n", games.ToArray());
      list.transform.SetParent(panel.transform, false);

      GameObject close = new GameObject("MoreGamesClose", typeof(Image), typeof(Button));
      close.GetComponent<Button>().onClick.AddListener(instance.Close);
      close.transform.SetParent(panel.transform, false);

      instance.panel = panel;
    }

    void Close()
    {
      Destroy(panel);
      panel = null;
      if (onClose != null) onClose();
    }
  }
}
