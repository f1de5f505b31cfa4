using Common;

namespace Components.DataCenter
{
    /// <summary>Where the user is: the scene, and in a room the game and its field.</summary>
    public class UserScene
    {
        public SceneType SceneType;
        public GameType GameType;
        public string ServerGameName;

        public bool IsInGame => SceneType == SceneType.RoomScene;
    }
}
