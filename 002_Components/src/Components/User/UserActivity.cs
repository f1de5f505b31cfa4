using Nornerio.CoreData.Hyperlink.Extends.Types;

namespace Components.User {
    /// <summary>
    /// What a user is doing: Location is the game the user is in, when InGame.
    /// </summary>
    public class UserActivity {
        public string UserName;
        public GameHyperlink Location;
        public UserActivityType Type;
    }

    public enum UserActivityType {
        None,
        InGame,
    }
}
