namespace Components.Cam
{
    /// <summary>
    /// The places the app's camera is put at: the room's, the home's and the close-ups of the things at home.
    /// </summary>
    public enum CameraPresetType
    {
        RoomMainCamera,
        RoomGameReady,
        RoomGameReadyFarShot,
        Home3D,
        Home3DAvatarCloseup,
        MainlineTaskBoxClose,
        MainlineTaskBoxNear,
        MatchBoardCloseup,
        EaselCloseup,
        Task3DFlowerCloseup,
        MusicBoxFlowerCloseup,
        FriendDoorCloseup,
        FriendDoorForHomeCloseup,
        FriendHome,
        FriendHomeClose,
        TreasureBox,
        FinalScore,
    }
}
