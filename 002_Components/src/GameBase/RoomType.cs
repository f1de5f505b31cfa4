namespace GameBase
{
    /// <summary>
    /// The kind of room a game runs in.
    /// </summary>
    public enum RoomType : byte
    {
        NORMAL,
        GHOST,
        SPEED_MODE,
    }
}
