using System.Collections.Generic;
using System.Linq;

namespace GameBase
{
    public static partial class SysImport
    {
        /// <summary>The entries as key, kvSplit, value, joined by itemSplit; empty for none or null.</summary>
        public static string printDict(Dictionary<string, string> dict, string kvSplit, string itemSplit)
        {
            return dict == null ? string.Empty : string.Join(itemSplit, dict.Select(kv => kv.Key + kvSplit + kv.Value));
        }
    }
}
