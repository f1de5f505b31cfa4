/*
 * Adds to FeatureConfig a check that is true in a Windows player or the Windows editor.
 */
using UnityEngine;

public static partial class FeatureConfig
{
    public static bool IsWindows => Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor;
}
