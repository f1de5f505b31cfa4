using Nornerio.CoreData.Games;
using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// A game at a server: where a user plays, with the table of a friend game and until when it is open.
    /// </summary>
    public class GameHyperlink : IHyperlink
    {
        [CommField("game-type")] public ServerGameType gameType;
        [CommField("server-name")] public string serverName;
        [CommField("server-table")] public ServerTable serverTable;
        /// <summary>Milliseconds; a game that does not expire has long.MaxValue.</summary>
        [CommField("expired-at")] public long expiredAt;
        [CommField("expired-tip")] public string expiredTip;
    }
}
