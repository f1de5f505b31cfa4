namespace Components.GlobalScene
{
    /// <summary>
    /// The entry to chat with friends. Partial: here its model, which says where it was opened from.
    /// </summary>
    public partial class FriendChatEntryView
    {
        public enum Location
        {
            Generic,
        }

        public class Model
        {
            public bool isShow;
            public Location location;
        }
    }
}
