using System;
using Robertluo;

namespace Nornerio.CoreData.Pattern.Extends
{
    /// <summary>
    /// A key and its value in an EDN map that a request builds.
    /// </summary>
    public class Pair : Tuple<Edn, Edn>
    {
        public Pair(Edn key, Edn value) : base(key, value)
        {
        }
    }
}
