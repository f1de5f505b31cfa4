namespace Components.DataCenter
{
    /// <summary>
    /// What the app is doing, as App.database.CurrentGameStatus tells it.
    /// </summary>
    public enum GameStatus
    {
        Idle,
        Hall,
        AtHome,
        PlayingGame,
        ShowBalance,
    }
}
