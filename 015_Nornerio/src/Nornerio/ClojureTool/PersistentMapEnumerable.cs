using System;
using System.Collections.Generic;
using System.Linq;
using clojure.lang;

namespace Nornerio.ClojureTool
{
    /// <summary>LINQ over a map's entries, which the runtime's maps enumerate as objects.</summary>
    public static class PersistentMapEnumerable
    {
        /// <summary>The map's first entry; null for an empty map.</summary>
        public static IMapEntry FirstOrDefault(this IPersistentMap map) => Entries(map).FirstOrDefault();

        public static IEnumerable<T> Select<T>(this IPersistentMap map, Func<IMapEntry, T> selector) => Entries(map).Select(selector);

        static IEnumerable<IMapEntry> Entries(IPersistentMap map)
        {
            if (map == null) throw new ArgumentNullException(nameof(map));
            return map.Cast<IMapEntry>();
        }
    }
}
