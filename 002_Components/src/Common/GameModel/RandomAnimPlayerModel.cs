using System.Collections.Generic;

namespace Common.GameModel
{
    /// <summary>The kinds of animation the seats' avatars play at random.</summary>
    public enum RdAnimCategory
    {
        None,
        IdleInGame,
        Clever,
    }

    /// <summary>
    /// Which seats' avatars play random animations of a category; Reset stops them. The players who joined a
    /// game are remembered, as the animations of players met before are chosen from them.
    /// </summary>
    public class RandomAnimPlayerModel
    {
        /// <summary>The player's own seat only.</summary>
        public static readonly int[] Self = { 0 };

        public RdAnimCategory Category;
        public int[] ApplySeats;
        public bool Reset;

        static readonly HashSet<string> joinedBeforeClever = new HashSet<string>();
        static readonly HashSet<string> joinedBeforeGame = new HashSet<string>();

        public static void RecordPlayersJoinBeforeClever(string[] players) => joinedBeforeClever.UnionWith(players);

        public static void RecordPlayersJoinBeforeGame(string[] players) => joinedBeforeGame.UnionWith(players);

        public static bool HasJoinedBefore(string player) => joinedBeforeGame.Contains(player);
    }
}
