namespace GameBase
{
    /// <summary>A game's part of a room comm: its handlers and its share of the comm's data.</summary>
    public interface IRoomComListener
    {
        void registerMsgProcs(DispatchMessage dispatcher);
        void setCommData(RoomCommDataBase data);
    }
}
