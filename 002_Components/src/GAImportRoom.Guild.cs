/// <summary>Analytics of the room chat: opening or closing its input, and sending.</summary>
public static partial class GAImportRoom
{
    public static void RoomChatNew(bool open) => GA.Report("RoomChatNew", open ? "open" : "close");

    public static void RoomChatSend(string gameSign) => GA.Report("RoomChatSend", gameSign);
}
