// Stand-in for MoreMountains' Nice Vibrations: the app's vibration switch (as the project's copy of the plug-in
// has it), kept for the session; nothing vibrates.
namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        /// <summary>Whether the app vibrates; on at the start.</summary>
        public static bool isVibrationOn { get; private set; } = true;

        public static void ToggleVibrationOn(bool on) => isVibrationOn = on;
    }
}
