// Stand-in for UnityEngine: the running application.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static bool isPlaying => true;
        public static bool isEditor => false;
        /// <summary>The host runs as a Linux player; a test may run the app as another platform.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string version => "0.0.0";
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get; } = Path.Combine(Path.GetTempPath(), "IntegratedClient");
        public static string temporaryCachePath => Path.GetTempPath();
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();

        /// <summary>The host has no browser or mail app: the URL the app opens is logged.</summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        /// <summary>Whether the build has the scene.</summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) => SceneManagement.StandInScenes.definitions.ContainsKey(levelName);

    }
}
