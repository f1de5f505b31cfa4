namespace Components.Chat
{
    /// <summary>The kinds of chat content; a line's markup carries the kind's number (ChatFormatter.Build).</summary>
    public enum ChatContentType
    {
        Undefined,
        Text,
        Image,
        GameRecordShare,
    }
}
