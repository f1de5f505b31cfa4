using System;
using Nornerio.Bamboo;

/// <summary>
/// Times as the servers send them.
/// </summary>
public static class TimeUtility
{
    /// <summary>The local time of milliseconds since 1970-01-01 UTC.</summary>
    public static DateTime TimeSpanToDateTime(long epochMilliseconds) => EpochTime.ToUtcDateTime(epochMilliseconds).ToLocalTime();
}
