using UnityEngine;

namespace GameBase
{
    public enum TLogType
    {
        ltWarning,
    }

    /// <summary>Writes lines of the comms' log to the Unity log.</summary>
    public static class TextLog
    {
        public static void writeLine(TLogType type, string line)
        {
            Debug.LogWarning(line);
        }
    }

    public static class PrettyLog
    {
        public static void Error(string format, params object[] args)
        {
            Debug.LogErrorFormat(format, args);
        }
    }
}
