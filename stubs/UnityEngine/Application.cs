// Stand-in for UnityEngine: the running application.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string version => "0.0.0";
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get; } = Path.Combine(Path.GetTempPath(), "IntegratedClient");
        public static string temporaryCachePath => Path.GetTempPath();
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();

        /// <summary>Whether the build has the scene.</summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) => SceneManagement.StandInScenes.definitions.ContainsKey(levelName);

        /// <summary>Hands the page to the system's browser; the host has none, so the address goes to the log.</summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }
}
