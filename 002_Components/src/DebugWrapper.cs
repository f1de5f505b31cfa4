using System;

/// <summary>
/// Writes to the Unity log.
/// </summary>
public static partial class DebugWrapper
{
    public static void LogException(this Exception exception) => UnityEngine.Debug.LogException(exception);
}
