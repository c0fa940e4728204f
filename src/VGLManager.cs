/*
 * On Start, adds a VGLSystem to this object and exposes it statically.
 */
using UnityEngine;

public class VGLManager : MonoBehaviour
{
  static VGLSystem            _system;
  public static VGLSystem     system { get { return _system; } }

  void Start()
  {
    _system = gameObject.AddComponent<VGLSystem>();
  }
}
