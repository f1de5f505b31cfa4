namespace Components
{
    /// <summary>
    /// The app's scenes: GlobalDefault stays loaded under the others; Home and RoomScene take turns.
    /// </summary>
    public enum SceneType
    {
        GlobalDefault,
        Home,
        RoomScene,
    }
}
