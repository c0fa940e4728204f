using System.Collections.Generic;

namespace FAA
{
  /// <summary>
  /// Analytics event parameters; values are kept as strings, as the analytics services take them.
  /// </summary>
  public class EventParameters : Dictionary<string, string>
  {
    public void Add(string key, int value)
    {
      Add(key, value.ToString());
    }
  }
}
