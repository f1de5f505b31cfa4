using System;
using System.Linq;
using clojure.lang;
using Nornerio.CoreData.Games;
using Nornerio.CoreData.Pattern.Extends;

namespace Common
{
    /// <summary>
    /// A game type of the servers as the client system's data and the game signs name it: its bind name, as a
    /// keyword or as the sign.
    /// </summary>
    public static partial class ExtendServerGameType
    {
        public static Keyword ToKeyword(ServerGameType type) => Keyword.intern(Symbol.intern(type.GetBindName()));

        /// <summary>The type the keyword names; NoneType for a keyword that names none.</summary>
        public static ServerGameType ToServerGameType(this Keyword keyword) =>
            All.FirstOrDefault(t => ToKeyword(t).Equals(keyword));

        /// <summary>The type of the game sign; NoneType for a sign of no type.</summary>
        public static ServerGameType ToServerGameType(this string gameSign) =>
            All.FirstOrDefault(t => t.ToGameSign() == gameSign);

        public static string ToGameSign(this ServerGameType type) => type.GetBindName();

        static ServerGameType[] All => (ServerGameType[])Enum.GetValues(typeof(ServerGameType));
    }
}
