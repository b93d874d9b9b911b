/*
 * Stores tags as a string array under "hs-tags" in a metadata dictionary, copying a list to an
 * array; a second call on one dictionary throws, since Add rejects duplicate keys.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// For Helpshift use
    /// </summary>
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
