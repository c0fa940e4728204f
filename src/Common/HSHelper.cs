/*
 * Stores tags as an array under "hs-tags"; calling this twice on one dictionary throws, because
 * Add rejects a duplicate key.
 */
using System.Collections.Generic;

namespace Common
{
  public static class HSHelper
  {
    public static void AddTags(Dictionary<string, object> meta, params string[] tags)
    {
      meta.Add("hs-tags", tags);
    }

    public static void AddTags(Dictionary<string, object> meta, List<string> tags)
    {
      meta.Add("hs-tags", tags.ToArray());
    }
  }
}
