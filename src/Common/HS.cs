/*
 * Wraps the Helpshift SDK in one MonoBehaviour that is created after the first scene loads and is
 * kept across scene changes. Start fetches and installs the SDK, and every public method except
 * the obsolete count getter then goes through the sdk field, so they need Start to have run first.
 * The four Show methods pick an SDK overload from which of metadata and CustomConfig were passed;
 * when a config is present, both are merged into one dictionary. The lower-case methods that take
 * one string are not called in this code, so they are reached by name, as Unity messages are; they
 * update session state or parse counts and raise the static events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Common
{
  public class HS : MonoBehaviour 
  {


    #region Game object name
    /// <summary>
    /// Name given to the GameObject that AfterSceneLoad creates to host this component.
    /// </summary>
    const string GameObjectName = "[HS (Helpshift)]";
    #endregion

    #region Custom config class
    /// <summary>
    /// Options that CreateDictionary turns into SDK keys, with each bool sent as the string "yes"
    /// or "no".
    /// </summary>
    public class CustomConfig
    {
      public enum ContactUs
      {
        Always,
        Never,
        AfterViewingFAQs,
        AfterMarkingAnswerUnhelpful
      };

      /// <summary>
      /// Has no initializer, so it defaults to Always, the first enum value.
      /// </summary>
      public ContactUs contactUs;
      /// <summary>
      /// This flag and the next two default to true; every other bool here defaults to false.
      /// </summary>
      public bool enableFullPrivacy = true;
      public bool showConversationResolutionQuestion = true;
      public bool showThanksAlert = true;
      public bool gotoConversationAfterContactUs;
      public bool presentFullScreenOniPad;                  
      public bool requireEmail;
      public bool hideNameAndEmail;

      /// <summary>
      /// Sent only when non-empty; null or "" adds no key.
      /// </summary>
      public string conversationPrefillText;
      public bool showSearchOnNewConversation;
    }
    #endregion

    #region Events
    /// <summary>
    /// These events are static, so subscribers need no instance; only the callback methods below
    /// raise them.
    /// </summary>
    public static event Action OnSessionBeganEvent;
    public static event Action OnSessionEndedEvent;
    public static event Action<int> OnReceivedUnreadMessageCountEvent;
    public static event Action<int> OnReceivedInAppNotificationCountEvent;
    #endregion

    #region Statics
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; AfterSceneLoad reads it to decide whether to create
    /// an object.
    /// </summary>
    public static HS Instance { get; private set; }
    #endregion

    #region Properties
    /// <summary>
    /// True from the session-began callback until the session-ended callback.
    /// </summary>
    public bool IsSessionActive { get; private set; }
    #endregion

    #region Member variables
    /// <summary>
    /// Null until Start assigns it.
    /// </summary>
    private Helpshift.HelpshiftSdk sdk;
    #endregion

    #region MonoBehaviour methods
    /// <summary>
    /// Overwrites Instance without checking for an existing one, so the most recently awakened HS
    /// wins.
    /// </summary>
    void Awake()
    {
      Instance = this;
      IsSessionActive = false;
      // Keeps this object, and so the installed sdk and the callback receiver, alive across scene
      // loads.
      UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }

    void OnDestroy()
    {
      Instance = null;
    }

    // Use this for initialization
    void Start()
    {
      // The SDK is fetched and installed before any public call can use it, as long as callers
      // wait until Start has run.
      sdk = Helpshift.HelpshiftSdk.getInstance();
      sdk.install();
    }
    #endregion

    #region Initialization
    public void SetNameAndEmail(string name, string email)
    {
      sdk.setNameAndEmail(name, email);
    }

    public void SetUserIdentifier(string id)
    {
      sdk.setUserIdentifier(id);
    }
    #endregion

    #region Actions
    /// <summary>
    /// Neither argument calls the plain overload, and metadata alone calls the WithMeta overload.
    /// Any non-null config, with or without metadata, builds a merged dictionary; with a config and
    /// no metadata, that dictionary holds only config keys.
    /// </summary>
    public void ShowFAQs(Dictionary<string, object> meta = null, CustomConfig customConfig = null)
    {
      // No meta dictionary or custom configuration
      if (meta == null && customConfig == null)
      {
        sdk.showFAQs();
      }
      else if (meta != null && customConfig == null)
      {
        sdk.showFAQsWithMeta(meta);
      }
      else
      {
        Dictionary<string, object> dictionary = CreateDictionary(meta, customConfig);
        sdk.showFAQs(dictionary);
      }

    }

    /// <summary>
    /// Same three-way choice as ShowFAQs, with the section id passed through in every branch.
    /// </summary>
    public void ShowFAQSection(string id, Dictionary<string, object> meta = null, CustomConfig customConfig = null)
    {
      // No meta dictionary or custom configuration
      if (meta == null && customConfig == null)
      {
        sdk.showFAQSection(id);
      }
      else if (meta != null && customConfig == null)
      {
        sdk.showFAQSectionWithMeta(id, meta);
      }
      else
      {
        Dictionary<string, object> dictionary = CreateDictionary(meta, customConfig);
        sdk.showFAQSection(id, dictionary);
      }
    }

    /// <summary>
    /// Same three-way choice as ShowFAQs, with the FAQ id passed through in every branch.
    /// </summary>
    public void ShowSingleFAQ(string id, Dictionary<string, object> meta = null, CustomConfig customConfig = null)
    {
      // No meta dictionary or custom configuration
      if (meta == null && customConfig == null)
      {
        sdk.showSingleFAQ(id);
      }
      else if (meta != null && customConfig == null)
      {
        sdk.showSingleFAQWithMeta(id, meta);
      }
      else
      {
        Dictionary<string, object> dictionary = CreateDictionary(meta, customConfig);
        sdk.showSingleFAQ(id, dictionary);
      }
    }

    /// <summary>
    /// Same three-way choice as ShowFAQs, opening a conversation instead.
    /// </summary>
    public void ShowConversation(Dictionary<string, object> meta = null, CustomConfig customConfig = null)
    {
      // No meta dictionary or custom configuration
      if (meta == null && customConfig == null)
      {
        sdk.showConversation();
      }
      else if (meta != null && customConfig == null)
      {
        sdk.showConversationWithMeta(meta);
      }
      else
      {
        Dictionary<string, object> dictionary = CreateDictionary(meta, customConfig);
        sdk.showConversation(dictionary);
      }
    }

    /// <summary>
    /// Passes metadata straight to the SDK, with no config merging and no "hs-custom-metadata"
    /// wrapping.
    /// </summary>
    public void UpdateMetaData(Dictionary<string, object> meta)
    {
      sdk.updateMetaData(meta);
    }

  /// <summary>
  /// Always returns 0 without touching the SDK; counts now arrive through
  /// OnReceivedUnreadMessageCountEvent.
  /// </summary>
  [Obsolete("Synchronous retrieval of count no longer supported. Use asynchronous method RequestUnreadMessagesCount")]
    public int GetLocalUnreadNotificationCount()
    {
      return 0;
    }

    public void RequestUnreadMessagesCount(bool local)
    {
      // local = false means to include issue updates also
      bool includeIssueUpdates = !local;
      // local true becomes includeIssueUpdates false, and local false becomes true.
      sdk.requestUnreadMessagesCount(includeIssueUpdates);
    }
    #endregion

    #region Callbacks
    /// <summary>
    /// The string argument is ignored; only the begin or end signal matters.
    /// </summary>
    void helpshiftSessionBegan(string s)
    {
      SessionBegan();
    }

    void helpshiftSessionEnded(string s)
    {
      SessionEnded();
    }

    void updateMetaData(string s)
    {
      // We don't do anything with this for now
    }

    void newConversationStarted(string s)
    {
      // We don't do anything with this for now
    }

    void userRepliedToConversation(string s)
    {
      // We don't do anything with this for now
    }

    /// <summary>
    /// Parses only when someone is subscribed. Text that does not parse is reported as 0, so "3"
    /// gives 3 while "" or "x" gives 0.
    /// </summary>
    void didReceiveUnreadMessagesCount(string s)
    {
      if (OnReceivedUnreadMessageCountEvent != null)
      {
        int value = 0;
        if (int.TryParse(s, out value))
        {
          OnReceivedUnreadMessageCountEvent(value);
        }
        else
        {
          OnReceivedUnreadMessageCountEvent(0);
        }        
      }
    }

    /// <summary>
    /// Same parsing rule as the unread count: a string that does not parse is reported as 0.
    /// </summary>
    void didReceiveInAppNotificationCount(string s)
    {
      if (OnReceivedInAppNotificationCountEvent != null)
      {
        int value = 0;
        if (int.TryParse(s, out value))
        {
          OnReceivedInAppNotificationCountEvent(value);
        }
        else
        {
          OnReceivedInAppNotificationCountEvent(0);
        }        
      }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Builds a fresh dictionary each call. The four contactUs checks are mutually exclusive, so
    /// enableContactUs is added at most once. An enum value outside the four named ones adds no
    /// enableContactUs key. From the Show methods this is reached only with a non-null config.
    /// </summary>
    private Dictionary<string, object> CreateDictionary(Dictionary<string, object> meta, CustomConfig customConfig)
    {
      Dictionary<string, object> dictionary = new Dictionary<string, object>();
      if (customConfig != null)
      {
        // Contact us
        if (customConfig.contactUs == CustomConfig.ContactUs.AfterMarkingAnswerUnhelpful)
        {
          dictionary.Add("enableContactUs", "after_marking_answer_unhelpful");
        }
        if (customConfig.contactUs == CustomConfig.ContactUs.AfterViewingFAQs)
        {
          dictionary.Add("enableContactUs", "after_viewing_faqs");
        }
        if (customConfig.contactUs == CustomConfig.ContactUs.Never)
        {
          dictionary.Add("enableContactUs", "never");
        }
        if (customConfig.contactUs == CustomConfig.ContactUs.Always)
        {
          dictionary.Add("enableContactUs", "always");
        }

        // Every bool option is always written, so the SDK receives explicit "no" values rather
        // than missing keys.
        dictionary.Add("gotoConversationAfterContactUs", customConfig.gotoConversationAfterContactUs ? "yes" : "no");
        dictionary.Add("presentFullScreenOniPad", customConfig.presentFullScreenOniPad ? "yes" : "no");
        dictionary.Add("requireEmail", customConfig.requireEmail ? "yes" : "no");
        dictionary.Add("hideNameAndEmail", customConfig.hideNameAndEmail ? "yes" : "no");
        dictionary.Add("enableFullPrivacy", customConfig.enableFullPrivacy ? "yes" : "no");
        dictionary.Add("showSearchOnNewConversation", customConfig.showSearchOnNewConversation ? "yes" : "no");
        dictionary.Add("showConversationResolutionQuestion", customConfig.showConversationResolutionQuestion ? "yes" : "no");
        dictionary.Add("showThanksAlert", customConfig.showThanksAlert ? "yes" : "no");

        // ConversationPrefillText
        if (!string.IsNullOrEmpty(customConfig.conversationPrefillText))
        {
          dictionary.Add("conversationPrefillText", customConfig.conversationPrefillText);
        }
      }

      // Meta
      if (meta != null)
      {
        // The whole metadata dictionary is nested as one value under this key, not spread into the
        // top level.
        dictionary.Add("hs-custom-metadata", meta);
      }

      return dictionary;
    }

    /// <summary>
    /// The flag is set before the event fires, so handlers already read IsSessionActive as true.
    /// </summary>
    void SessionBegan()
    {
      IsSessionActive = true;

      if (OnSessionBeganEvent != null)
      {
        OnSessionBeganEvent();
      }
    }

    /// <summary>
    /// The flag is cleared before the event fires, so handlers read IsSessionActive as false.
    /// </summary>
    void SessionEnded()
    {
      IsSessionActive = false;

      if (OnSessionEndedEvent != null)
      {
        OnSessionEndedEvent();
      }
    }

    /// <summary>
    /// The Conditional attributes remove calls to this method from builds that define neither
    /// symbol.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
    void DumpMeta(Dictionary<string, object> meta)
    {
      if (meta == null)
      {
        return;
      }

      Prime31.Utils.logObject(meta);
    }
    #endregion

    #region Creator
    /// <summary>
    /// Runs once after the first scene loads. If a scene already contained an HS, its Awake has set
    /// Instance and nothing is created. Otherwise the new object's HS component sets Instance in
    /// its own Awake.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
    static void AfterSceneLoad()
    {
      if (HS.Instance == null)
      {
        new GameObject(GameObjectName, typeof(HS));
      }
    }
    #endregion
  }

  
}
