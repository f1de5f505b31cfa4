namespace Components.Audio
{
    /// <summary>
    /// The app's audio sources, each with its own volume.
    /// </summary>
    public enum AudioSourceType
    {
        Bgm,
        Effect,
        Effect_1,
        Effect_4,
        Auxiliary,
        Sfx,
    }
}
