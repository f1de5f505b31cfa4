using Common;

namespace Components.DataCenter
{
    /// <summary>Where the user is: the scene, and in a room the type of its game and its field's name.</summary>
    public class UserScene
    {
        public SceneType SceneType;
        public GameType GameType;
        public string ServerGameName;

        public bool IsInGame => SceneType == SceneType.RoomScene;
    }

    /// <summary>Told on App.Topics when the user's scene changed (App.dataUpdater.UpdateNowSceneData).</summary>
    public class UserSceneUpdatedTopic
    {
        public UserScene UserScene;
    }
}
