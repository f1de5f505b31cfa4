using System;
using UnityEngine;

/// <summary>
/// The app's error log, over Unity's log. The exception forms are also extensions of Exception.
/// </summary>
public static partial class DebugWrapper
{
    public static void LogError(string message) => Debug.LogError(message);

    public static void LogErrorFormat(string format, params object[] args) =>
        Debug.LogError(args.Length == 0 ? format : string.Format(format, args));

    public static void LogException(this Exception exception) => Debug.LogException(exception);

    /// <summary>Logs the exception wrapped in one that says what failed.</summary>
    public static void LogExceptionWithExtraMessage(this Exception exception, string message) =>
        Debug.LogException(new Exception(message, exception));
}
