using UnityEngine;

public class AmazonManager : MonoBehaviour
{
  static Common.CommonAmazon _system;
  public static Common.CommonAmazon system { get { return _system; } }

  void Start()
  {
    #if !UNITY_EDITOR && UNITY_ANDROID
    _system = gameObject.AddComponent<AndroidAmazon>();
    #endif
  }
}
