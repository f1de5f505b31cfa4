/// <summary>Analytics of the room's start / queue button.</summary>
public static partial class GAImportRoom
{
    /// <summary>The player started queueing again with the room's start button.</summary>
    public static void StartButton() => GA.Report("RoomStartButton");
}
