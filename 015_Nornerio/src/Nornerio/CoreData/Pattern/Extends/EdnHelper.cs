using System.Linq;
using Robertluo;

namespace Nornerio.CoreData.Pattern.Extends
{
    public static class EdnHelper
    {
        /// <summary>
        /// "ns/name" gives :ns/name and "name" gives :name; the first slash splits.
        /// </summary>
        public static Edn ParseKw(this string name)
        {
            var slash = name.IndexOf('/');
            return slash > 0 ? Edn.Kw(name.Substring(0, slash), name.Substring(slash + 1)) : Edn.Kw(null, name);
        }

        /// <summary>
        /// A vector of keywords, e.g. a pull vector from "user/name", "user/nick-name".
        /// </summary>
        public static Edn KwVector(this string[] names)
        {
            return Edn.VecOf(names.Select(ParseKw).ToArray());
        }

        public static Edn KwVector(string name, params string[] names)
        {
            return KwVector(names.Prepend(name).ToArray());
        }

        public static Edn ToEString(this string str)
        {
            return Edn.NewEString(str);
        }
    }
}
