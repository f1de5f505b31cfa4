using Common;
using GameBase;

namespace Components
{
    public partial class GameLoader
    {
        /// <summary>Joins the game of the server's field: its room opens.</summary>
        public void EnterServerGame(object server)
        {
            var gameSign = DataConverter.GetFieldGameType(server).ToServerGameType().ToGameSign();
            AppController.Instance.JoinGameServer(gameSign, new TGameServerBase(), RoomType.NORMAL, false);
        }
    }
}
