/*
 * Two small EDN helpers for building args maps: dropping entries with null values and turning a
 * sequence into an EDN vector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.PullAPI
{
    public static class ExtendEdn
    {
        public static IEnumerable<Tuple<Edn, Edn>> FilterNullValue(this IEnumerable<Tuple<Edn, Edn>> raw)
        {
            // Lazy filter that removes pairs whose value is null. Callers call ToArray before
            // passing the result to MapOf.
            return raw.Where(kv => kv.Item2 != null);
        }

        public static EVector ToVector(this IEnumerable<Edn> raw)
        {
            // Null input returns null instead of an empty vector, so FilterNullValue can then drop
            // the entry.
            return raw == null ? null : Edn.VecOf(raw.ToArray()) as EVector;
        }
    }
}
