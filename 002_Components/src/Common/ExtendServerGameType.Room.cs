using System;
using clojure.lang;
using Nornerio.CoreData.Games;

namespace Common
{
    /// <summary>The client system's game types as the app's: the server's type, the room's, the game's sign.</summary>
    public static partial class ExtendServerGameType
    {
        /// <summary>The server game type of a keyword (:gd, :big-two): its name without dashes; NoneType for no such type.</summary>
        public static ServerGameType ToServerGameType(this Keyword gameType)
        {
            var name = gameType?.Name.Replace("-", "");
            if (name != null && name.Length > 0 && char.IsDigit(name[0])) name = "Type" + name;
            return name != null && Enum.TryParse(name, true, out ServerGameType type) ? type : ServerGameType.NoneType;
        }

        public static GameType ToGameType(this ServerGameType type) => type switch
        {
            ServerGameType.gd => GameType.GuanDan3D,
            ServerGameType.bigtwo => GameType.BigTwo3D,
            _ => GameType.None,
        };

        /// <summary>The sign of the game the room shows ("3DGD", "3DCDD"); null for a game of no room.</summary>
        public static string ToGameSign(this ServerGameType type) => type switch
        {
            ServerGameType.gd => "3DGD",
            ServerGameType.bigtwo => "3DCDD",
            _ => null,
        };
    }
}
