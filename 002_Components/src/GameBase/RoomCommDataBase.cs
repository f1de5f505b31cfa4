namespace GameBase
{
    /// <summary>The data a room comm and its listeners start with.</summary>
    public class RoomCommDataBase
    {
        public TGameServerBase serverInfo;
    }
}
