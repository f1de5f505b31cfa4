using System;

namespace Common.GameModel
{
    /// <summary>The room's quick-talk panel: on during a game, with the players one may talk to.</summary>
    public class RoomTrashTalk
    {
        public bool enable;
        public Func<string[]> players;

        public static RoomTrashTalk BuildViewModel(bool enable, Func<string[]> players) =>
            new RoomTrashTalk { enable = enable, players = players ?? Array.Empty<string> };
    }
}
