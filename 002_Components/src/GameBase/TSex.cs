namespace GameBase
{
    /// <summary>A player's sex, as voices and avatars are chosen by it.</summary>
    public enum TSex
    {
        sxUnknown,
        sxMale,
        sxFemale,
    }
}
