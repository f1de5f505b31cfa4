namespace Components.Audio
{
    /// <summary>
    /// The groups of sound the settings switch and set the volume of.
    /// </summary>
    public enum AudioGroupType
    {
        Music,
        Sound,
        Rtc,
    }
}
