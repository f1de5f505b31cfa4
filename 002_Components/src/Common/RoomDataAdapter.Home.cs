using Nornerio.ClojureTool;

namespace Common
{
    /// <summary>
    /// The room's game as the views and controllers outside the room read it, from the client system's design
    /// context: the game shown in the room, and its field.
    /// </summary>
    public static partial class RoomDataAdapter
    {
        private static object Ctx => App.CljSystem.Context;

        /// <summary>Whether the room shows a game (a game has started there and is not finished).</summary>
        public static bool IsGameStarted => Ctx.Get(Clj.Keyword("design", "showing-game-id")) != null;

        /// <summary>Whether the room's field is a table of friends.</summary>
        public static bool IsFriendGame =>
            Ctx.Get(Clj.Keyword("design", "game-field-map")).Get(Ctx.Get(Clj.Keyword("design", "showing-game-field-id")))
                .Get(Clj.Keyword("field", "friend-game?")).CastBool(false);
    }
}
