using UnityEngine;

public class GARTAROManager : MonoBehaviour
{
  static Common.CommonGARTARO _system;
  public static Common.CommonGARTARO system { get { return _system; } }

  void Start()
  {
    #if !UNITY_EDITOR && UNITY_ANDROID
    _system = gameObject.AddComponent<AndroidGARTARO>();
    #endif
  }
}
