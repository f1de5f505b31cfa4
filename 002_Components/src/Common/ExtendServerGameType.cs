using System;
using System.Linq;
using clojure.lang;
using Nornerio.CoreData.Games;
using Nornerio.CoreData.Pattern.Extends;

namespace Common
{
    /// <summary>
    /// A game type of the servers as the client system's data, the app and the game signs name it: its bind name
    /// as a keyword, the room's game type, the game's sign and the game's name for the player.
    /// </summary>
    public static partial class ExtendServerGameType
    {
        public static Keyword ToKeyword(ServerGameType type) => Keyword.intern(Symbol.intern(type.GetBindName()));

        /// <summary>The type the keyword names (:gd, :big-two); NoneType for a keyword that names none.</summary>
        public static ServerGameType ToServerGameType(this Keyword keyword) =>
            All.FirstOrDefault(t => ToKeyword(t).Equals(keyword));

        /// <summary>The type of the game sign; NoneType for a sign of no type.</summary>
        public static ServerGameType ToServerGameType(this string gameSign) =>
            All.FirstOrDefault(t => t.ToGameSign() == gameSign);

        public static GameType ToGameType(this ServerGameType type) => type switch
        {
            ServerGameType.gd => GameType.GuanDan3D,
            ServerGameType.bigtwo => GameType.BigTwo3D,
            _ => GameType.None,
        };

        /// <summary>The sign of the game: the room's ("3DGD", "3DCDD") for a game the room shows, else the type's bind name.</summary>
        public static string ToGameSign(this ServerGameType type) => type switch
        {
            ServerGameType.gd => "3DGD",
            ServerGameType.bigtwo => "3DCDD",
            _ => type.GetBindName(),
        };

        /// <summary>The game's name for the player.</summary>
        public static string ToFriendlyName(this ServerGameType type)
        {
            switch (type)
            {
                case ServerGameType.bigtwo: return "锄大地";
                case ServerGameType.gd: return "掼蛋";
                default: return type.ToString();
            }
        }

        static ServerGameType[] All => (ServerGameType[])Enum.GetValues(typeof(ServerGameType));
    }
}
