namespace GameBase
{
    /// <summary>The money a game server plays for.</summary>
    public enum TMoneyType
    {
        mtChip,
    }
}
