using GameBase;

namespace Common
{
    public partial class AppController
    {
        /// <summary>The game server the app joined last; a replay's is made from the record.</summary>
        public TGameServerBase JoinedServer { get; private set; }

        /// <summary>The kind of room the app joined last.</summary>
        public RoomType JoinedRoomType { get; private set; }
    }
}
