/*
 * Wraps analytics reporting in typed static helpers. The entrance helpers pick the home or room
 * variant of an event from inHome and send the game and bet as strings. The prop-guide helpers
 * take an untyped server object, read its game type and bet count through DataConverter and send
 * them after the guide text. For example, inHome false with a bet of 500 reports
 * RoomClickEntranceServer with the game name and "500".
 */
using Common;
using Components.GameEntrance;
using Nornerio.CoreData.Games;

namespace Home
{
    public class GAImportHome : GA
    {
        public static void ClickEntranceServer(bool inHome, ServerGameType game, long bet)
            => Report(inHome ? GADesigns.HomeClickEntranceServer : GADesigns.RoomClickEntranceServer, game.ToString(), bet.ToString());
        public static void ClickEntranceGame(bool inHome, ServerGameType game)
            => Report(inHome ? GADesigns.HomeClickEntranceGame : GADesigns.RoomClickEntranceGame, game.ToString());
        public static void ClickEntranceMoreGame(bool inHome)
            => Report(inHome ? GADesigns.HomeClickEntranceMoreGame : GADesigns.RoomClickEntranceMoreGame);
        public static void ClickEntranceMoreServer(bool inHome, ServerGameType game)
            => Report(inHome ? GADesigns.HomeClickEntranceMoreServer : GADesigns.RoomClickEntranceMoreServer, game.ToString());
        /// <summary>
        /// The three prop-guide helpers share this parameter order: guide, game type converted to
        /// ServerGameType, then bet count.
        /// </summary>
        public static void ShowEntrancePropGuide(object server, string guide)
            => Report(GADesigns.HomeShowEntrancePropGuide, new string[] { guide, ExtendServerGameType.ToServerGameType(DataConverter.GetFieldGameType(server)).ToString(), DataConverter.GetFieldBetCount(server).ToString() });
        public static void ReactEntrancePropGuide(object server, string guide)
            => Report(GADesigns.HomeReactEntrancePropGuide, new string[] { guide, ExtendServerGameType.ToServerGameType(DataConverter.GetFieldGameType(server)).ToString(), DataConverter.GetFieldBetCount(server).ToString() });
        public static void IgnoreJumpEntranceFromGuide(object server, string guide)
            => Report(GADesigns.HomeIgnoreJumpEntranceFromGuide, new string[] { guide, ExtendServerGameType.ToServerGameType(DataConverter.GetFieldGameType(server)).ToString(), DataConverter.GetFieldBetCount(server).ToString() });
    }
}
