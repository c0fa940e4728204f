using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class IAPManager : MonoBehaviour
{
  [Serializable]
  public class Settings
  {
    public bool             disabled = false;
    public bool             debugLogging = true;

    public override string ToString()
    {
      return string.Format("[IAPManager.Settings: {0}]", disabled);
    }
  }

  #region UNITY EVENTS
  [Serializable]
  public class OnRequestUnityEvent : UnityEvent<bool, string, IAP.ProductList> { }

  [Serializable]
  public class OnPurchaseUnityEvent : UnityEvent<IAP.PurchaseResult, string, IAP.Transaction> { }

  [Serializable]
  public class OnRestoreUnityEvent : UnityEvent<bool, string, IAP.TransactionList> { }
  #endregion

  #region INSPECTOR
  [Space(20)]
  public Settings             editor;
  public Settings             iOS;
  public Settings             android;
  public Settings             wp8;
  public Settings             w8;
  [Space(20)]
  public                      OnRequestUnityEvent onRequest;
  public                      OnPurchaseUnityEvent onPurchase;
  public                      OnRestoreUnityEvent onRestore;
  #endregion

  #region STATIC
  static IAPManager           _instance;
  static IAPSystem            _system;
  public static IAPManager    instance { get { return _instance; } }
  public static IAPSystem     system { get { return _system; } }
  #endregion

  #region UNITY
  void Awake()
  {
    _instance = this;
  }

  IEnumerator Start()
  {
    string key = null;
    Settings settings = null;
    #if UNITY_EDITOR
    key = null;
    settings = editor;
    #elif UNITY_IPHONE
    key = null;
    settings = iOS;
    #elif UNITY_ANDROID
    key = null;
    settings = android;
    #elif UNITY_WP8 && !UNITY_WP_8_1
    key = "YOUR_WP8_LICENSE_KEY";
    settings = wp8;
    #elif UNITY_WINRT || (UNITY_WP8 && UNITY_WP_8_1)
    key = null;
    settings = w8;
    #endif

    Destroy(gameObject.GetComponent<EditorIAP>());

    if (settings.disabled)
    {
      _system = gameObject.AddComponent<DummyIAP>();
    }
    else
    {
      _system = gameObject.AddComponent<UnityIAP>();
      _system.settings = settings;
    }

    _system.Init(key);

    IAPSystem.onRequest = (bool success, string error, IAP.ProductList list) =>
    {
      onRequest.Invoke(success, error, list);
    };

    IAPSystem.onPurchase = (IAP.PurchaseResult result, string error, IAP.Transaction transaction) =>
    {
      onPurchase.Invoke(result, error, transaction);
    };

    IAPSystem.onRestore = (bool success, string error, IAP.TransactionList list) =>
    {
      onRestore.Invoke(success, error, list);
    };

    yield return null;
  }
  #endregion

  #region METHODS - EXTERNAL
  #endregion

  #region METHODS - INTERNAL
  #endregion
}
