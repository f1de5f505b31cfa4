namespace GameBase
{
    public enum TNetState
    {
        nsNone,
        nsConnected,
        nsConnectFailed,
        nsDisconnected,
    }

    /// <summary>A net state of the connection and the text that explains it.</summary>
    public struct TNetStateInfo
    {
        public TNetState state;
        public string info;
    }
}
