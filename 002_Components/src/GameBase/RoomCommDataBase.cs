namespace GameBase
{
    /// <summary>The data a room comm and its listeners start with.</summary>
    public partial class RoomCommDataBase
    {
        public TGameServerBase serverInfo;
    }
}
