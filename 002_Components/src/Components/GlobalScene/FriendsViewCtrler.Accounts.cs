namespace Components.GlobalScene
{
    /// <summary>
    /// The friends views. Partial: here the chat entry a hyperlink opens.
    /// </summary>
    public partial class FriendsViewCtrler : SubCtrler
    {
        public void ShowChatEntryView(bool expanded, FriendChatEntryView.Location location) =>
            PushToViewNoBlocking(new FriendChatEntryView.Model { expanded = expanded, location = location });
    }
}
