namespace Components.GlobalScene
{
    /// <summary>
    /// The entry to chat with friends. Partial: here its model: whether it opens expanded, and where it was opened
    /// from.
    /// </summary>
    public partial class FriendChatEntryView
    {
        public enum Location
        {
            Generic,
        }

        public class Model
        {
            public bool expanded;
            public Location location;
        }
    }
}
