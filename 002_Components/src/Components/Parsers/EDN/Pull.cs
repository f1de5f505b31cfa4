using System;
using System.Linq;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;

namespace Components.Parsers.EDN
{
    /// <summary>
    /// Pull requests in EDN.
    /// </summary>
    public static class Pull
    {
        /// <summary>
        /// The body of a pull request: one EDN map of the arguments, :op/name and :op/pull.
        /// </summary>
        public static class Payload
        {
            /// <summary>
            /// op is the operation's keyword ("team/team-info"); a null or nil pull leaves :op/pull out, and
            /// null arguments are left out.
            /// </summary>
            public static string Create(string op, Edn pull, params Pair[] args)
            {
                var entries = args.Where(a => a != null).Cast<Tuple<Edn, Edn>>().ToList();
                entries.Add(Tuple.Create(Edn.Kw("op", "name"), op.ParseKw()));
                if (pull != null && !pull.Equals(Edn.ENull)) entries.Add(Tuple.Create(Edn.Kw("op", "pull"), pull));
                return Edn.MapOf(entries.ToArray()).ToString();
            }
        }
    }
}
