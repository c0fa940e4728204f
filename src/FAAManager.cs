/*
 * On Start, adds an FAASystem to this object and exposes it statically.
 */
using UnityEngine;

public class FAAManager : MonoBehaviour
{
  static FAASystem            _system;
  public static FAASystem     system { get { return _system; } }

  void Start()
  {
    _system = gameObject.AddComponent<FAASystem>();
  }
}
