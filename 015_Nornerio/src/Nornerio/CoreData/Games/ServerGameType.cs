namespace Nornerio.CoreData.Games
{
    /// <summary>
    /// Game types of the game servers; the server list request sends them by bind name.
    /// </summary>
    public enum ServerGameType
    {
        NoneType,
        Type23ch,
        MultiChat,
        goblinslockdown3,
        gd,
        bigtwo,
    }
}
