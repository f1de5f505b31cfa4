using System;
using System.Collections.Generic;
using Components.PerspectiveBalance;

namespace GameBase
{
    public partial class RoomCommDataBase
    {
        /// <summary>The view seat of each player of the room, by user name.</summary>
        public readonly Dictionary<string, TSeatType> viewSeats = new Dictionary<string, TSeatType>();

        /// <summary>The player's view seat; the own seat (0) for a name not seated.</summary>
        public TSeatType GetViewSeatIndex(string username) =>
            username != null && viewSeats.TryGetValue(username, out var seat) ? seat : new TSeatType(0);

        /// <summary>The next-game choice a balance offers; onChosen gets true for the next game.</summary>
        public static NextGameModel BuildNextGameModel(bool canNextGame, Action<bool> onChosen, bool countdown, bool autoNext) =>
            new NextGameModel { canNextGame = canNextGame, onChosen = onChosen, countdown = countdown, autoNext = autoNext };
    }
}
