/*
 * On Start, adds a TJSystem here and exposes it statically; disabled makes it a dummy.
 */
using UnityEngine;

public class TJManager : MonoBehaviour
{
  public bool                 disabled;

  static TJSystem             _system;
  public static TJSystem      system { get { return _system; } }

  void Start()
  {
    _system = gameObject.AddComponent<TJSystem>();
    _system.isDummy = disabled;
  }
}
