namespace Components.Audio
{
    /// <summary>
    /// The app's named sounds.
    /// </summary>
    public enum AudioTag
    {
        Effects_Victory_3,
        Effects_Null_ChipDrop1,
    }
}
