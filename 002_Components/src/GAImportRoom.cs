using System;

/// <summary>Analytics of the rooms: the delays and timeouts of the room servers' answers.</summary>
public static partial class GAImportRoom
{
    public static void RequestDelay(string serverId, string reqHead, long delayMs) =>
        GA.Report("RoomRequestDelay", serverId, reqHead, delayMs.ToString());

    public static void RequestTimeout(string serverId, string reqHead, long delayMs) =>
        GA.Report("RoomRequestTimeout", serverId, reqHead, delayMs.ToString());

    public static void DelayCounterError(Exception e) => DebugWrapper.LogException(e);
}
