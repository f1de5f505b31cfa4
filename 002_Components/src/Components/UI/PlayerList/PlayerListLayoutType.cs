namespace Components.UI.PlayerList
{
    /// <summary>How the friend list is laid out: plain, or to pick friends to send something to.</summary>
    public enum PlayerListLayoutType
    {
        normal,
        friendElimination,
    }
}
