using System;

public static partial class DebugWrapper
{
    /// <summary>Logs a failure as an error: its message and where it came from.</summary>
    public static void LogError(Exception exception) => UnityEngine.Debug.LogError(exception?.ToString());
}
