using UnityEngine;

namespace AppIntegrated
{
    /// <summary>The clocks the client system's frames carry, in milliseconds.</summary>
    public static class TimerContext
    {
        /// <summary>The game's time, which time scaling stretches.</summary>
        public static long GameTime => (long)(Time.time * 1000);

        /// <summary>The time since the app started.</summary>
        public static long RealTime => (long)(Time.realtimeSinceStartup * 1000);
    }
}
