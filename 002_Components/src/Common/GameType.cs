namespace Common
{
    /// <summary>
    /// The type of the game the app shows (AppController.GameType). Its kinds are with the rooms that set it.
    /// </summary>
    public enum GameType
    {
        None,
        GuanDan3D,
        BigTwo3D,
    }
}
