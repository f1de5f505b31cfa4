// Stand-in for UnityEngine: frame time, advanced by the stand-in player.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime => time;
        public static float unscaledDeltaTime => deltaTime;
        public static float realtimeSinceStartup => time;
        public static float timeScale { get; set; } = 1f;
        /// <summary>The frame's time scaled by timeScale (frames here come at steady steps, so no smoothing is needed).</summary>
        public static float smoothDeltaTime => deltaTime * timeScale;
        public static int frameCount { get; internal set; }
    }
}
